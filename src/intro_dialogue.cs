using UnityEngine;

/// <summary>
/// Intro character: each of the intro's trigger objects it meets opens that scene's dialogue, and E
/// shows the next sentence.
/// </summary>
public class intro_dialogue : MonoBehaviour
{
    /// <summary>
    /// Name of the last intro trigger met ("SceneIntro1" to "SceneIntro3"), read by DialogueTrigger
    /// and DialogueManager.
    /// </summary>
    public static string nomObjetIntro = string.Empty;

    public GameObject textesDialogues;

    public GameObject gestionDialogue;

    void Update()
    {
        if (nomObjetIntro != string.Empty && Input.GetKeyDown(KeyCode.E))
        {
            gestionDialogue.GetComponent<DialogueManager>().DisplayNextSentence();
        }
    }

    private void OnTriggerEnter2D(Collider2D infoCollision)
    {
        if (infoCollision.gameObject.name.StartsWith("SceneIntro"))
        {
            nomObjetIntro = infoCollision.gameObject.name;
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
    }
}
