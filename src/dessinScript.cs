/*
 * Lets the player paint by stamping points: while afficheGame.pinceauActif is true, the cursor
 * becomes the brush texture, and on every frame the left button is held an active copy of
 * pointBase is placed at the cursor's world position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class dessinScript : MonoBehaviour
{
    public Transform pointBase;
    public GameObject canevas;
    afficheGame AfficheGame;
    public Texture2D pinceau;
    CursorMode cursorMode = CursorMode.Auto;
    Vector2 hotspot;


    void Start()
    {
        AfficheGame = canevas.GetComponent<afficheGame>();
        // Centres the click point on the brush, e.g. a 64×64 texture gives (32, 32).
        hotspot = new Vector2(pinceau.width * 0.5f, pinceau.height * 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (AfficheGame.pinceauActif == true)
        {
            Cursor.SetCursor(pinceau, hotspot, cursorMode);
            if (Input.GetMouseButton(0))
            {
                Vector2 cursorPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                Transform point = Instantiate(pointBase, cursorPos, pointBase.rotation);
                point.gameObject.SetActive(true);
            }
        }
    }
}
