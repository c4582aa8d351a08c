/*
 * Plays the arm-wrestling bout through the host. Each test reaches the difficulty buttons through
 * ToTheChoice, clicks one, then presses keys or lets frames pass. It then reads the gauge, the
 * dialogue text and which objects are active. The expected numbers show the gauge starting at 0.5
 * and draining by a step that depends on the difficulty. A press of the shown key adds 0.03, and
 * the bout ends with 1 as a win and 0 as a loss.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BrasDeFerTests : Game
{
    /// <summary>The bout from Roko's taunt to the difficulty buttons.</summary>
    static void ToTheChoice()
    {
        Play("load BrasDeFer");
        Assert.StartsWith("Tu n'as aucune chance!", Shown("dialogue"));
        Play("key e", "key e");
        Assert.Equal("Dieu", Shown("nomDialogue"));
        Assert.True(Active("toucheE"));
        Play("key e", "key e");
        Assert.Equal("Es-tu prêt?", Shown("dialogue"));
        Assert.True(Active("choixReponses"));
    }

    /// <summary>
    /// The order e, a, w, 1, 5 must match the order of toucheE to touche5, because
    /// indexToucheRandom picks among them.
    /// </summary>
    static string ShownKey() => new[] { "e", "a", "w", "1", "5" }[gererLesTouches.indexToucheRandom];
    static float Gauge => Get<Image>("jauge").fillAmount;

    [Fact]
    public void PressingTheShownKeysWinsTheBout()
    {
        ToTheChoice();
        Play("click brasDeFer CommencerLeJeuFacile");
        Assert.True(Active("controleTouche") && Active("toucheE"));
        // The cap of 40 presses only guards against a loop that never ends. On Facile each right
        // press nets 0.03 - 2 × 0.0012 = 0.0276, so about 19 presses take 0.5 to 1.
        for (int i = 0; i < 40 && !JouerBrasDeFer.finJeu; i++) Play("key " + ShownKey());
        Assert.Equal(1, Gauge);
        Assert.Equal("NONNNNNNNN! Tu m'a vaincu, à ma grande surprise...", Shown("dialogue"));
        Assert.True(Active("gagnantImg") && Active("sonGagner") && Active("choixVictoire") && !Active("choixDefaite"));
        Assert.False(Active("toucheE") || Active("toucheA") || Active("toucheW") || Active("touche1") || Active("touche5"));
    }

    [Fact]
    public void PressingNothingLosesItAndTheBoutRestarts()
    {
        ToTheChoice();
        Play("click brasDeFer CommencerLeJeuDifficile", "frames 200");
        Assert.Equal(0, Gauge);
        Assert.Equal("HAHAHA, victoire est mienne! Tu es si faible!", Shown("dialogue"));
        Assert.True(Active("perdantImg") && Active("sonDefaite") && Active("choixDefaite"));

        Play("click brasDeFer RecommencerLeJeu", "frames 1");
        Assert.StartsWith("Tu n'as aucune chance!", Shown("dialogue"));
        Assert.Equal(0.5f, Gauge);
        Assert.Contains("scene loaded: SceneAccueil", Play("click retourAccueil LoadAccueil"));
    }

    [Fact]
    public void OnlyTheShownKeyCounts()
    {
        ToTheChoice();
        Play("click brasDeFer CommencerLeJeuFacile");
        var before = Gauge;
        // Picks a key that is surely not the shown one: "w" when "a" is shown, else "a".
        Play("key " + (ShownKey() == "a" ? "w" : "a"));
        Assert.Equal(before - 2 * 0.0012f, Gauge, 4);
        Play("key " + ShownKey());
        // The total counts four drain steps, two for the wrong key and two for this one, plus the
        // 0.03 gain of the right key.
        Assert.Equal(before - 4 * 0.0012f + 0.03f, Gauge, 4);
    }

    [Fact]
    public void EachDifficultyDrainsTheGaugeAtItsOwnRate()
    {
        foreach (var (bouton, pas) in new[] { ("Facile", 0.0012f), ("Moyen", 0.002f), ("Difficile", 0.003f) })
        {
            Host.NewGame();
            ToTheChoice();
            Play("click brasDeFer CommencerLeJeu" + bouton, "frames 10");
            // Eleven steps are expected: the ten frames plus one that comes with the click.
            Assert.Equal(0.5f - 11 * pas, Gauge, 4);
        }
    }

    [Fact]
    public void TheShownKeyChangesEveryTwoToFiveSeconds()
    {
        ToTheChoice();
        Play("click brasDeFer CommencerLeJeuFacile");
        var keys = Get<gererLesTouches>("controleTouche");
        int changes = 0, frames = 0;
        // last starts at -1, so the first read already counts as a change.
        for (int last = -1; frames < 400; frames++, Play("frames 1"))
        {
            var shown = new[] { keys.toucheE, keys.toucheA, keys.toucheW, keys.touche1, keys.touche5 };
            Assert.Single(shown, k => k.activeSelf);
            if (gererLesTouches.indexToucheRandom != last) { changes++; last = gererLesTouches.indexToucheRandom; }
        }
        // At 0.02 s a frame, as the chase tests assume, 400 frames are 8 s. The key changes at
        // most every 2 s, which is 100 frames, so the count is at most the first read plus 4,
        // which is 5. It is at least 2, because at least one change must happen within 8 s.
        Assert.InRange(changes, 2, 400 / 100 + 1);
    }
}
