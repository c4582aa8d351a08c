/*
 * Drives the player in the poursuite chase. Holding right moves them, and Space jumps while the
 * ground check finds the floor layer. Passing x = 320 ends the run in victory: it sets
 * collisionScript.estToucher, which deplacementEnnemi3 checks before declaring a loss, and it
 * hides the enemy. quitterScene removes the additive scene afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deplacementMiniGame3 : MonoBehaviour
{
    float vitesseAnim;
    float vitesse = 4.5f;

    public float radius;
    public float saut;
    public Animator perso;
    public Transform touchePlancher;
    public LayerMask plancherLayer;
    public bool surPlancher;

    public GameObject canvasFin;

    public GameObject ennemi;

    public bool fin;

    AudioSource audioSource;
    public AudioClip sonSauter;
    public GameObject sonVictoire;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        perso = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (fin == false)
        {
            // The animator takes last frame's value, so on the very first frame vitesseAnim is
            // still 0.
            perso.speed = vitesseAnim;

            //alouger la vitesse du personnage si la touche Shift est maintenue
            if (Input.GetKey(KeyCode.LeftShift))
            {
                vitesseAnim = 3f;
                vitesse = 6f;
            }
            else
            {
                vitesseAnim = 1.5f;
                vitesse = 3.5f;
            }

            Vector3 mouvement = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, 0f);
            // Raw axis values are -1, 0 or 1, so this excludes only a held left input: the player
            // can stand or go right but never back.
            if (Input.GetAxisRaw("Horizontal") > -1)
            {
                transform.position += mouvement * vitesse * Time.deltaTime;

                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    perso.SetBool("marcheDroite", true);
                }
                if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
                {
                    perso.SetBool("marcheDroite", false);
                }
            }

            // Grounded when a circle of the given radius around touchePlancher overlaps any
            // collider on plancherLayer.
            surPlancher = Physics2D.OverlapCircle(touchePlancher.transform.position, radius, plancherLayer);
            if (Input.GetKeyDown(KeyCode.Space) && surPlancher == true)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.up * saut);
                audioSource.PlayOneShot(sonSauter, 0.6f);
            }
        }
        // Sits outside the fin check, so once past 320 it runs and repeats these calls on every
        // frame.
        if (transform.position.x > 320)
        {
            fin = true;
            GetComponent<Animator>().enabled = false;
            GetComponent<collisionScript>().estToucher = true;
            canvasFin.SetActive(true);
            ennemi.SetActive(false);
            sonVictoire.SetActive(true);
        }
    }

    public void quitterScene()
    {
        SceneManager.UnloadSceneAsync("poursuite");
        deplacement.cameraActiveUnload3();
    }
}
