using UnityEngine;

public class cameraInterieur : MonoBehaviour
{
    public GameObject cible;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only Y follows the target, clamped to the current building's range set by the player on
        // entering; X stays fixed for the room.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(cible.transform.position.y, deplacement.minPosY, deplacement.maxPosY), -10);    
    }
}
