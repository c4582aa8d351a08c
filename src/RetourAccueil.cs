using UnityEngine;
using UnityEngine.SceneManagement;

public class RetourAccueil : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Replaces all loaded scenes with the home scene.
    /// </summary>
    public void LoadAccueil()
    {
        SceneManager.LoadScene("SceneAccueil");
    }
}
