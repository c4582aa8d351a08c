/*
 * Loads the main and intro scenes by name; each name must be in the build's scene list. A new game
 * starts only once a player name exists; otherwise an error sound plays and the error text is
 * shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gererScene : MonoBehaviour
{
    public GameObject erreurText;

    private AudioSource audioSource;
    public AudioClip sonErreur;
    public AudioClip sonCommencer;

    public static bool minijeu;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        // Reset each time this scene starts, because the static value would otherwise carry over.
        minijeu = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ouvrirScenePrincipale()
    {
        SceneManager.LoadScene("ScenePrincipale");
    }

    public void ouvrirSceneIntro()
    {
        SceneManager.LoadScene("SceneIntroduction");
    }

    public void commencerNouvellePartie()
    {
        // A null or empty name is rejected, but a name made only of spaces is accepted.
        if (infosJoueur.nomJoueur != null && infosJoueur.nomJoueur != string.Empty)
        {
            erreurText.SetActive(false);
            audioSource.PlayOneShot(sonCommencer, 1.0f);
            ouvrirSceneIntro();
        }
        else
        {
            audioSource.PlayOneShot(sonErreur, 1.0f);
            erreurText.SetActive(true);
        }
    }
}
