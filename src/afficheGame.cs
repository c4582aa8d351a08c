/*
 * Runs the poster minigame. An intro of two lines is advanced with E, and the third E press starts
 * play. After that, UI callbacks reveal the poster image and the poster text once each and switch
 * between a brush and an eraser, with at most one active. The close button appears only after
 * steps 1 and 2 have both been reported. The tool and reveal callbacks do nothing until
 * partieCommencer is set. quit clears the tools and cursor, destroys objects tagged ClonePoint,
 * unloads the additive minigameAffiche scene and raises static flags on deplacement so the town
 * resumes on its next Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class afficheGame : MonoBehaviour
{

    public GameObject afficheImage;
    public GameObject afficheTexte;
    public Image boiteDialoge;
    public Text dialogue;
    public bool imageAfficher;
    public bool texteAfficher;
    public bool pinceauActif;
    public bool effaceActif;
    public bool partieCommencer;
    /// <summary>
    /// Counts E presses during the intro. At 0 the first line shows, at 1 the second line shows,
    /// and at 2 play starts and the box closes.
    /// </summary>
    private int indexDialogue;
    private bool logoRoko;
    private bool texteRecherche;
    public GameObject boutonFermer;

    void Update()
    {
        if (partieCommencer == false)
        {
            if (indexDialogue == 0)
            {
                // Assigned every frame while the index is 0, so the first line appears without a
                // Start method.
                dialogue.text = "Tu doit te créer une affiche pour signaler la disparition de ton chien.";
            }

            // GetKeyDown is only true for the frame of the press, so it is polled once a frame.
            if (Input.GetKeyDown("e"))
            {
                indexDialogue++;
                if (indexDialogue == 1)
                {
                    dialogue.text = "Après avoir mis l'image et le texte, tu vas pouvoir appuyer sur le X en haut de l'écran pour continuer à la prochaine quête.";
                }
                if (indexDialogue == 2)
                {
                    // Once this is true, Update does nothing more, so later E presses no longer
                    // touch the dialogue.
                    partieCommencer = true;
                    boiteDialoge.GetComponent<Animator>().SetTrigger("fermerDialogue");
                }
            }
        }
    }

    public void afficherImage()
    {
        // Revealing the image also turns off any active brush or eraser. imageAfficher makes every
        // later click do nothing.
        if (partieCommencer == true & imageAfficher == false)
        {
            desactiverOutilsDessin();
            afficheImage.SetActive(true);
            imageAfficher = true;
        }
    }
    public void afficherTexte()
    {
        if (partieCommencer == true & texteAfficher == false)
        {
            desactiverOutilsDessin();
            afficheTexte.SetActive(true);
            texteAfficher = true;
        }
    }

    /// <summary>
    /// Clicking the brush while it is active turns off both tools. Otherwise it turns the brush on
    /// and the eraser off. afficherEfface mirrors this for the eraser.
    /// </summary>
    public void afficherPinceau()
    {
        if (partieCommencer == true)
        {
            if (pinceauActif == false)
            {
                pinceauActif = true;
                effaceActif = false;
            }
            else
            {
                desactiverOutilsDessin();
            }   
        }
    }

    public void afficherEfface()
    {
        if (partieCommencer == true)
        {
            if (effaceActif == false)
            {
                effaceActif = true;
                pinceauActif = false;
            }
            else
            {
                desactiverOutilsDessin();
            }
        }
    }

    /// <summary>
    /// Clears both tool flags and puts back the default system cursor by passing a null texture.
    /// </summary>
    public void desactiverOutilsDessin()
    {
        pinceauActif = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        effaceActif = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// Steps 1 and 2 are stored in separate flags and can arrive in any order. The button is shown
    /// on whichever call completes the pair. Any other value only repeats the check.
    /// </summary>
    public void activerBoutonQuitter(int nomEtape)
    {
        if (nomEtape == 1)
        {
            logoRoko = true;
        }

        if(nomEtape == 2)
        {
            texteRecherche = true;
        }

        if (logoRoko == true && texteRecherche == true)
        {
            boutonFermer.SetActive(true);
        }
    }

    public void quit()
    {
        pinceauActif = false;
        effaceActif = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

        // FindGameObjectsWithTag returns only active objects, and each one found is destroyed
        // before the scene unload is requested.
        GameObject[] gameObjectsToDestroy = GameObject.FindGameObjectsWithTag("ClonePoint");
        foreach (GameObject gameObject in gameObjectsToDestroy)
        {
            Destroy(gameObject);
        }
        SceneManager.UnloadSceneAsync("minigameAffiche");
        // cameraActiveUnload only sets minijeuTermine. deplacement's Update handles that flag
        // once: it re-enables the player animator, the interior camera, the canvas and the quest 3
        // start, then frees movement.
        deplacement.distribuerAffiche = true;
        deplacement.cameraActiveUnload();
    }
}
