using UnityEngine;
using UnityEngine.UI;

public class infosJoueur : MonoBehaviour
{
    public Text nomJoueurText;
    /// <summary>
    /// Static so the name outlives the menu scene; it stays null until NomJoueur runs.
    /// </summary>
    public static string nomJoueur;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Meant to be called from the UI, copying whatever text the field currently shows.
    /// </summary>
    public void NomJoueur()
    {
        nomJoueur = nomJoueurText.text;
    }
}
