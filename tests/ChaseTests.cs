/*
 * Checks the chase minigame from the stranger's letter to its two endings. StartChase skips the
 * town dialogue by loading the chase scene additively and letting two frames run so its scripts
 * start. The tests then hold keys for a number of frames and check positions against speeds worked
 * out per frame. They also check the texts, sounds and town objects that each ending turns on or
 * off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ChaseTests : Game
{
    /// <summary>The town, with the chase loaded beside it as the stranger's last line does.</summary>
    static void StartChase()
    {
        Play("load ScenePrincipale");
        SceneManager.LoadScene("poursuite", LoadSceneMode.Additive);
        // The two frames let the additive load complete and the new scene's scripts start before
        // any input.
        Play("frames 2");
    }

    [Fact]
    public void TheLetterBringsTheStrangerWhoseLinesStartTheChase()
    {
        Play("load ScenePrincipale");
        // Puts the town in the state where quest 4 can begin, so that touching débutQuête4 starts
        // the letter.
        deplacement.cameraActiveUnload2();
        Play("frames 1", "touch Joueur débutQuête4", "key e", "frames 50");
        Assert.Equal("Quelqu'un vous a laissé une lettre.", Shown("dialogueText"));
        Assert.Equal("Vous devez vous rendre devant la fontaine du centre de la ville pour rencontrer l'inconnu.", Shown("queteInfos"));
        Assert.False(Active("flecheQuete4"));
        Play("key e", "key e");
        Assert.False(Get<BoxCollider2D>("débutQuête4").enabled);
        Assert.True(Active("Inconnu"));

        Play("touch Joueur Inconnu", "key e");
        Assert.Equal("Inconnu", deplacement.nomPersonnageSecondaire);
        // Twelve presses are expected to step through the stranger's lines, with the last one
        // loading the chase.
        var said = Play(Times(12, "key e"));
        Assert.Contains("scene loaded: poursuite", said);
        Assert.True(!Active("Inconnu") && !Active("canvasScenePrincipale") && !Active("cameraPrincipale"));
        Assert.True(deplacement.personnageImmobile);
    }

    [Fact]
    public void RunningPastTheFinishWinsAndGivesTheTownBack()
    {
        StartChase();
        // 3.5 units over 50 frames is 0.07 a frame.
        Play("hold d 50");
        Assert.Equal(3.5f, At("JoueurPoursuite").x, 3);
        // Shift held with d runs for 2700 frames, enough to carry the player past x 320 before the
        // runner gets away.
        var said = Play("hold d,left shift 2700");
        Assert.True(At("JoueurPoursuite").x > 320);
        Assert.DoesNotContain("Il s'est échappé", said);
        Assert.True(Active("canvasFin") && Active("sonVictoire") && !Active("ennemi"));

        said = Play("click JoueurPoursuite quitterScene");
        Assert.Contains("scene unloaded: poursuite", said);
        Assert.StartsWith("Vous devez vous infiltrer", Shown("queteInfos"));
        Assert.True(Active("cape") && Active("flecheQuete5") && Active("conteneurQuete") && Active("cameraPrincipale"));
        var town = Get<deplacement>("Joueur");
        Assert.True(town.garde1.activeSelf && town.garde2.activeSelf);
    }

    [Fact]
    public void StandingStillLetsTheRunnerEscapeAndRestartReloads()
    {
        StartChase();
        Play("hold a 150");
        // Holding a from the start leaves x at 0, so the player cannot go left past the start, and
        // the runner escapes within 150 frames.
        Assert.Equal(0, At("JoueurPoursuite").x);
        Assert.Equal("Il s'est échappé! Tu es trop lent.", Shown("texteFin"));
        Assert.True(Active("canvasFin"));
        Assert.False(Get<deplacementMiniGame3>("JoueurPoursuite").enabled);

        var said = Play("click boutonRecommencer RecommencerJeu");
        // The Replace drops the carriage returns that a Windows newline leaves, so the two log
        // lines compare as one string.
        Assert.Contains("scene unloaded: poursuite\nscene loaded: poursuite", said.Replace("\r", ""));
        Assert.False(Active("canvasFin"));
        Assert.Equal(10, At("ennemi").x, 0);
    }

    [Fact]
    public void ARunnerPastTheFinishCanNoLongerEscape()
    {
        StartChase();
        // The player at 315 and the runner at 330 already stand past the point the test treats as
        // the finish.
        Obj("JoueurPoursuite").transform.position = new Vector3(315, -2735);
        Obj("ennemi").transform.position = new Vector3(330, -2735);
        Play("frames 200");
        // The runner gets more than 20 units ahead, yet no escape text appears and the end canvas
        // stays hidden.
        Assert.True(At("ennemi").x - At("JoueurPoursuite").x > 20);
        Assert.Equal("", Shown("texteFin"));
        Assert.False(Active("canvasFin"));
    }

    [Fact]
    public void AClosePlayerSpeedsTheRunnerUpOnceForTwoSeconds()
    {
        StartChase();
        Obj("JoueurPoursuite").transform.position = new Vector3(5, -2735);
        var start = At("ennemi").x;
        Play("frames 100");
        // 100 frames are 2 s at 0.02 s a frame. The expected 8.396 is one frame at 0.08, then 99
        // frames at 4.2 × 0.02 = 0.084.
        Assert.Equal(0.08f + 99 * 4.2f * 0.02f, At("ennemi").x - start, 3);
    }

    [Fact]
    public void TheJumpOnlyLeavesTheFloor()
    {
        StartChase();
        Assert.Contains("sound: sonSauter", Play("key space"));
        // In the stub, AddForce adds to the velocity, so 400 here means exactly one jump force was
        // applied.
        Assert.Equal(400, Get<Rigidbody2D>("JoueurPoursuite").velocity.y);
        Obj("JoueurPoursuite").transform.position = new Vector3(0, -2730);
        // Five units above the floor at y -2735, space plays no sound. The velocity staying at 400
        // rather than 800 shows no second force was added.
        Assert.DoesNotContain("sound", Play("key space"));
        Assert.Equal(400, Get<Rigidbody2D>("JoueurPoursuite").velocity.y);
    }
}
