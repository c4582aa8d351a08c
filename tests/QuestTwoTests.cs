/*
 * Tests quest 2 by passing scripted command strings to Play, then checking shown text, active
 * objects, collider states and the player's freeze flag. The path runs through Kim's dialogue,
 * which enables the débutQuête2 trigger, then its yes/no choice, then the minigameAffiche poster
 * scene with its tools and two-step close button. ToTheChoice is shared setup that leaves the
 * quest's options on screen, so each test that calls it starts from the same point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTwoTests : Game
{
    /// <summary>Kim's lines, then the house and the start of quest 2, up to its choice.</summary>
    static string ToTheChoice() => Play("load ScenePrincipale", "touch Joueur Kim", Times(9, "key e"), "untouch Joueur Kim",
        "touch Joueur MaisonPrincipale", "untouch Joueur MaisonPrincipale", "touch Joueur débutQuête2", "key e", "frames 40", "key e");

    /// <summary>
    /// Eight presses of e reach the line whose name slot reads "Quête 2", and the ninth ends the
    /// talk. Only after that are the arrow and the débutQuête2 collider on. Option 1 loads the
    /// poster scene, hides the town canvas and turns that collider off again.
    /// </summary>
    [Fact]
    public void KimsLastLineOpensQuestTwoWhoseYesOpensThePosterGame()
    {
        Play("load ScenePrincipale", "touch Joueur Kim", Times(8, "key e"));
        Assert.Equal("Quête 2", Shown("nameText"));
        Play("key e");
        Assert.True(Active("flecheQuete2"));
        Assert.True(Get<BoxCollider2D>("débutQuête2").enabled);

        // The forty frames give the question time to be written out before its text is compared.
        Play("untouch Joueur Kim", "touch Joueur débutQuête2", "key e", "frames 40");
        Assert.Equal("Êtes-vous prêt à commencer la quête 2?", Shown("dialogueText"));
        Play("key e");
        Assert.True(Active("conteneurOptions"));
        Assert.Equal(("A) Oui", "B) Non"), (Shown("option1"), Shown("option2")));
        Assert.True(deplacement.personnageImmobile);

        var said = Play("click Joueur ChoixDiscussions 1");
        Assert.Contains("scene loaded: minigameAffiche", said);
        Assert.Contains("canvasScenePrincipale: hidden", said);
        Assert.False(Get<BoxCollider2D>("débutQuête2").enabled);
    }

    /// <summary>
    /// Option 2 keeps the arrow on and shows a taunt. One press of e then closes the dialogue, so
    /// holding d is no longer blocked.
    /// </summary>
    [Fact]
    public void NoSendsThePlayerBackWithTheArrow()
    {
        ToTheChoice();
        Play("click Joueur ChoixDiscussions 2", "frames 40");
        Assert.Equal("Revient quand t'es prêt le NOOB!", Shown("dialogueText"));
        Assert.True(Active("flecheQuete2") && Active("conteneurDialogueSimple"));
        Play("key e", "hold d 10");
        Assert.False(Open);
        Assert.False(deplacement.personnageImmobile);
    }

    [Fact]
    public void APosterIsMadeThenTheTownComesBackWithQuestThree()
    {
        ToTheChoice();
        Play("click Joueur ChoixDiscussions 1", "frames 2");
        Assert.StartsWith("Tu doit te créer une affiche", Shown("dialogue"));
        Play("key e", "key e", "click canevas afficherImage", "click canevas afficherTexte");
        Assert.True(Active("roko") && Active("InputField"));

        // The brush point at screen (1060, 640) and the InputField drop at (1160, 540) land at
        // world (1, 1) and (2, 0). So 100 pixels right gives one unit right, and 100 pixels up
        // gives one unit down.
        Play("click canevas afficherPinceau", "mouse 1060 640 down", "mouse 1060 640 up");
        var points = GameObject.FindGameObjectsWithTag("ClonePoint");
        Assert.NotEmpty(points);
        Assert.All(points, p => Assert.Equal(new Vector2(1, 1), (Vector2)p.transform.position));

        // While the eraser is on, the mouse entering roko hides it, and clicking the image tool
        // again brings it back.
        Play("click canevas afficherEfface", "send roko OnMouseEnter");
        Assert.False(Active("roko"));
        Play("click canevas afficherImage", "send InputField OnMouseDown", "mouse 1160 540 down", "mouse 1160 540 up", "send InputField OnMouseUp");
        Assert.True(Active("roko"));
        Assert.Equal(new Vector2(2, 0), (Vector2)At("InputField"));

        // The close button appears only after steps 1 and 2. Quitting unloads the scene and
        // removes every ClonePoint clone. It also points to quest 3, enables its trigger and
        // unfreezes the player.
        Play("click canevas activerBoutonQuitter 1", "click canevas activerBoutonQuitter 2");
        Assert.True(Active("boutonFermer"));
        var said = Play("click canevas quit");
        Assert.Contains("scene unloaded: minigameAffiche", said);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ClonePoint"));
        Assert.Equal("Allez jeter un coup d'oeil dehors, la quête 3 vous attend.", Shown("queteInfos"));
        Assert.True(Active("flecheQuete3") && Active("canvasScenePrincipale"));
        Assert.True(Get<BoxCollider2D>("débutQuête3").enabled);
        Assert.False(deplacement.personnageImmobile);
    }

    [Fact]
    public void TheToolsWaitForTheIntroThenToggle()
    {
        // Tool clicks made before the two intro lines are dismissed with e change neither flag.
        Play("load minigameAffiche", "click canevas afficherImage", "click canevas afficherPinceau");
        var jeu = Get<afficheGame>("canevas");
        Assert.False(jeu.imageAfficher || jeu.pinceauActif);

        Play("key e", "key e", "click canevas afficherPinceau");
        Assert.True(jeu.pinceauActif);
        // Turning the eraser on turns the brush off. After a second eraser click, the mouse
        // entering roko leaves it active.
        Play("click canevas afficherEfface");
        Assert.True(jeu.effaceActif && !jeu.pinceauActif);
        Play("click canevas afficherEfface", "click canevas afficherImage", "send roko OnMouseEnter");
        Assert.True(Active("roko"));
        Play("click canevas afficherImage");
        Assert.True(jeu.imageAfficher);
    }

    [Fact]
    public void TheCloseButtonNeedsBothSteps()
    {
        // Repeating step 1 is not enough: the button needs step 2 after it.
        Play("load minigameAffiche", "click canevas activerBoutonQuitter 1", "click canevas activerBoutonQuitter 1");
        Assert.False(Active("boutonFermer"));
        Play("click canevas activerBoutonQuitter 2");
        Assert.True(Active("boutonFermer"));
    }
}
