using UnityEngine;

public class cameraSuivi : MonoBehaviour
{

    public GameObject cible;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Z of -10 keeps the camera in front of the 2D scene on the XY plane.
        Vector3 positionCible = new Vector3(cible.transform.position.x, cible.transform.position.y, -10);
        
        // Framerate-scaled smoothing: at 60 fps the camera covers roughly a sixth of the remaining
        // distance per frame.
        transform.position = Vector3.Lerp(transform.position, positionCible, 10 * Time.deltaTime);


    }
}
