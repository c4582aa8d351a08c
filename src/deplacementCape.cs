/*
 * Moves the player through the infiltration level, hides them behind plants, shows the watch
 * indicators in guarded areas and runs the talk with Roko. Update reads keys for walking and
 * running, and shows the detection objects while the body is inside one of five watched rectangles
 * and not in a plant. It also handles the E key near Roko. Trigger callbacks set the plant and
 * Roko flags, teleport the player and camera through doors and stairs, and record the speaker in
 * the static nomInterlocuteur, which DialogueManager.EndDialogue reads to leave for the BrasDeFer
 * scene. While the static ennemi.detected is true, movement stops and the restart button appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deplacementCape : MonoBehaviour
{
    //déclaration des variables
    public Animator perso;
    public GameObject detection1;
    public GameObject detection2;
    public GameObject detection3;
    public GameObject detection4;
    public GameObject detection5;
    public GameObject detection6;
    public GameObject detection7;
    public GameObject detection8;

    public Rigidbody2D dude;
    public GameObject cameraMain;

    private bool plante = false;

    public GameObject boutonRecommencer;

    /// <summary>
    /// Static so DialogueManager can read it; it is set on contact with Roko and kept after the
    /// player walks away.
    /// </summary>
    public static string nomInterlocuteur = string.Empty;

    public GameObject textesDialogues;

    public GameObject gestionDialogue;

    private bool rokoCollision = false;

    private bool conversationAmorcee = false;

    /// <summary>
    /// Static and shared with DialogueManager, which clears it when the Roko dialogue ends; while
    /// it is true, Update ignores movement input.
    /// </summary>
    public static bool personnageFige = false;

    public GameObject barreVisuelle;

    public GameObject mainCamera;

    public GameObject canvasInfiltration;

    AudioSource audioSource;
    public GameObject sonDetecter;
    public AudioClip sonPorte;

    float vitesse = 3f;

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        perso = GetComponent<Animator>();
    }

    void Update()
    {
        // Uses the speed chosen on the previous frame, since vitesse is updated only below; the
        // walk animation then plays 3 or 6 times faster, in step with the movement speed.
        perso.speed = vitesse;

        //alouger la vitesse du personnage si la touche Shift est maintenue
        if (Input.GetKey(KeyCode.LeftShift))
        {
            vitesse = 6f;
        }
        else
        {
            vitesse = 3f;
        }

        //déplacement du personnage s'il n'est ni détecté ni figé
        if (ennemi.detected == false)
        {
            if (personnageFige == false)
            {
                // Raw axes give -1, 0 or 1 per direction, so a diagonal moves about 1.41 times
                // faster, e.g. about 4.24 units a second at walking speed 3.
                Vector3 mouvement = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0f);
                transform.position += mouvement * vitesse * Time.deltaTime;

                if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
                {
                    perso.SetBool("marcheHaut", true);
                }
                if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
                {
                    perso.SetBool("marcheHaut", false);
                }
                if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
                {
                    perso.SetBool("marcheBas", true);
                }
                if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
                {
                    perso.SetBool("marcheBas", false);
                }
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    perso.SetBool("marcheGauche", true);
                }
                if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    perso.SetBool("marcheGauche", false);
                }
                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    perso.SetBool("marcheDroite", true);
                }
                if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
                {
                    perso.SetBool("marcheDroite", false);
                }
            }
        } else
        {
            //si le personnage est détecté par l'ennemi
            perso.SetBool("detect", true);
            // Runs every frame while detected; nothing in this class hides these again, and
            // RecommencerInfiltration reloads the scene instead.
            boutonRecommencer.SetActive(true);
            sonDetecter.SetActive(true);
        }

       //si le personnage se trouve dans une zone surveillée sans être caché par une plante
       if ((dude.position.y < 17f && dude.position.y > 5f && dude.position.x < 10111f && dude.position.x > 10096f && plante == false) 
            || (dude.position.y < 33f && dude.position.y > 5f && dude.position.x < 10080f && dude.position.x > 10075f && plante == false) 
            || (dude.position.y < 45f && dude.position.y > 28f && dude.position.x < 10108f && dude.position.x > 10094f && plante == false) 
            || (dude.position.y < -45f && dude.position.y > -73f && dude.position.x < 10091f && dude.position.x > 10080f && plante == false) 
            || (dude.position.y < 69f && dude.position.y > -95f && dude.position.x < 10127f && dude.position.x > 10113f && plante == false))
        {
            detection1.SetActive(true);
            detection2.SetActive(true);
            detection4.SetActive(true);
            detection5.SetActive(true);
            detection6.SetActive(true);
            detection8.SetActive(true);
        } else
        {
            detection1.SetActive(false);
            detection2.SetActive(false);
            detection4.SetActive(false);
            detection5.SetActive(false);
            detection6.SetActive(false);
            detection8.SetActive(false);
        }

        // The first E near Roko freezes the player and starts the dialogue, and each later E shows
        // the next sentence; conversationAmorcee stays true until the component is recreated by a
        // scene load.
        if (rokoCollision == true)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (conversationAmorcee == true)
                {
                    gestionDialogue.GetComponent<DialogueManager>().DisplayNextSentence();
                    // barreVisuelle, shown on contact with Roko, is hidden once the talk is under
                    // way.
                    barreVisuelle.SetActive(false);
                }
                else
                {
                    personnageFige = true;
                    conversationAmorcee = true;
                    textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
                }
            }
        }
    }

    /// <summary>
    /// Colliders are told apart only by their GameObject name, so each scene object must keep the
    /// exact name tested here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D infoCollision)
    {
        //si le personnage est entré en contact avec une plante
        if (infoCollision.gameObject.name == "colliderPlante")
        {
            // One flag for every plant, so leaving any object named colliderPlante clears it, even
            // while another plant collider still overlaps.
            plante = true;
        }
        if (infoCollision.gameObject.name == "porte")
        {
            // Door and stair triggers teleport both the body and the camera to fixed points and
            // play the door sound.
            transform.position = new Vector2(10100.5f, -3f);
            cameraMain.transform.position = new Vector2(10100.5f, -3f);
            audioSource.PlayOneShot(sonPorte, 1f);
        }
        if (infoCollision.gameObject.name == "escalier")
        {
            transform.position = new Vector2(10101.6f, -47.8f);
            cameraMain.transform.position = new Vector2(10101.6f, -47.8f);
            audioSource.PlayOneShot(sonPorte, 1f);
        }
        if (infoCollision.gameObject.name == "escalier2e")
        {
            transform.position = new Vector2(10080.5f, -299f);
            cameraMain.transform.position = new Vector2(10080.5f, -299f);
            audioSource.PlayOneShot(sonPorte, 1f);
        }
        if (infoCollision.gameObject.name == "Roko")
        {
            rokoCollision = true;
            barreVisuelle.SetActive(true);
            // Records the speaker's name for DialogueManager.EndDialogue, which compares it with
            // Roko.
            nomInterlocuteur = infoCollision.gameObject.name;
        }
    }

    private void OnTriggerExit2D(Collider2D infoCollision)
    {
        //si le personnage n'est plus en contact avec une plante
        if (infoCollision.gameObject.name == "colliderPlante")
        {
            plante = false;
        }
        if (infoCollision.gameObject.name == "Roko")
        {
            rokoCollision = false;
            barreVisuelle.SetActive(false);
        }
    }

    //fonction permettant de recommencer l'infiltration
    public void RecommencerInfiltration()
    {
        // Reloading rebuilds the scene objects but not static fields, so ennemi.detected is reset
        // by hand; the load itself happens after this frame.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        ennemi.detected = false;
    }
}
