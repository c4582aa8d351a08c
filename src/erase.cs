/*
 * While afficheGame.effaceActif is true, this shows the eraser cursor and hides this object when
 * the mouse enters it. Hiding the "roko" or "InputField" object also clears the matching flag on
 * afficheGame.
 */
using UnityEngine;

public class erase : MonoBehaviour
{
    public GameObject canevas;
    afficheGame AfficheGame;

    public Texture2D efface;
    CursorMode cursorMode = CursorMode.Auto;
    Vector2 hotspot = new Vector2();

    // Start is called before the first frame update
    void Start()
    {
        AfficheGame = canevas.GetComponent<afficheGame>();
        // The hotspot is the texture's centre. For example, a 32×32 texture gives (16, 16).
        hotspot = new Vector2(efface.width * 0.5f, efface.height * 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (AfficheGame.effaceActif)
        {
            Cursor.SetCursor(efface, hotspot, cursorMode);
        }
    }

    void OnMouseEnter()
    {
        if (AfficheGame.effaceActif)
        {
            gameObject.SetActive(false);

            if (gameObject.name == "roko")
            {
                AfficheGame.imageAfficher = false;
            }

            if (gameObject.name == "InputField")
            {
                AfficheGame.texteAfficher = false;
            }
        }
    }
}
