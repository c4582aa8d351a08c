/*
 * Runs an arm-wrestling minigame in three phases: an intro dialogue advanced with E, a timed
 * phase, and an end state. In the timed phase the player taps whichever key
 * gererLesTouches.indexToucheRandom selects to raise the jauge fill, while FixedUpdate drains it
 * at a rate set by the difficulty. One of the CommencerLeJeu* methods must run to leave the intro.
 * FixedUpdate ends the game at fill 0 or 0.986, stops the arm animator, clears the key prompts and
 * opens the dialogue box with the matching choice panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JouerBrasDeFer : MonoBehaviour
{
    public Image jauge;
    public Image boiteDialoge;
    public Image toucheDialogue;

    public Text nomDialogue;
    public Text dialogue;

    public GameObject btnContinuer;
    public GameObject choixReponses;
    public GameObject perdantImg;
    public GameObject gagnantImg;
    public GameObject controleTouche;
    public GameObject toucheE;
    public GameObject sonDefaite;
    public GameObject sonGagner;

    private Animator animateur;

    /// <summary>
    /// These are static, so other scripts can read the game state without a reference. Statics keep
    /// their values across a scene reload, which is why Start resets them.
    /// </summary>
    public static bool finJeu;

    public static bool partieCommencer;
    public static bool recommencer;

    /// <summary>
    /// Stays 0 until a CommencerLeJeu* variant sets it to 1, 2 or 3. With 0, FixedUpdate applies no
    /// drain.
    /// </summary>
    private int difficulteJeu;

    /// <summary>
    /// Counts E presses during the intro. Values past 4 change nothing, so extra presses after the
    /// choice appears have no effect.
    /// </summary>
    private int indexDialogue;

    public GameObject choixDefaite;
    public GameObject choixVictoire;
    public GameObject choixDepart;

  // Start is called before the first frame update
    void Start()
    {
        // Resetting here makes a reload through RecommencerLeJeu start again from the intro.
        animateur = gameObject.GetComponent<Animator>();
        indexDialogue = 0;
        partieCommencer = false;
        finJeu = false;
        difficulteJeu = 0;
        recommencer = false;
    }

    // Update is called once per frame
 

    void Update() {
        // Key presses are read once a frame here; GetKeyDown polled from FixedUpdate could miss or
        // repeat them between physics steps.
        if (!partieCommencer)
        {
            // Index 0 text is rewritten every frame until E is pressed.
            if (indexDialogue == 0)
            {
                dialogue.text = "Tu n'as aucune chance! Soit réaliste, les chiens sont beacoup plus forts que les êtres humains.";
            }

            if (Input.GetKeyDown("e"))
            {
                indexDialogue++;

                // Each branch runs once, on the press that brings the index to its value. Index 4
                // hides the key icon and shows the answer panel.
                if (indexDialogue == 1)
                {
                    dialogue.text = "Victoire est mienne! MOUHAHAHAHAHAHAHAHAHAHA!";
                }
                if (indexDialogue == 2)
                {
                    nomDialogue.text = "Dieu";
                    dialogue.text = "Tu es enfin à ton épreuve finale. Tu dois battre Roko à un bras de fer. Tu dois cliquer à répétion sur la touche indiquée à l'écran";
                    toucheE.SetActive(true);
                }
                if (indexDialogue == 3)
                {
                    toucheE.SetActive(false);
                    dialogue.text = "Fait attention, la touche change de façon aléatoire.";
                }
                if (indexDialogue == 4)
                {
                    toucheDialogue.enabled = false;
                    dialogue.text = "Es-tu prêt?";
                    choixReponses.SetActive(true);
                }
            }
        }

        if (partieCommencer && !finJeu)
        {
            // Only the press matching the current index counts: indices 0 to 4 map to E, A, W, 1
            // and 5, and a wrong key does nothing. Each hit adds 0.03, so 34 hits take an empty
            // gauge to full.
            if (gererLesTouches.indexToucheRandom == 0 && Input.GetKeyDown("e"))
            {
                jauge.fillAmount += 0.03f;
            }
            if (gererLesTouches.indexToucheRandom == 1 && Input.GetKeyDown("a"))
            {
                jauge.fillAmount += 0.03f;
            }
            if (gererLesTouches.indexToucheRandom == 2 && Input.GetKeyDown("w"))
            {
                jauge.fillAmount += 0.03f;
            }
            if (gererLesTouches.indexToucheRandom == 3 && Input.GetKeyDown("1"))
            {
                jauge.fillAmount += 0.03f;
            }
            if (gererLesTouches.indexToucheRandom == 4 && Input.GetKeyDown("5"))
            {
                jauge.fillAmount += 0.03f;
            }
        }
    }

    /// <summary>
    /// Runs at the fixed timestep, so drain per second depends on it; the keys are read in Update.
    /// </summary>
    private void FixedUpdate()
    {
        

        if (partieCommencer && !finJeu)
        {
            // With a 0.02 s fixed step (50 steps a second), easy drains 0.06 per second, medium
            // 0.1 and hard 0.15. That takes two, about three and five hits a second just to hold
            // level.
            if (difficulteJeu == 1)
            {
                jauge.fillAmount -= 0.0012f;
            }
            if (difficulteJeu == 2)
            {
                jauge.fillAmount -= 0.002f;
            }
            if (difficulteJeu == 3)
            {
                jauge.fillAmount -= 0.003f;
            }

            // Image.fillAmount clamps to the 0–1 range, so the drain lands on exactly 0 instead of
            // going negative, and this equality can match.
            if (jauge.fillAmount == 0)
            {
                finJeu = true;
                sonDefaite.SetActive(true);
                animateur.enabled = false;
                perdantImg.gameObject.SetActive(true);
                controleTouche.GetComponent<gererLesTouches>().EnleverLesTouche();
                boiteDialoge.GetComponent<Animator>().SetTrigger("ouvrirDialogue");

                nomDialogue.text = "Roko";
                dialogue.text = "HAHAHA, victoire est mienne! Tu es si faible!";
                choixDepart.SetActive(false);
                choixDefaite.SetActive(true);
            }

            // Picks the arm pose from the fill. At 0.365 both this block and the next run, and the
            // next wins, leaving both bools false. Between 0.62 and 0.63 no block matches, so the
            // previous pose stays.
            if (jauge.fillAmount <= 0.37f)
            {
                animateur.SetBool("gaucheHumain", false);
                animateur.SetBool("droiteChien", true);
            }
            if (jauge.fillAmount >= 0.36f && jauge.fillAmount <= 0.62f)
            {
                animateur.SetBool("droiteChien", false);
                animateur.SetBool("gaucheHumain", false);
            }
            if (jauge.fillAmount >= 0.63f)
            {
                animateur.SetBool("droiteChien", false);
                animateur.SetBool("gaucheHumain", true);
            }
            // Forcing the fill to 1.0 makes the gauge show full at the win.
            if (jauge.fillAmount >= 0.986f)
            {
                finJeu = true;
                sonGagner.SetActive(true);
                animateur.enabled = false;
                jauge.fillAmount = 1.0f;
                gagnantImg.gameObject.SetActive(true);
                controleTouche.GetComponent<gererLesTouches>().EnleverLesTouche();
                boiteDialoge.GetComponent<Animator>().SetTrigger("ouvrirDialogue");

                nomDialogue.text = "Roko";
                dialogue.text = "NONNNNNNNN! Tu m'a vaincu, à ma grande surprise...";
                choixDepart.SetActive(false);
                choixVictoire.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Shared start path: closes the dialogue box, enables the key-prompt controller and starts the
    /// arm animation. The caller must already have set the difficulty.
    /// </summary>
    public void CommencerLeJeu()
    {
        partieCommencer = true;
        boiteDialoge.GetComponent<Animator>().SetTrigger("fermerDialogue");
        controleTouche.SetActive(true);
        animateur.SetBool("commencer", true);
    }
    public void CommencerLeJeuFacile()
    {
        difficulteJeu = 1;
        CommencerLeJeu();
    }
    public void CommencerLeJeuMoyen()
    {
        difficulteJeu = 2;
        CommencerLeJeu();
    }
    public void CommencerLeJeuDifficile()
    {
        difficulteJeu = 3;
        CommencerLeJeu();
    }

    /// <summary>
    /// Reloads the current scene by name. Static flags keep their values until Start clears them.
    /// </summary>
    public void RecommencerLeJeu()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MiniJeuTerminer()
    {
    }
    public void victoire ()
    {

    }

}
