/*
 * Lets the mouse drag this object: OnMouseDown, which needs a collider, sets clique, and while the
 * button is held the object follows the cursor.
 */
using UnityEngine;

public class UIDragger : MonoBehaviour
{
    bool clique;
    void Update()
    {
        if (Input.GetMouseButton(0) && clique)
        {
            var camPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
Input.mousePosition.y, 1f));
            transform.position = camPos;
        }
    }

    private void OnMouseDown()
    {
        clique = true;
    }

    private void OnMouseUp()
    {
        clique = false;
    }
}
