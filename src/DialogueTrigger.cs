/*
 * Fills a shared Dialogue object with the lines and speaker names for the current character,
 * cutscene or quest step, then passes it to the scene's DialogueManager to play. The branch is
 * picked by three static strings owned by other classes: deplacement.nomPersonnageSecondaire,
 * deplacementCape.nomInterlocuteur and intro_dialogue.nomObjetIntro. Whatever sets one of those
 * strings must do so before TriggerDialogue is called. Some quest steps also update the quest
 * label and show or hide guidance arrows. The player's name comes from a copy taken when the
 * component is created.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every reference field below must be assigned in the Inspector for each branch that uses it;
/// quest branches touch queteInfos and the arrow objects directly.
/// </summary>
public class DialogueTrigger : MonoBehaviour
{
    /// <summary>
    /// The same instance is reused across calls. Each matching branch replaces both arrays. A call
    /// that matches no branch still starts the dialogue, with whatever arrays the previous call or
    /// the Inspector left.
    /// </summary>
    public Dialogue dialogue;
    /// <summary>
    /// Quest description label. Only the "Quête2" and "débutQuête4" branches write to it.
    /// </summary>
    public Text queteInfos;
    /// <summary>
    /// Arrow 2 is shown by "Quête2" and "débutQuête2_2" and hidden by "débutQuête2".
    /// </summary>
    public GameObject flecheQuete2;
    /// <summary>
    /// Arrow 3 is hidden by "débutQuête3" and shown again by "débutQuête3_2" when the player
    /// declines.
    /// </summary>
    public GameObject flecheQuete3;
    /// <summary>
    /// Arrow 4 is only ever hidden here, by "débutQuête4"; nothing in this method shows it.
    /// </summary>
    public GameObject flecheQuete4;
    /// <summary>
    /// A field initializer runs when Unity creates the component, so this keeps the value
    /// infosJoueur.nomJoueur had at that moment. A name set later through infosJoueur.NomJoueur is
    /// not seen by this instance. If the static was still null, speaker entries are null, and
    /// concatenations such as "Bonjour " + nomJoueur treat it as an empty string.
    /// </summary>
    private string nomJoueur = infosJoueur.nomJoueur;

    /// <summary>
    /// Each key test below is a separate if, not else-if, so every test runs on each call. When
    /// more than one static key matches, the branch lower down wins because it overwrites both
    /// arrays. For example, with nomPersonnageSecondaire "Kim" and nomObjetIntro still
    /// "SceneIntro1", the intro line is played. UI side effects from the earlier matching branches
    /// still happen.
    /// </summary>
    public void TriggerDialogue()
    {
        // Quetes principales
        if (deplacement.nomPersonnageSecondaire == "Jorge1")  // Debut premiere quete
        {
            // sentences and names are parallel arrays: names[i] is the speaker label for
            // sentences[i]. When editing a branch, add or remove entries in both arrays at the
            // same position.
            dialogue.sentences = new string[]
            { 
                "Bonjour monsieur, auriez-vous aperçu mon chien Roko? C’est un Shiba Inu.",
                "Lorsque je me suis réveillé, il n’était plus à la maison.",
                "Non, malheureusement je ne l’ai pas vu.",
                "Tu devrais aller voir au refuge animal s'il s’y trouve!",
                "J’aimerais t’offrir une plus grande aide mais je ne peux pas, je dois retourner travailler."
            };

            // The player speaks the first two lines and Jorge the last three.
            dialogue.names = new string[]
            { 
                nomJoueur,
                nomJoueur,
                "Jorge",
                "Jorge",
                "Jorge"
            };
        }

        // Same opening as "Jorge1", but the fifth line is the player's reply that the shelter was
        // already checked.
        if (deplacement.nomPersonnageSecondaire == "Jorge2")   // Après avoir identifié son chien
        {
            dialogue.sentences = new string[]
            { 
                "Bonjour monsieur, auriez-vous aperçu mon chien Roko? C’est un Shiba Inu.",
                "Lorsque je me suis réveillé, il n’était plus à la maison.",
                "Non, malheureusement je ne l’ai pas vu.",
                "Tu devrais aller voir au refuge animal s'il s’y trouve!",
                "J’ai déjà été au refuge et Roko n’y est pas..."
            };

            // Only the last entry differs from "Jorge1": the fifth line switches from Jorge to
            // nomJoueur to match the changed sentence.
            dialogue.names = new string[]
            { 
                nomJoueur,
                nomJoueur,
                "Jorge",
                "Jorge",
                nomJoueur
            };
        }

        // Axel's exchange alternates player, Axel, player, then gives Axel three lines in a row
        // before the player closes.
        if (deplacement.nomPersonnageSecondaire == "Axel")   // Debut deuxième quete
        {
            dialogue.sentences = new string[]
            { 
                "Salut, auriez-vous vu un chien égaré à la fourrure rousse?",
                "Oui! Il est venu ce matin.",
                "Fantastique! Où est-il?",
                "Il est venu prendre un café ce matin, comme à l’habitude.",
                "Il vient tout juste de partir prendre une marche.",
                "Tu l’as manqué de peu.",
                "Hahaha très drôle… merci quand même pour ton aide (espèce de connard)."
            };

            // The order of speakers here must follow the sentence order above, line by line.
            dialogue.names = new string[]
            { 
                nomJoueur,
                "Axel",
                nomJoueur,
                "Axel",
                "Axel",
                "Axel",
                nomJoueur
            };
        }

        // The player opens with two lines and George answers the rest.
        if (deplacement.nomPersonnageSecondaire == "George")   // Visite à l'épicerie
        {
            dialogue.sentences = new string[]
            { 
                "Hey monsieur, je suis à la recherche de mon Shiba Inu.",
                "Est-il passé par ici?",
                "Non, pas à ma connaissance.",
                "Toutefois, je peux te dire ce que tu trouveras dans notre épicerie:",
                "Une sélection UNIQUE! Une sélection DIVERSE! De croquettes pour chien en RABAIS!"
            };

            dialogue.names = new string[]
            { 
                nomJoueur,
                nomJoueur,
                "George",
                "George",
                "George",
                "George"
            };
        }

        // Becky opens this exchange, so names starts with "Becky" rather than the player.
        if (deplacement.nomPersonnageSecondaire == "Becky")   // Visite à l'épicerie
        {
            dialogue.sentences = new string[]
            { 
                "Je hais cette ville, elle est tellement emmerdante et ennuyante.",
                "Je mérite mieux et je rêve du jour où je sortirai de ce trou à rats.",
                "Euh… ouais.",
                "J’aimerais savoir si tu as croisé un chien se promenant seul?",
                "Wow, quelle histoire passsssssssionnnnnante.",
                "J’étais sarcastique évidemment.",
                "Ton histoire est à l’image de cette ville: emmerdante et sans intérêt.",
                "Non je n’ai pas vu ton foutu chien!",
                "D’accord… (c'est quoi son probléme?)."
            };

            // The player's two lines sit at positions 2 and 3, between Becky's opening and her
            // sarcastic reply.
            dialogue.names = new string[]
            { 
                "Becky",
                "Becky",
                 nomJoueur,
                 nomJoueur,
                "Becky",
                "Becky",
                "Becky",
                "Becky",
                 nomJoueur
            };
        }

        // First meeting with Gontran. The shorter "Gontran2" version below is chosen only when the
        // key is set to that value elsewhere.
        if (deplacement.nomPersonnageSecondaire == "Gontran1") // Gontran // Visite ferme 
        {
            dialogue.sentences = new string[]
            { 
                "Bonj...",
                "Pour qui tu te prend, jeune vaut rien, d’entrer chez les gens sans leur permission!?",
                "Les jeunes de ta génération se croient tout permis, vous me donnez envie de vomir.",
                "(Il n’a pas l’air dans son assiette)."
            };

            dialogue.names = new string[]
            { 
                nomJoueur,
                "Gontran",
                "Gontran",
                nomJoueur
            };
        }

        // Repeat visit with Gontran: three lines, interrupted opening, threat, player's aside.
        if (deplacement.nomPersonnageSecondaire == "Gontran2") // Gontran // Après première apparition
        {
            dialogue.sentences = new string[]
            { 
                "Bonj...",
                "Dégage de ma propriété jeune homme avant que j’appelle la police!",
                "(Un peu parano le vieux)."
            };

            dialogue.names = new string[]
            { 
                nomJoueur,
                "Gontran",
                nomJoueur
            };
        }

        // Karl speaks first, then the player has two lines before Karl replies.
        if (deplacement.nomPersonnageSecondaire == "Karl") // Karl // Visite ferme
        {
            dialogue.sentences = new string[]
            { 
                "Salut mon ami, ça va?",
                "SVP Karl dit moi que tu as vu Roko.",
                "Je le cherche depuis que je suis réveillé.",
                "Haha, tu es tellement un mauvais maître que ton chien a décidé de s’enfuir.",
                "Rassure-toi, il est probablement mieux seul de toutes façons.",
                "Grrrr (c’est pas le moment de plaisanter)"
            };

            dialogue.names = new string[]
            { 
                "Karl",
                nomJoueur,
                nomJoueur,
                "Karl",
                "Karl",
                nomJoueur
            };
        }

        // The greeting is built from nomJoueur at call time, using this component's stored copy
        // rather than the live static.
        if (deplacement.nomPersonnageSecondaire == "Gwen") // Gwen // Visite au centre communautaire
        {
            dialogue.sentences = new string[]
            { 
                "Bonjour " + nomJoueur,
                "J’ai besoin de ton aide, c’est urgent!",
                "Ma belle et gentille Gwen, mon chien Roko s’est enfui aujourd’hui, l’aurais-tu aperçu par chance?", 
                "Désolé mon ami, je ne l’ai pas vu.",
                "J’espère de tout coeur que tu le retrouvera."
            };

            // Gwen speaks first and last, with the player's two lines in between.
            dialogue.names = new string[]
            { 
                "Gwen",
                nomJoueur,
                nomJoueur,
                "Gwen",
                "Gwen",
            };
        }

        // The player's three lines come first, then Kim's three, then the player's closing line.
        if (deplacement.nomPersonnageSecondaire == "Kim") // Visite au refuge
        {
            dialogue.sentences = new string[]
            { 
                "Salut madame, je suis à la recherche de mon chien perdu.",
                "Est-ce que quelqu’un est venu porter un Shiba Inu?",
                "Il porte une médaille au nom de Roko.",
                "Malheureusement, nous n’avons pas ton chien au refuge.",
                "Tu pourrais créer des affiches de recherche et les distribuer un peu partout dans la ville.",
                "Je te suggère de laisser une affiche ici, sur le babillard.",
                "C’est une excellente idée!"
            };

            dialogue.names = new string[]
            { 
                nomJoueur,
                nomJoueur,
                nomJoueur,
                "Kim",
                "Kim",
                "Kim",
                nomJoueur
            };
        }

        // Final encounter: twelve sentences paired with twelve speaker entries, alternating
        // between the player and "Inconnu".
        if (deplacement.nomPersonnageSecondaire == "Inconnu")   // Rencontre finale avec le mystérieux inconnu
        {
            dialogue.sentences = new string[]
            {
                "Êtes-vous la personne qui m’a envoyée une lettre?",
                "C’est bien moi, j’étais impatient de te voir.",
                "Pourquoi étiez-vous si impatient de me rencontrer?",
                "Ça fait longtemps que mon entourage et moi connaissions ton chien Roko.",
                "J’ai toujours souhaité rencontrer son fameux maître.",
                "D’où connaissez-vous mon chien!? Dites-le-moi immédiatement!",
                "Hahahaha! Les rumeurs à ton propos étaient donc vrais.",
                "TU NE REVERRAS PLUS JAMAIS TON CHIEN!!",
                "Pour qui vous vous prenez pour dires de telles choses.",
                "Vous avez intérêt à me dire où se cache Roko sinon il y aura des conséquences.",
                "Hahahaha bien sûr, pour cela tu devras tout d’abord réussir à m’attraper.",
                "Bonne chance!"
            };

            dialogue.names = new string[]
            {
                nomJoueur,
                "Inconnu",
                nomJoueur,
                "Inconnu",
                "Inconnu",
                nomJoueur,
                "Inconnu",
                "Inconnu",
                nomJoueur,
                nomJoueur,
                "Inconnu",
                "Inconnu"
            };
        }

        // Quete Ennemaron

        if (deplacement.nomPersonnageSecondaire == "Garde_1")   // Dialogue garde 1
        {
            // The guard branches use the generic label "Garde". "Garde_1" refuses entry and
            // "Garde_2" lets the player in.
            dialogue.sentences = new string[]
            {
                "Bonjour, j'aimerais entrer dans le repère.",
                "Tu n'as pas l'autorisation d'entrer le jeune.",
                "Afin d'entrer, tu dois être notre confrère."
            };

            dialogue.names = new string[]
            {
                nomJoueur,
                "Garde",
                "Garde"
            };
        }

        if (deplacement.nomPersonnageSecondaire == "Garde_2")   // Dialogue garde 2
        {
            // Here the guard opens the exchange, so names starts with "Garde".
            dialogue.sentences = new string[]
            {
                "Comment vas-tu, mon frère?",
                "J'aimerais entrer dans le repère.",
                "Fais comme chez toi!"
            };

            dialogue.names = new string[]
            {
                "Garde",
                nomJoueur,
                "Garde"
            };
        }

        if (deplacement.nomPersonnageSecondaire == "EnnemiChateau1")   // Avant l'entrée ennemari
        {
            // Single-line branch: one sentence and one speaker.
            dialogue.sentences = new string[]
            {
                "Hey! Qui êtes-vous et qu’est-ce que vous foutez ici?!"
            };

            dialogue.names = new string[]
            {
                "Ennemi"
            };
        }

        if (deplacement.nomPersonnageSecondaire == "EnnemiChateau2")   // Après l'entrée ennemari
        {
            // Both lines belong to the same speaker, so names repeats "Ennemi".
            dialogue.sentences = new string[]
            {
                "Vous n’avez pas le droit d’être ici!",
                "Je vous amène au patron sur le champs, il vous fera regretter d’être venu ici."
            };

            dialogue.names = new string[]
            {
                "Ennemi",
                "Ennemi"
            };
        }

        // Cutscene BRAS DE FER
        if (deplacementCape.nomInterlocuteur == "Roko")
        {
            // The cutscene branches test deplacementCape.nomInterlocuteur, not
            // nomPersonnageSecondaire. They can match in the same call as a deplacement key, and
            // since they come later, they overwrite it.
            dialogue.sentences = new string[]
            {
                "Roko?! Est-ce bien toi?!",
                "Hahahaha, comme on se revoit maître!",
                "Qu’est-ce que tu fais ici Roko?",
                "Pourquoi n’es-tu pas revenu à la maison?",
                "Tu m’a trahi" + nomJoueur + "!", 
                "Tu ne m’a jamais donner l’attention que je méritais.",
                "C’est pour cela que j’ai décidé de bâtir cette secte.",
                "Ici, on m’apprécie à ma juste valeur.",
                "On me vénère comme il se devrait, comme si j’étais un dieu.",
                "Je m’ennuies de toi Roko, reviens à la maison.",
                "Nous trouverons une solution, je te permet de mieux te traiter.",
                "Je reviens à la maison à une seule condition: tu devras me vaincre dans un duel de bras de fer."
            };

            // Roko speaks five lines in a row, positions 4 to 8, before the player answers.
            dialogue.names = new string[]
            {
                nomJoueur,
                "Roko",
                nomJoueur,
                nomJoueur,
                "Roko",
                "Roko",
                "Roko",
                "Roko",
                "Roko",
                nomJoueur,
                nomJoueur,
                "Roko"
            };
        }

        if (deplacementCape.nomInterlocuteur == "Roko_1")
        {
            // Shown when the player has won. It ends on a line announcing choices; this method
            // sets no choices itself.
            dialogue.sentences = new string[]
            {
                "Félicitations, tu m’a vaincu.",
                "Tu as 3 choix:"
            };

            dialogue.names = new string[]
            {
                "Roko",
                "Roko"
            };
        }

        if (deplacementCape.nomInterlocuteur == "Roko_2")
        {
            // Shown when Roko has won; it likewise ends on an announcement line only.
            dialogue.sentences = new string[]
            {
                "J’ai gagné! Tu es tellement faible que ça me dégoûte.",
                "Voici mes deux propositions:"
            };

            dialogue.names = new string[]
            {
                "Roko",
                "Roko"
            };
        }

        // Cutscene INTRODUCTION
        if (intro_dialogue.nomObjetIntro == "SceneIntro1")
        {
            // The intro branches read intro_dialogue.nomObjetIntro and are tested after every
            // deplacement and deplacementCape branch.
            dialogue.sentences = new string[]
            {
                "Bon, il est temps de promener Roko!"
            };

            dialogue.names = new string[]
            {
                nomJoueur
            };
        }

        if (intro_dialogue.nomObjetIntro == "SceneIntro2")
        {
            dialogue.sentences = new string[]
            {
                "Roko........ Roko?"
            };

            dialogue.names = new string[]
            {
                nomJoueur
            };
        }

        if (intro_dialogue.nomObjetIntro == "SceneIntro3")
        {
            // A single narration sentence; its speaker label comes from the names array below.
            dialogue.sentences = new string[]
            {
                "Vous réalisez que votre chien n'est pas à la maison. Commencer votre investigation dans la ville, peut-être que quelqu'un va pouvoir vous aider."
            };

            // "Dieu" is used as the narrator label here and in the quest-start prompts.
            dialogue.names = new string[]
            {
                "Dieu"
            };
        }


        // Clarifications des quetes
        if (deplacement.nomPersonnageSecondaire == "Quête2")   // Affichage de la deuxième quête
        {
            // Besides the dialogue, this branch writes the same instruction into queteInfos and
            // shows arrow 2.
            dialogue.sentences = new string[]
            {
                "Vous devez rentrer à la maison et créer l’affiche de recherche à l’aide de votre ordinateur.",
            };

            dialogue.names = new string[]
            {
                "Quête 2"
            };

            // This is a separate literal identical to the sentence above, so changing one does not
            // change the other.
            queteInfos.text = "Vous devez rentrer à la maison et créer l’affiche de recherche à l’aide de votre ordinateur.";
            // The arrow stays visible until "débutQuête2" hides it.
            flecheQuete2.SetActive(true);
        }

        if (deplacement.nomPersonnageSecondaire == "débutQuête2")  // Affichage du dialogue pour commencer la quete 2
        {
            // Yes/no prompt to start quest 2. This method only shows the question; the answer is
            // handled outside it.
            dialogue.sentences = new string[]
            {
                "Êtes-vous prêt à commencer la quête 2?"
            };

            dialogue.names = new string[]
            {
                "Dieu"
            };

            // Hidden while the prompt is open; "débutQuête2_2" shows it again if the player is not
            // ready.
            flecheQuete2.SetActive(false);
        }

        if (deplacement.nomPersonnageSecondaire == "débutQuête2_2")  // Affichage du dialogue quand tu est pas prêt à commencer la quete 2
        {
            dialogue.sentences = new string[]
            {
                "Revient quand t'es prêt le NOOB!",
            };

            dialogue.names = new string[]
            {
                "Dieu"
            };

            // Restores the arrow hidden by "débutQuête2", so the player can find the start point
            // again.
            flecheQuete2.SetActive(true);
        }

        if (deplacement.nomPersonnageSecondaire == "débutQuête3")  // Affichage du dialogue pour commencer la quete 3
        {
            dialogue.sentences = new string[]
            {
                "Êtes-vous prêt à commencer la quête 3?"
            };

            dialogue.names = new string[]
            {
                "Dieu"
            };

            // Same pattern as quest 2: the arrow is hidden during the ready prompt.
            flecheQuete3.SetActive(false);
        }

        if (deplacement.nomPersonnageSecondaire == "débutQuête3_2")  // Affichage du dialogue quand tu est pas prêt à commencer la quete 3
        {
            dialogue.sentences = new string[]
            {
                "J'en reviens pas que t'es pas encore prêt le NOOB!",
            };

            dialogue.names = new string[]
            {
                "Dieu"
            };

            // Restores arrow 3 when the player declines quest 3.
            flecheQuete3.SetActive(true);
        }

        if (deplacement.nomPersonnageSecondaire == "instructionsPlacerAffiche")    // Affichage des instructions pour la 3ème quête
        {
            // Instruction only; this branch changes no UI besides the dialogue.
            dialogue.sentences = new string[]
            {
                "Vous devez mettre les affiches à travers la ville. Au total, vous disposez de 12 affiches.",
            };

            dialogue.names = new string[]
            {
                "Quête 3"
            };
        }

        if (deplacement.nomPersonnageSecondaire == "Quête3Finie")   // Affichage de la fin de la 3ème quête
        {
            // The player's inner thoughts, so both names are nomJoueur.
            dialogue.sentences = new string[]
            {
                "(J’ai terminé de distribuer mes affiches, je devrais revenir à la maison et attendre que les gens les remarquent.)",
                "(J’espère que quelqu’un va trouver Roko et me le ramener...)",
            };

            dialogue.names = new string[]
            {
                nomJoueur,
                nomJoueur
            };
        }

        if (deplacement.nomPersonnageSecondaire == "débutQuête4")   // Début de la 4ème quête
        {
            // The speaker label "Quête 4" is used for both lines.
            dialogue.sentences = new string[]
            {
                "Quelqu'un vous a laissé une lettre.",
                "Vous devez vous rendre devant la fontaine du centre de la ville pour rencontrer l'inconnu."
            };

            dialogue.names = new string[]
            {
                "Quête 4",
                "Quête 4"
            };

            // Updates the quest label as well as the dialogue; the second sentence and this
            // literal must be edited together.
            queteInfos.text = "Vous devez vous rendre devant la fontaine du centre de la ville pour rencontrer l'inconnu.";
            // The only place arrow 4 is touched in this method.
            flecheQuete4.SetActive(false);
        }

        if (deplacement.nomPersonnageSecondaire == "Quête4Finie")   // Affichage de la fin de la 4ème quête
        {
            // Two lines of the player's inner thoughts after the chase.
            dialogue.sentences = new string[]
            {
                "(Le mystérieux inconnu à échapper quelque chose durant la poursuite.)",
                "(C’est une invitation.)"
            };

            dialogue.names = new string[]
            {
                nomJoueur,
                nomJoueur
            };
        }

        if (deplacement.nomPersonnageSecondaire == "Quête5")   // Affichage de la 5ème quête
        {
            // Spoken with an empty speaker name.
            dialogue.sentences = new string[]
            {
                "Rendez-vous à l’adresse indiquée sur l’invitation."
            };

            // string.Empty gives the line no speaker name; the same is done for "cape" and
            // "JeuTerminé".
            dialogue.names = new string[]
            {
                string.Empty
            };
        }

        if (deplacement.nomPersonnageSecondaire == "cape")   // Affichage de la découverte de la cape
        {
            dialogue.sentences = new string[]
            {
                "Vous venez de découvrir une cape qui vous permettra de vous infliter dans le manoir!"
            };

            dialogue.names = new string[]
            {
                string.Empty
            };
        }

        if (deplacement.nomPersonnageSecondaire == "JeuTerminé")   // Affichage de fin du jeu
        {
            // The end message is built from this component's stored copy of the name.
            dialogue.sentences = new string[]
            {
                "Félicitations "+ nomJoueur + ", vous avez réussi à compléter le jeu!",
            };

            dialogue.names = new string[]
            {
                string.Empty
            };
        }

        // FindObjectOfType searches the loaded scenes on every call and returns the first active
        // DialogueManager it finds. If there is none, it returns null and this call throws a
        // NullReferenceException. All changes to dialogue and the UI above are already applied by
        // then.
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }
}
