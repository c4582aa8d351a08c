/*
 * Covers quest 3, the poster minigame, from the town's choice to the return home. StartQuestThree
 * accepts the quest and returns the log, so the scene load can be checked. Hang touches a spot,
 * presses e and leaves again. The tests count the placed posters, check that a spot counts only
 * once, and check that twelve posters lead back to the town with quest 4 ready.
 */
using UnityEngine;
using Xunit;

public class PostersTests : Game
{
    /// <summary>Quest 3 unlocked as the poster game leaves it, then its choice answered yes.</summary>
    static string StartQuestThree()
    {
        Play("load ScenePrincipale");
        deplacement.cameraActiveUnload();
        // Choice 1 is the yes answer that loads the poster minigame.
        return Play("frames 1", "touch Joueur débutQuête3", "key e", "frames 40", "key e", "click Joueur ChoixDiscussions 1", "frames 1");
    }

    /// <summary>
    /// The untouch ends the contact, because the stub ignores a touch between two objects that are
    /// already in contact, so the same spot could not be touched again.
    /// </summary>
    static string Hang(int spot) => $"touch JoueurAffiches Affiche{spot}\nkey e\nuntouch JoueurAffiches Affiche{spot}";

    [Fact]
    public void TwelvePostersHungBringThePlayerHomeWithTheLetterQuest()
    {
        var said = StartQuestThree();
        Assert.Contains("scene loaded: minijeuPorter12Affiches", said);
        var town = Get<deplacement>("Joueur");
        Assert.True(!town.canvasScenePrincipale.activeSelf && !town.gestionDialogue.activeSelf && !town.cameraPrincipale.activeSelf);

        Play("touch JoueurAffiches dialogueDepart", "frames 100", "hold d 5");
        Assert.Equal("Vous devez mettre les affiches à travers la ville. Au total, vous disposez de 12 affiches.", Shown("dialogueText"));
        // The player cannot move until e closes the opening dialogue.
        Assert.Equal(0, At("JoueurAffiches").x, 3);
        Play("key e", "hold d 5");
        Assert.NotEqual(0, At("JoueurAffiches").x, 3);

        said = Play(Hang(1));
        Assert.Contains("sound: affichePlaceeSon", said);
        Assert.Equal("Affiches placées: 1 / 12", Shown("affichePlacees"));
        for (int i = 2; i <= 12; i++) Play(Hang(i));
        Assert.True(Active("minijeu2Termine"));

        Play("touch JoueurAffiches minijeu2Termine", "frames 120");
        Assert.StartsWith("(J’ai terminé de distribuer mes affiches", Shown("dialogueText"));
        said = Play("key e", "key e", "frames 1");
        Assert.Contains("scene unloaded: minijeuPorter12Affiches", said);
        // Back in the town, the player stands at this fixed point.
        Assert.Equal(new Vector2(146.9f, -81.3f), (Vector2)At("Joueur"));
        Assert.StartsWith("Vous avez reçu une lettre", Shown("queteInfos"));
        Assert.True(Active("flecheQuete4") && Active("cameraInterieur"));
        Assert.True(Get<BoxCollider2D>("débutQuête4").enabled);
    }

    [Fact]
    public void ASpotCountsOnceAndTheEndNeedsTwelve()
    {
        StartQuestThree();
        Play("touch JoueurAffiches dialogueDepart", "key e", Hang(1));
        var said = Play(Hang(1));
        // A second hang on the same spot plays no sound and leaves the count at 1.
        Assert.DoesNotContain("sound", said);
        Assert.Equal("Affiches placées: 1 / 12", Shown("affichePlacees"));
        for (int i = 2; i <= 11; i++) Play(Hang(i));
        // After eleven posters the end trigger is still hidden.
        Assert.False(Active("minijeu2Termine"));
        Assert.Equal("Affiches placées: 11 / 12", Shown("affichePlacees"));
    }
}
