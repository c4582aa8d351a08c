/*
 * Restarts the additively loaded "poursuite" scene by unloading it and loading a fresh copy
 * alongside the other open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Recommencer : MonoBehaviour
{
    public GameObject musique;
    void Awake()
    {
        
    }

    void Start()
    {
        
    }

    public void RecommencerJeu()
    {
        SceneManager.UnloadSceneAsync("poursuite");
        SceneManager.LoadScene("poursuite", LoadSceneMode.Additive);
    }
     
}
