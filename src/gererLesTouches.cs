using UnityEngine;

public class gererLesTouches : MonoBehaviour
{
    public GameObject touche1;
    public GameObject touche5;
    public GameObject toucheA;
    public GameObject toucheE;
    public GameObject toucheW;

    public static int indexToucheRandom;
    private float delaisRandom;

    // Start is called before the first frame update
    void Start()
    {
        // delaisRandom is still 0 at Start, so the repeat interval is zero.
        InvokeRepeating("GenererDelaisRandom", 0f, delaisRandom);
    }

    // Update is called once per frame
    void Update()
    {
        if (JouerBrasDeFer.finJeu)
        {
            EnleverLesTouche();
        }
    }

    /// <summary>
    /// Called once, as a repeat rate of 0 calls only once; it starts GenererTouche repeating with a
    /// random 2–5 s period.
    /// </summary>
    private void GenererDelaisRandom()
    {
        delaisRandom = Random.Range(2f, 5f);
        InvokeRepeating("GenererTouche", 0f, delaisRandom);
    }

    private void GenererTouche()
    {
        // The upper bound is exclusive, so the values run 0–4, one per key. The static index lets
        // the mini-game check which key is expected.
        indexToucheRandom = Random.Range(0, 5);

        if (indexToucheRandom == 0)
        {
            // Clearing all keys first leaves exactly one prompt visible.
            EnleverLesTouche();
            toucheE.SetActive(true);
        }
        else if (indexToucheRandom == 1)
        {
            EnleverLesTouche();
            toucheA.SetActive(true);
        }
        else if (indexToucheRandom == 2)
        {
            EnleverLesTouche();
            toucheW.SetActive(true);
        }
        else if (indexToucheRandom == 3)
        {
            EnleverLesTouche();
            touche1.SetActive(true);
        }
        else if (indexToucheRandom == 4)
        {
            EnleverLesTouche();
            touche5.SetActive(true);
        }
    }

    public void EnleverLesTouche()
    {
        toucheA.SetActive(false);
        toucheE.SetActive(false);
        toucheW.SetActive(false);
        touche1.SetActive(false);
        touche5.SetActive(false);
    }
}
