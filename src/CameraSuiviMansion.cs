using UnityEngine;

public class CameraSuiviMansion : MonoBehaviour
{

    public GameObject cible;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Same smoothing as the main follow camera, but at Z -20 for this scene.
        Vector3 positionCible = new Vector3(cible.transform.position.x, cible.transform.position.y, -20);

        transform.position = Vector3.Lerp(transform.position, positionCible, 10 * Time.deltaTime);


    }
}
