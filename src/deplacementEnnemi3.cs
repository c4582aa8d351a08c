using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runner in the chase mini-game; it moves right at all times and ends the game if it gets more
/// than 20 units ahead of the player.
/// </summary>
public class deplacementEnnemi3 : MonoBehaviour
{
    public GameObject cibleJoueur;
    public GameObject canvasFin;

    float vitesseAnim;
    float vitesseTransform;
    bool accelerationEnCours;

    Animator ennemiAnim;

    public Text texteFin;

    public bool peutMourir = true;
    // Start is called before the first frame update
    void Start()
    {
        ennemiAnim = GetComponent<Animator>();
        vitesseTransform = 4;
        vitesseAnim = 2;
    }

    // Update is called once per frame
    void Update()
    {
        ennemiAnim.speed = vitesseAnim;
        Vector3 mouvement = new Vector3(1, 0f, 0);
        transform.position += mouvement * vitesseTransform * Time.deltaTime;
        float difference = transform.position.x - cibleJoueur.transform.position.x;
        // While the player is within 6 units, one acceleration of 0.2 runs at a time, for 2 s.
        if (difference <= 6 && !accelerationEnCours)
        {
            StartCoroutine(Acceleration(2f));
        }
        // estToucher set to true, as the player's script does on reaching the finish, blocks the
        // loss.
        if (difference > 20 && cibleJoueur.GetComponent<collisionScript>().estToucher == false && peutMourir == true)
        {
            canvasFin.SetActive(true);
            cibleJoueur.GetComponent<deplacementMiniGame3>().enabled = false;
            cibleJoueur.GetComponent<Animator>().enabled = false;
            texteFin.text = "Il s'est échappé! Tu es trop lent.";
        }
        // Past x = 320 the runner speeds up each frame and can no longer cause a loss.
        if (transform.position.x > 320)
        {
            vitesseTransform += 0.1f;
            peutMourir = false;
        }
    }

    IEnumerator Acceleration(float nbSec)
    {
        accelerationEnCours = true;
        vitesseTransform += 0.2f;
        vitesseAnim += 0.2f;
        yield return new WaitForSeconds(nbSec);
        // Both speeds go back to their values from Start.
        vitesseTransform = 4f;
        vitesseAnim = 2f;
        accelerationEnCours = false;
    }
}
