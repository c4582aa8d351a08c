using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to the end screen; it has no behaviour yet.
/// </summary>
public class TexteFin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
