using UnityEngine;

public class fermetureQuete : MonoBehaviour
{
    public GameObject quete;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FermerQuete()
    {
        // Hides the quest panel without destroying it, so it can be shown again.
        quete.SetActive(false);
    }
}
