using UnityEngine;

public class cameraMiniGame3 : MonoBehaviour
{

    public GameObject cible;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Camera leads the target by 6 units on X and stays at a fixed Y and Z.
        Vector3 positionCible = new Vector3(cible.transform.position.x + 6, -2733, -10);
        
        // Lerp factor 10 * deltaTime eases toward the target; at 60 fps about 17% of the gap
        // closes each frame.
        transform.position = Vector3.Lerp(transform.position, positionCible, 10 * Time.deltaTime);


    }
}
