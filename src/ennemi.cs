/*
 * Moves a guard along a rectangular patrol path, turning clockwise each time it touches a "wall"
 * trigger. Once any guard sees the player object named "ProtagCape", every guard switches from
 * patrolling to chasing, because the flag is static. A guard stops chasing after physically
 * colliding with the player.
 */
using UnityEngine;

public class ennemi : MonoBehaviour
{
    public Rigidbody2D ennemiDude;
    public Animator ennemiAnim;
    public Transform protag;
    public GameObject detect;

    private float vitesse = 3f;
    private Vector3 bouge = new Vector3(0, -1, 0);
    private Vector3 direction = new Vector3();
    /// <summary>
    /// Static, so it is shared by all guards. Nothing in this class clears it once set.
    /// </summary>
    public static bool detected = false;
    private bool touche = false;

    // Start is called before the first frame update
    void Start()
    {
        ennemiAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The patrol step runs every frame; once any guard has detected the player bouge is zero,
        // so only the chase moves the guard.
        if (detected)
        {
            bouge = new Vector3(0, 0, 0);
        }
        // The patrol step runs every frame. Once detected is set, bouge is zero, so only the chase
        // moves the guard.
        transform.position = bouge * vitesse * Time.deltaTime + transform.position;

        // The guard chases only while at least 0.6 units away. For example, at a distance of 0.5
        // it stands still.
        if ((protag.position - ennemiDude.transform.position).magnitude >= 0.6)
        {
            direction = (protag.position - ennemiDude.transform.position).normalized;

            if (detected && !touche)
            {
                ennemiDude.transform.position = Vector3.MoveTowards(transform.position, protag.position, vitesse * Time.deltaTime);
                ennemiAnim.SetFloat("vitesseVertical", direction.y);
                ennemiAnim.SetFloat("vitesseHorizontal", direction.x);
            }
        }
        
    }

    private void OnTriggerEnter2D(Collider2D infoCollision)
    {
        if (infoCollision.gameObject.tag == "wall")
        {
            // The turn order is down→left→up→right→down. The detect object is rotated by −90°
            // about z each time, which is clockwise, matching the turn. When bouge is zero, no
            // branch matches and walls are ignored.
            if (bouge.y < 0)
            {
                bouge = new Vector3(-1, 0, 0);
                ennemiAnim.SetFloat("vitesseVertical", 0f);
                ennemiAnim.SetFloat("vitesseHorizontal", -1f);
                detect.transform.Rotate(0, 0, -90);
            }
            else if (bouge.y > 0)
            {
                bouge = new Vector3(1, 0, 0);
                ennemiAnim.SetFloat("vitesseVertical", 0f);
                ennemiAnim.SetFloat("vitesseHorizontal", 1f);
                detect.transform.Rotate(0, 0, -90);
            }
            else if (bouge.x > 0)
            {
                bouge = new Vector3(0, -1, 0);
                ennemiAnim.SetFloat("vitesseVertical", -1f);
                ennemiAnim.SetFloat("vitesseHorizontal", 0f);
                detect.transform.Rotate(0, 0, -90);
            }
            else if (bouge.x < 0)
            {
                bouge = new Vector3(0, 1, 0);
                ennemiAnim.SetFloat("vitesseVertical", 1f);
                ennemiAnim.SetFloat("vitesseHorizontal", 0f);
                detect.transform.Rotate(0, 0, -90);
            }
        }

        if(infoCollision.gameObject.name == "ProtagCape")
        {
            bouge = new Vector3(0, 0, 0);
            detected = true;
        }
    }

    /// <summary>
    /// A solid collision stops this guard only: its animation freezes and touche blocks further
    /// chasing.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D infoCollision)
    {
        if (infoCollision.gameObject.name == "ProtagCape")
        {
            ennemiAnim.enabled = false;
            touche = true;
        }
    }
}
