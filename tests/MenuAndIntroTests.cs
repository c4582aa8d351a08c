/*
 * Plays the title menu and the intro scenes through the host. The tests type a name, confirm it
 * and start a new game, then touch the intro triggers and press e. They check the dialogue texts,
 * the log lines the intro prints and the scene loads that follow. The last test changes the static
 * player name around the scene load to show when the intro reads it.
 */
using Xunit;

public class MenuAndIntroTests : Game
{
    [Fact]
    public void ANamedPlayerStartsTheIntro()
    {
        var said = Play("load SceneAccueil", "type nomJoueurText Alex", "click infosJoueur NomJoueur",
            "click GestionnaireScene commencerNouvellePartie");
        Assert.Contains("sound: sonCommencer", said);
        Assert.Contains("scene loaded: SceneIntroduction", said);
    }

    [Fact]
    public void WithNoNameTheErrorShowsAndNothingLoads()
    {
        // No type command is played, so the name stays empty when it is confirmed.
        var said = Play("load SceneAccueil", "click infosJoueur NomJoueur", "click GestionnaireScene commencerNouvellePartie");
        Assert.Contains("sound: sonErreur", said);
        Assert.Contains("erreurText: shown", said);
        Assert.DoesNotContain("SceneIntroduction", said);
    }

    [Fact]
    public void TheIntroSpeaksAtEachSceneThenOpensTheTown()
    {
        Play("load SceneAccueil", "type nomJoueurText Alex", "click infosJoueur NomJoueur",
            "click GestionnaireScene commencerNouvellePartie", "touch deplacement_perso_10 SceneIntro1", "frames 40");
        Assert.Equal("Alex", Shown("nameText"));
        Assert.Equal("Bon, il est temps de promener Roko!", Shown("dialogueText"));

        var said = Play("key e", "touch deplacement_perso_10 SceneIntro2", "frames 20");
        Assert.Contains("deplacement_perso_10 Intro1Bool: True", said);
        Assert.Equal("Roko........ Roko?", Shown("dialogueText"));

        said = Play("key e", "touch deplacement_perso_10 SceneIntro3", "frames 2");
        Assert.Contains("deplacement_perso_10 Intro3Bool: True", said);
        Assert.Equal("Dieu", Shown("nameText"));

        said = Play("key e");
        Assert.Contains("scene loaded: ScenePrincipale", said);
        // The intro trigger name is cleared once the town is loaded.
        Assert.Equal("", intro_dialogue.nomObjetIntro);
    }

    [Fact]
    public void TheIntroKeepsTheNameConfirmedBeforeItWasBuilt()
    {
        infosJoueur.nomJoueur = "Alex";
        Play("load SceneIntroduction");
        // The name changes only after the intro scene is built, and Alex still shows, so the intro
        // keeps the name it read when it was built.
        infosJoueur.nomJoueur = "Zoe";
        Play("touch deplacement_perso_10 SceneIntro1");
        Assert.Equal("Alex", Shown("nameText"));
        // Open reads the IsOpen bool that the dialogue box animator was given.
        Assert.True(Open);
    }
}
