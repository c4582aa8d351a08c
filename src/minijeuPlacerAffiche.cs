/*
 * Drives a poster-placing minigame: the player walks with WASD or the arrow keys, holds Shift to
 * speed up, and presses E inside a "groupeAffiches" trigger to put up that poster. Reaching 12
 * posters reveals minijeu2Termine, and touching it sets completion flags on deplacement and starts
 * the closing dialogue. The static personnageImmobile blocks movement during dialogue, and E
 * advances the DialogueManager while either dialogue flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class minijeuPlacerAffiche : MonoBehaviour
{
    private Animator perso;
    private AudioSource audioSource;
    public GameObject cameraPrincipale;
    public GameObject cameraMap;
    public GameObject etoileMap;
    public GameObject mapIcone;
    public GameObject fermerMapIcone;
    public GameObject canvasScenePrincipale;
    public bool detectionAffiche;
    public Text affichePlacees;
    private GameObject objetAffiche;
    public GameObject toucheE;
    public GameObject gestionDialogue;
    public GameObject textesDialogues;
    public static bool dialogueIntro;
    private bool dialogueJeuTermine;
    private int nbAffiches;
    public GameObject minijeu2Termine;

    public AudioClip affichePlaceeSon;
    public static bool personnageImmobile = false;
    private float vitesse = 4.5f;

    private void Start()
    {
        perso = GetComponent<Animator>();
        audioSource = gameObject.GetComponent<AudioSource>();

        affichePlacees.text = "Affiches placées: " + nbAffiches.ToString() + " / 12";
    }

    // Update is called once per frame
    void Update()
    {
        // The child-0 check counts each poster once: placing it activates child 0, so later
        // presses at the same spot fail here. Short-circuiting keeps objetAffiche from being read
        // while detectionAffiche is false.
        if (detectionAffiche && Input.GetKeyDown(KeyCode.E) && !objetAffiche.transform.GetChild(0).gameObject.activeSelf)
        {
            nbAffiches++;
            objetAffiche.transform.GetChild(0).gameObject.SetActive(true);
            objetAffiche.transform.GetChild(1).gameObject.SetActive(false);
            affichePlacees.text = "Affiches placées: " + nbAffiches.ToString() + " / 12";
            toucheE.SetActive(false);
            audioSource.PlayOneShot(affichePlaceeSon, 0.7f);
            if (nbAffiches == 12)
            {
                // Detached to the scene root so it no longer follows its former parent's
                // transform.
                minijeu2Termine.transform.parent = null;
                minijeu2Termine.SetActive(true);
                perso.enabled = !perso.enabled;
            }
        }
        // This check is separate from the poster check, so one E press can both place a poster and
        // advance a running dialogue.
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (dialogueIntro || dialogueJeuTermine)
            {
                gestionDialogue.GetComponent<DialogueManager>().DisplayNextSentence();
            }
        }

        if (!personnageImmobile)
        {
            // Animation speed takes vitesse from the previous frame, so a Shift change reaches the
            // animator one frame after it reaches movement.
            perso.speed = vitesse;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                vitesse = 6;

            }
            else
            {
                vitesse = 4.5f;
            }
            // Raw axes are -1, 0 or 1 and are not normalized, so diagonal movement is about 1.41
            // times faster: 4.5 × 1.41 ≈ 6.4 units a second.
            Vector3 mv = new Vector3(Input.GetAxisRaw("Horizontal"),
                         Input.GetAxisRaw("Vertical"), 0);
            transform.position = transform.position + (mv * vitesse) * Time.deltaTime;
            #region boutonEnfonce
            if (Input.GetKeyDown("w") || Input.GetKeyDown(KeyCode.UpArrow))
            {
                perso.SetBool("marcheHaut", true);
            }
            if (Input.GetKeyUp("w") || Input.GetKeyUp(KeyCode.UpArrow))
            {
                perso.SetBool("marcheHaut", false);
            }
            if (Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow))
            {
                perso.SetBool("marcheBas", true);
            }
            if (Input.GetKeyUp("s") || Input.GetKeyUp(KeyCode.DownArrow))
            {
                perso.SetBool("marcheBas", false);
            }
            if (Input.GetKeyDown("a") || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                perso.SetBool("marcheGauche", true);
            }
            if (Input.GetKeyUp("a") || Input.GetKeyUp(KeyCode.LeftArrow))
            {
                perso.SetBool("marcheGauche", false);
            }
            if (Input.GetKeyDown("d") || Input.GetKeyDown(KeyCode.RightArrow))
            {
                perso.SetBool("marcheDroite", true);
            }
            if (Input.GetKeyUp("d") || Input.GetKeyUp(KeyCode.RightArrow))
            {
                perso.SetBool("marcheDroite", false);
            }
            #endregion


        }
    }

    private void FixedUpdate()
    {
    }

    void OnTriggerEnter2D(Collider2D infosCollision)
    {
        if (infosCollision.gameObject.tag == "groupeAffiches")
        {
            objetAffiche = infosCollision.gameObject;
            detectionAffiche = true;
            if (!infosCollision.gameObject.transform.GetChild(0).gameObject.activeSelf)
            {
                toucheE.SetActive(true);
            }
        }
        // Disabling its collider makes the intro dialogue fire only on the first entry.
        if (infosCollision.gameObject.name == "dialogueDepart")
        {
            deplacement.nomPersonnageSecondaire = "instructionsPlacerAffiche";
            dialogueIntro = true;
            personnageImmobile = true;
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();

            infosCollision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        // Leaves the player frozen with the closing dialogue flag set. The collider stays enabled,
        // so re-entering triggers the dialogue again.
        if (infosCollision.gameObject.name == "minijeu2Termine")
        {
            deplacement.nomPersonnageSecondaire = "Quête3Finie";
            deplacement.completeAffiche = true;
            dialogueJeuTermine = true;
            personnageImmobile = true;
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
    }

    /// <summary>
    /// Clearing objetAffiche together with detectionAffiche keeps the E check from using a poster
    /// that is no longer in reach.
    /// </summary>
    void OnTriggerExit2D(Collider2D infosCollision)
    {
        if (infosCollision.gameObject.tag == "groupeAffiches")
        {
            objetAffiche = null;
            detectionAffiche = false;
            toucheE.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the same steps as entering minijeu2Termine.
    /// </summary>
    private void revenirScenePrincipale()
    {
        deplacement.nomPersonnageSecondaire = "Quête3Finie";
        deplacement.completeAffiche = true;
        dialogueJeuTermine = true;
        personnageImmobile = true;
        textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
    }

}
