/*
 * Plays a conversation one sentence at a time, then runs whatever the game does next.
 * StartDialogue copies a Dialogue's sentences and names into two queues and shows the first line.
 * Each later DisplayNextSentence call takes the next sentence with the next name and types it
 * letter by letter, and calls EndDialogue once the sentences run out. EndDialogue closes the box,
 * then tests static fields of deplacement, deplacementCape and intro_dialogue in turn; each match
 * can load or unload scenes, show a choice or start another dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManager : MonoBehaviour
{
    public Text nameText;
    public Text dialogueText;
    public Animator animator;
    /// <summary>
    /// Names advance in step with sentences because each DisplayNextSentence dequeues one of each,
    /// so names needs at least as many entries as sentences or Dequeue throws
    /// InvalidOperationException.
    /// </summary>
    Queue<string> sentences;
    Queue<string> names;
    public GameObject conteneurOptions;
    public GameObject conteneurDialogueSimple;
    public GameObject option1;
    public GameObject option2;
    public GameObject option3;
    public GameObject option3Conteneur;
    public GameObject textesDialogues;
    public GameObject inconnu;
    public GameObject conteneurQuete;

    // Start is called before the first frame update
    void Start()
    {
        // The queues exist only after Start, so a StartDialogue call made before Start runs would
        // meet a null queue.
        sentences = new Queue<string>();
        names = new Queue<string>();
    }

    public void StartDialogue(Dialogue dialogue)
    {

        animator.SetBool("IsOpen", true);

        // Clearing first drops whatever a conversation cut short left behind, so the new one
        // starts on its own first line.
        sentences.Clear();
        names.Clear();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        foreach (string name in dialogue.names)
            {
            names.Enqueue(name);
            }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // With an empty sentence array, StartDialogue goes straight here and the box opens and
        // closes at once.
        if (sentences.Count == 0)
        {
            EndDialogue(); 
            return;
        }
        string sentence = sentences.Dequeue();
        nameText.text = names.Dequeue();
        // Stops the typing of the previous sentence if it is still running, so two coroutines
        // never write into dialogueText together; it also stops any other coroutine on this
        // component.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // One letter per frame, so a 30-character sentence takes 30 frames to appear in full.
            yield return null;
        }
    }

    public void EndDialogue()
    {
        animator.SetBool("IsOpen", false);
        deplacement.conversationAmorcee = false;
        deplacement.personnageImmobile = false;

        if (deplacementCape.nomInterlocuteur == "Roko")
        {
            // The check reads the name last stored by the infiltration script; it and the first
            // game's other statics are cleared so this ending does not fire again in a new game.
            deplacementCape.nomInterlocuteur = string.Empty;
            deplacementCape.personnageFige = false;
            deplacement.nomPersonnageSecondaire = string.Empty;
            deplacement.visiteRefuge = false;
            // LoadScene switches scenes only after this frame, so the checks below still run; the
            // names cleared just above keep the deplacement branches from matching.
            SceneManager.LoadScene("BrasDeFer");
        }
        // These are separate ifs, not else-ifs, so one call can match several of them in turn.
        if (deplacement.nomPersonnageSecondaire == "Quête1")
        {
            // GameObject.Find returns only active objects; when none matches it returns null and
            // this line throws.
            GameObject.Find("Quête1").SetActive(false);
        }
        if (deplacement.nomPersonnageSecondaire == "Kim")
        {
            deplacement.visiteRefuge = true;
            // Changing the name here makes the Quête2 check just below match in this same call, so
            // the débutQuête2 collider is enabled right after the follow-up dialogue is triggered.
            deplacement.nomPersonnageSecondaire = "Quête2";
            deplacement.conversationAmorcee = true;
            conteneurQuete.SetActive(true);
            textesDialogues.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
        if(deplacement.nomPersonnageSecondaire == "Quête2")
        {
            GameObject.Find("débutQuête2").GetComponent<BoxCollider2D>().enabled = true;
        }
        if (deplacement.nomPersonnageSecondaire == "débutQuête2")
        {
            // Instead of closing, the box is reopened as a yes/no choice: typing stops, the text
            // is cleared, the third option is hidden and the plain dialogue panel is swapped for
            // the options panel.
            StopAllCoroutines();
            dialogueText.text = "";
            nameText.text = "";
            option3Conteneur.SetActive(false);
            animator.SetBool("IsOpen", true);
            deplacement.personnageImmobile = true;
            deplacement.conversationAmorcee = true;
            deplacement.propositionDeChoix = true;
            option1.GetComponent<Text>().text = "A) Oui";
            option2.GetComponent<Text>().text = "B) Non";
            conteneurOptions.SetActive(true);
            conteneurDialogueSimple.SetActive(false);
        }
        // Same choice screen as the débutQuête2 branch.
        if (deplacement.nomPersonnageSecondaire == "débutQuête3")
        {
            StopAllCoroutines();
            dialogueText.text = "";
            nameText.text = "";
            option3Conteneur.SetActive(false);
            animator.SetBool("IsOpen", true);
            deplacement.personnageImmobile = true;
            deplacement.conversationAmorcee = true;
            deplacement.propositionDeChoix = true;
            option1.GetComponent<Text>().text = "A) Oui";
            option2.GetComponent<Text>().text = "B) Non";
            conteneurOptions.SetActive(true);
            conteneurDialogueSimple.SetActive(false);
        }
        if (deplacement.nomPersonnageSecondaire == "débutQuête4")
        {
            GameObject.Find("débutQuête4").GetComponent<BoxCollider2D>().enabled = false;
            inconnu.SetActive(true);
        }
        if (intro_dialogue.nomObjetIntro == "SceneIntro1")
        {
            GameObject.Find("deplacement_perso_10").GetComponent<Animator>().SetBool("Intro1Bool", true);
        }
        if (intro_dialogue.nomObjetIntro == "SceneIntro2")
        {
            GameObject.Find("deplacement_perso_10").GetComponent<Animator>().SetBool("Intro3Bool", true);
        }
        if (intro_dialogue.nomObjetIntro == "SceneIntro3")
        {
            // The name is cleared before the main scene opens so this branch does not run again at
            // the end of a later dialogue.
            intro_dialogue.nomObjetIntro = string.Empty;
            GameObject.Find("GestionnaireScene").GetComponent<gererScene>().ouvrirScenePrincipale();
        }
        if (deplacement.nomPersonnageSecondaire == "instructionsPlacerAffiche")
        {
            minijeuPlacerAffiche.dialogueIntro = false;
            minijeuPlacerAffiche.personnageImmobile = false;
            deplacement.personnageImmobile = true;
        }
        if (deplacement.nomPersonnageSecondaire == "Quête3Finie")
        {
            // The unload finishes over later frames, and it applies only while that mini-game
            // scene is loaded.
            SceneManager.UnloadSceneAsync("minijeuPorter12Affiches");
            deplacement.cameraActiveUnload2();
        }
        if (deplacement.nomPersonnageSecondaire == "Inconnu")
        {
            // Additive loading keeps the current scene open; deplacementMiniGame3.quitterScene
            // unloads poursuite afterwards.
            SceneManager.LoadScene("poursuite", LoadSceneMode.Additive);
        }
    }
}
