/*
 * Controls the player in the town scene. Axis input moves the player, key presses and releases set
 * four walking animator bools, and E presses go to the dialogue system while a character tagged
 * personnageSecondaire is in range. Door triggers teleport the player into and out of building
 * interiors and switch between the main camera and the interior camera. Static flags tie this
 * class to additive minigame scenes: the cameraActiveUnload methods set a minijeuTermine flag, and
 * Update handles each flag once to restore the town and advance the quest text. OnSceneLoaded
 * freezes or hides parts of the town when specific scenes load.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class deplacement : MonoBehaviour
{

    /// <summary>
    /// Static, so other scripts can read it. Trigger entry sets it to the character's object name,
    /// and for Jorge, Gontran and Garde it is replaced by a variant that depends on state.
    /// ChoixDiscussions then appends _1, _2 or _3. Trigger exit does not clear it.
    /// </summary>
    public static string nomPersonnageSecondaire = string.Empty;
    private SpriteRenderer persoSpriteRenderer;
    public Sprite persoAvecCape;
    public RuntimeAnimatorController persoCapeController;
    private Animator perso;
    private AudioSource audioSource;
    public AudioClip sonPorte;
    public AudioClip sonObjets;
    /// <summary>
    /// While true, E presses do not advance or start dialogue. ChoixDiscussions clears it.
    /// </summary>
    public static bool propositionDeChoix;
    public static bool conversationAmorcee;
    /// <summary>
    /// While true, Update skips movement and walk animation. A started conversation, the map,
    /// minigame starts and some scene loads set it.
    /// </summary>
    public static bool personnageImmobile;
    public GameObject conteneurDialogueSimple;
    /// <summary>
    /// True from entering a personnageSecondaire trigger until leaving it. It gates every E
    /// handling in Update.
    /// </summary>
    private bool interactions;
    public GameObject gestionDialogue;
    public GameObject barreVisuelle;
    public GameObject roko;
    public GameObject cameraPrincipale;
    public GameObject cameraInterieur;
    public GameObject cameraMap;
    private bool cameraMapActive;
    public static bool visiteRefuge;
    private bool entreChezGontran;
    public static bool completeAffiche;
    public static bool distribuerAffiche;
    private bool capeObtenue;
    public GameObject textesDialogues;
    public GameObject conteneurQuete;
    public Text queteInfos;
    public GameObject flecheQuete3;
    public GameObject flecheQuete4;
    public GameObject flecheQuete5;
    public GameObject flecheQuete6;
    public GameObject debutQuete6;
    public GameObject etoileMap;
    public GameObject mapIcone;
    public GameObject fermerMapIcone;
    public GameObject canvasScenePrincipale;
    /// <summary>
    /// One-shot signals from the static cameraActiveUnload methods. Update resets each flag in the
    /// frame it handles it, so each restore block runs once per signal.
    /// </summary>
    public static bool minijeuTermine;
    public static bool minijeuTermine2;
    public static bool minijeuTermine3;
    public GameObject inconnu;
    public GameObject cape;
    public GameObject manoir;
    public GameObject garde1;
    public GameObject garde2;

    /// <summary>
    /// Walk speed in units per second. It becomes 6 while Left Shift is held and is also copied
    /// into the animator speed.
    /// </summary>
    private float vitesse = 4.5f;
    /// <summary>
    /// Where the player is placed on leaving an interior. Each door entry overwrites it with the
    /// player's position one unit lower.
    /// </summary>
    private Vector3 positionPersonnageEntree = new Vector3(-138.12f, -44.91f, 0);
    /// <summary>
    /// Static vertical range that cameraInterieur clamps its y to. It is set to the pair belonging
    /// to the building just entered.
    /// </summary>
    public static float minPosY;
    public static float maxPosY;
    /// <summary>
    /// Filled in Start. Each pair bounds the interior camera for one building; for example, the
    /// cafe range keeps camera y between -84 and -80.
    /// </summary>
    private float minRefuge;
    private float maxRefuge;
    private float minMaison;
    private float maxMaison;
    private float minChalet;
    private float maxChalet;
    private float minCafe;
    private float maxCafe;
    private float minEpicerie;
    private float maxEpicerie;
    private float minVet;
    private float maxVet;


    // Start is called before the first frame update
    void Start()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        perso = GetComponent<Animator>();
        audioSource = gameObject.GetComponent<AudioSource>();
        persoSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        queteInfos.text = "Commencer votre investigation dans la ville, peut-être que quelqu'un va pouvoir vous aider.";
        minRefuge = -100;
        maxRefuge = -95;
        minMaison = -85;
        maxMaison = -79;
        minChalet = -81.04f;
        maxChalet = -75;
        minCafe = -84;
        maxCafe = -80;
        minEpicerie = -125;
        maxEpicerie = -117.5f;
        minVet = -126;
        maxVet = -122;
    }

    // Update is called once per frame
    void Update()
    {
        if (personnageImmobile == false)
        {

            // The animator speed is copied before the Shift check, so a speed change reaches the
            // animator one frame later.
            perso.speed = vitesse;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                vitesse = 6f;
            }else
            {
                vitesse = 4.5f;
            }

            // GetAxisRaw yields -1, 0 or 1 per axis with no smoothing, and the vector is not
            // normalized. Holding up and right at 4.5 therefore moves about 6.36 units per second.
            Vector3 mouvement = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0.0f);

            transform.position += mouvement * vitesse * Time.deltaTime;
            // Each direction's bool follows the press and release events of its letter key or
            // arrow key, not the axis value.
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
        }
        
        // During a conversation, E advances it and returns early, which also skips the minigame
        // checks below for this frame. Otherwise the first E press freezes the player and starts
        // the dialogue.
        if (Input.GetKeyDown(KeyCode.E) && interactions == true && propositionDeChoix == false)
        {
            if (conversationAmorcee == true)
            {
                gestionDialogue.GetComponent<DialogueManager>().DisplayNextSentence();
                barreVisuelle.SetActive(false);
                return;
            }else
            {
                personnageImmobile = true;
                conversationAmorcee = true;
                textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
            }
            
        }

        // Reached only when the branch above did not return: a conversation was just started or a
        // choice is pending. It hides the interaction prompt.
        if (Input.GetKeyDown(KeyCode.E) && interactions == true)
        {
            barreVisuelle.SetActive(false);
        }

        if (minijeuTermine == true)
        {
            minijeuTermine = false;
            perso.enabled = true;
            cameraInterieur.SetActive(true);
            canvasScenePrincipale.SetActive(true);
            flecheQuete3.SetActive(true);
            // GameObject.Find only finds active objects. This works because ChoixDiscussions
            // disables only the collider of the quest start, not the object.
            GameObject.Find("débutQuête3").GetComponent<BoxCollider2D>().enabled = true;
            personnageImmobile = false;
            queteInfos.text = "Allez jeter un coup d'oeil dehors, la quête 3 vous attend.";
            conteneurQuete.SetActive(true);
        }

        // Restores the town after the second minigame. The player is placed inside the main house,
        // the interior camera is detached there and clamped to the house range, and the exit point
        // is reset to the fixed outside spot. personnageImmobile is not cleared in this block.
        if (minijeuTermine2 == true)
        {
            minijeuTermine2 = false;
            perso.enabled = true;
            canvasScenePrincipale.SetActive(true);
            gestionDialogue.SetActive(true);
            flecheQuete4.SetActive(true);
            GameObject.Find("débutQuête4").GetComponent<BoxCollider2D>().enabled = true;
            queteInfos.text = "Vous avez reçu une lettre d'un étranger. Allez voir dans votre boîte aux lettres à l'extérieur de la maison.";
            gameObject.transform.position = new Vector3(146.9f, -81.3f, 0);
            mapIcone.SetActive(false);
            positionPersonnageEntree = new Vector3(-138.12f, -44.91f, 0);
            inconnu.SetActive(true);
            minPosY = minMaison;
            maxPosY = maxMaison;
            cameraPrincipale.SetActive(false);
            // The main camera stays inactive but is moved near the reset exit point, so it starts
            // there when leaving the house re-enables it.
            cameraPrincipale.transform.position = new Vector3(-138f, -43.7f, -10f);
            cameraInterieur.transform.parent = null;
            cameraInterieur.transform.position = new Vector3(143.3f, -81.3f, -10);
            cameraInterieur.SetActive(true);
            conteneurQuete.SetActive(true);
        }

        // After the third minigame, the two guards, the cape and the quest 5 arrow appear, and
        // movement is freed.
        if (minijeuTermine3 == true)
        {
            minijeuTermine3 = false;
            perso.enabled = true;
            cameraPrincipale.SetActive(true);
            canvasScenePrincipale.SetActive(true);
            personnageImmobile = false;
            queteInfos.text = "Vous devez vous infiltrer dans un repère secret à l'est de la ville. Il vous faudra une cape avant de pouvoir y accéder. (Indice: Chercher à l'intérieur des bâtiments)";
            garde1.SetActive(true);
            garde2.SetActive(true);
            cape.SetActive(true);
            flecheQuete5.SetActive(true);
            conteneurQuete.SetActive(true);
        }
    }

    void FixedUpdate()
    {
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

   

    /// <summary>
    /// One handler covers characters, exterior doors, interior exits, the cape pickup and the quest
    /// 6 start. The checks are separate ifs, not else-ifs, so one collider can match more than one.
    /// </summary>
    void OnTriggerEnter2D(Collider2D infosCollision)
    {

        if (infosCollision.gameObject.tag == "personnageSecondaire")
        {
            interactions = true;
            barreVisuelle.SetActive(true);
            nomPersonnageSecondaire = infosCollision.gameObject.name;

            if (infosCollision.gameObject.name == "Jorge")
            {
               if (visiteRefuge == true)
                {
                    nomPersonnageSecondaire = "Jorge2";
                }
               else
                {
                    nomPersonnageSecondaire = "Jorge1";
                }
            }

            if (infosCollision.gameObject.name == "Gontran")
            {
                // entreChezGontran becomes true on entering the Chalet and nothing here resets it.
                if (entreChezGontran == true)
                {
                    nomPersonnageSecondaire = "Gontran1";
                }
                else
                {
                    nomPersonnageSecondaire = "Gontran2";
                }
            }

            if (infosCollision.gameObject.name == "Garde")
            {
                if(capeObtenue == true)
                {
                    nomPersonnageSecondaire = "Garde_2";
                }else
                {
                    nomPersonnageSecondaire = "Garde_1";
                }
            }

        }

        if (infosCollision.gameObject.tag == "groupeExterieurBatiments")
        {
            mapIcone.SetActive(false);
            audioSource.PlayOneShot(sonPorte, 0.4f);
            positionPersonnageEntree = gameObject.transform.position + new Vector3(0, -1, 0);

            // Each case teleports the player into one building's interior and picks its camera
            // range. An unknown name only prints, but the camera switch below still happens.
            switch (infosCollision.gameObject.name)
            {
                case "Animalerie":
                    gameObject.transform.position = new Vector3(68.47f, -130.88f, 0f);
                    minPosY = minVet;
                    maxPosY = maxVet;
                    break;

                case "Chalet":
                    gameObject.transform.position = new Vector3(83.18f, -82.13f, 0f);
                    entreChezGontran = true;
                    minPosY = minChalet;
                    maxPosY = maxChalet;
                    break;

                case "MaisonPrincipale":
                    gameObject.transform.position = new Vector3(143.3f, -90.2f, 0f);
                    minPosY = minMaison;
                    maxPosY = maxMaison;
                    break;

                case "Cafe":
                    gameObject.transform.position = new Vector3(37.44f, -89.15f, 0f);
                    minPosY = minCafe;
                    maxPosY = maxCafe;
                    break;

                case "Refuge":
                    gameObject.transform.position = new Vector3(201.87f, -105.01f, 0f);
                    minPosY = minRefuge;
                    maxPosY = maxRefuge;
                    break;

                case "Epicerie":
                    gameObject.transform.position = new Vector3(143.04f, -130.13f, 0f);
                    minPosY = minEpicerie;
                    maxPosY = maxEpicerie;
                    break;

                default:
                    print("AucunRetour");
                    break;
            }
            cameraPrincipale.SetActive(false);
            // Detached from the player, the interior camera keeps its x while cameraInterieur
            // clamps its y. In the cafe, for example, a player at y -90 puts the camera at -84.
            cameraInterieur.transform.parent = null;
            cameraInterieur.SetActive(true);
        }

        if (infosCollision.gameObject.tag == "groupeInterieurBatiments")
        {
            mapIcone.SetActive(true);
            audioSource.PlayOneShot(sonPorte, 0.4f);
            cameraInterieur.SetActive(false);
            // Uses the point saved at the most recent door entry, or the value set by the field
            // initializer or the minijeuTermine2 block.
            gameObject.transform.position = positionPersonnageEntree;
            cameraInterieur.transform.SetParent(gameObject.transform);
            // Re-parented to the player with local z -5 while inactive, so it already follows the
            // player before its next activation.
            cameraInterieur.transform.localPosition = new Vector3(0f, 0f, -5f);
            cameraPrincipale.SetActive(true);
        }

        // The cape swaps the sprite and animator controller, moves both guards and enables the
        // quest 6 start. From then on, capeObtenue makes guards resolve to Garde_2.
        if (infosCollision.gameObject.name == "cape")
        {
            capeObtenue = true;
            cape.SetActive(false);
            flecheQuete5.SetActive(false);
            persoSpriteRenderer.sprite = persoAvecCape;
            perso.runtimeAnimatorController = persoCapeController;
            queteInfos.text = "Vous êtes prêt à infiltrer le repère secret à l'est de la ville.";
            garde1.transform.localPosition = new Vector3(5.943f, -0.517f, 0f);
            garde2.transform.localPosition = new Vector3(5.943f, -1.633f, 0f);
            flecheQuete6.SetActive(true);
            debutQuete6.GetComponent<BoxCollider2D>().enabled = true;
            audioSource.PlayOneShot(sonObjets, 1f);
            conteneurQuete.SetActive(true);
        }

        // Requires the cape. The collider is disabled before LoadScene, which uses single mode
        // here rather than additive.
        if (infosCollision.gameObject.name == "débutQuête6" && capeObtenue == true)
        {
            GameObject.Find("débutQuête6").GetComponent<BoxCollider2D>().enabled = false;
            flecheQuete6.SetActive(false);
            SceneManager.LoadScene("infiltration");
        }

    }


    /// <summary>
    /// Only the prompt and the interactions flag are cleared. The conversation flags are left
    /// unchanged.
    /// </summary>
    void OnTriggerExit2D(Collider2D infosCollision)
    {
        if (infosCollision.gameObject.tag == "personnageSecondaire")
        {
            interactions = false;
            barreVisuelle.SetActive(false);
        }
    }

    /// <summary>
    /// Each option appends a suffix to nomPersonnageSecondaire before the dialogue is triggered
    /// again. For example, option 2 while Jorge1 is stored gives Jorge1_2. On option 1, the two
    /// quest start names instead load a minigame additively and freeze the player.
    /// </summary>
    public void ChoixDiscussions(int optionID)
    {
        conteneurDialogueSimple.SetActive(true);
        propositionDeChoix = false;

        if (optionID == 1)
        {
            if (nomPersonnageSecondaire == "débutQuête2")
            {
                nomPersonnageSecondaire += "_1";
                perso.enabled = false;
                canvasScenePrincipale.SetActive(false);
                // Loaded additively, so this object and its static flags survive. OnSceneLoaded
                // then hides the interior camera and turns off interactions.
                SceneManager.LoadScene("minigameAffiche", LoadSceneMode.Additive);
                gestionDialogue.GetComponent<DialogueManager>().EndDialogue();
                personnageImmobile = true;
                // Disabling the collider rather than the object keeps this quest from starting
                // again.
                GameObject.Find("débutQuête2").GetComponent<BoxCollider2D>().enabled = false;
            }else if(nomPersonnageSecondaire == "débutQuête3")
            {
                nomPersonnageSecondaire += "_1";
                canvasScenePrincipale.SetActive(false);
                gestionDialogue.SetActive(false);
                SceneManager.LoadScene("minijeuPorter12Affiches", LoadSceneMode.Additive);
                personnageImmobile = true;
                GameObject.Find("débutQuête3").GetComponent<BoxCollider2D>().enabled = false;
                perso.enabled = false;
            }else
            {
                nomPersonnageSecondaire += "_1";
                textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
            }
        }

        if (optionID == 2)
        {
            nomPersonnageSecondaire += "_2";
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
        }

        if (optionID == 3)
        {
            nomPersonnageSecondaire += "_3";
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
    }

    /// <summary>
    /// Toggles between the map camera and the main camera. While the map is shown, the player
    /// cannot move and the close icon replaces the map icon.
    /// </summary>
    public void activationCameraMap()
    {
        if(cameraMapActive == true)
        {
            personnageImmobile = false;
            cameraMap.SetActive(false);
            cameraPrincipale.SetActive(true);
            cameraMapActive = false;
            etoileMap.SetActive(false);
            mapIcone.SetActive(true);
            fermerMapIcone.SetActive(false);
        }
        else
        {
            personnageImmobile = true;
            cameraPrincipale.SetActive(false);
            cameraMap.SetActive(true);
            cameraMapActive = true;
            etoileMap.SetActive(true);
            mapIcone.SetActive(false);
            fermerMapIcone.SetActive(true);
        }
    }

    /// <summary>
    /// Static, so another scene can signal without a reference. Nothing else happens until Update
    /// reads the flag.
    /// </summary>
    public static void cameraActiveUnload()
    {
        minijeuTermine = true;
    }

    public static void cameraActiveUnload2()
    {
        minijeuTermine2 = true;
    }

    public static void cameraActiveUnload3()
    {
        minijeuTermine3 = true;
    }

    /// <summary>
    /// Subscribed in Start and unsubscribed in OnDestroy, so a destroyed town no longer hears loads.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Called for every scene load, additive ones included, and matched by scene name only.
        if(scene.name == "minigameAffiche")
        {
            cameraInterieur.SetActive(false);
            interactions = false;
        }

        if (scene.name == "minijeuPorter12Affiches")
        {
            cameraPrincipale.SetActive(false);
            perso.enabled = false;
        }

        if (scene.name == "poursuite")
        {
            inconnu.SetActive(false);
            perso.enabled = false;
            canvasScenePrincipale.SetActive(false);
            cameraPrincipale.SetActive(false);
            personnageImmobile = true;
        }

        // Freezes the player and hides the town canvas, main camera and dialogue manager when
        // infiltration loads.
        if(scene.name == "infiltration")
        {
            perso.enabled = false;
            canvasScenePrincipale.SetActive(false);
            cameraPrincipale.SetActive(false);
            interactions = false;
            personnageImmobile = true;
            gestionDialogue.SetActive(false);
        }
    }


}
