/*
 * Covers the cape quest in the town and the hideout level that follows. AfterTheChase sets the
 * town as the chase leaves it through a static call on deplacement, then lets a frame run. The
 * hideout tests move ProtagCape by holding keys. They touch walls, doors, vision cones and guards
 * through the host, and check positions, detection objects and the restart that clears the static
 * detected flag. The last test plays on to the bout and back to the menu, to show that a new
 * game's intro begins from its first step.
 */
using UnityEngine;
using Xunit;

public class InfiltrationTests : Game
{
    /// <summary>The town as the chase leaves it: the cape and the guards out.</summary>
    static void AfterTheChase()
    {
        Play("load ScenePrincipale");
        deplacement.cameraActiveUnload3();
        Play("frames 1");
    }

    [Fact]
    public void TheCapeDisguisesThePlayerAndOpensTheHideout()
    {
        AfterTheChase();
        var said = Play("touch Joueur cape");
        Assert.Contains("sound: sonObjets", said);
        Assert.Equal("persoAvecCape", Get<SpriteRenderer>("Joueur").sprite.name);
        Assert.Equal("persoCapeController", Get<Animator>("Joueur").runtimeAnimatorController.name);
        Assert.True(!Active("cape") && !Active("flecheQuete5") && Active("flecheQuete6"));
        Assert.Equal("Vous êtes prêt à infiltrer le repère secret à l'est de la ville.", Shown("queteInfos"));
        // With the cape on, the first guard stands at this local position beside the hideout
        // entrance.
        Assert.Equal(new Vector3(5.943f, -0.517f), Get<deplacement>("Joueur").garde1.transform.localPosition);

        Play("touch Joueur Garde");
        Assert.Equal("Garde_2", deplacement.nomPersonnageSecondaire);
        said = Play("touch Joueur débutQuête6");
        Assert.Contains("scene unloaded: ScenePrincipale", said);
        Assert.Contains("scene loaded: infiltration", said);
        Assert.False(deplacement.personnageImmobile);
    }

    [Fact]
    public void WithoutTheCapeTheHideoutStaysShut()
    {
        AfterTheChase();
        // The trigger is turned on by hand, so that only the missing cape can keep the hideout
        // from loading.
        Get<BoxCollider2D>("débutQuête6").enabled = true;
        Assert.DoesNotContain("infiltration", Play("touch Joueur débutQuête6", "frames 1"));
    }

    [Fact]
    public void TheHideoutIsWalkedWatchedAndCrossedByItsDoors()
    {
        Play("load infiltration", "hold d 50");
        // From the start at x 10090, where later tests see the player held, walking 50 frames
        // gives 3 units, which is 0.06 a frame.
        Assert.Equal(10093, At("ProtagCape").x, 1);
        Play("hold d,left shift 50", "hold w 120", "frames 50");
        // Sprinting 50 more frames adds 6 units, so 0.12 a frame, twice the walking speed. Holding
        // w for 120 frames then gives y 7.2 at 0.06 a frame.
        Assert.Equal(10099, At("ProtagCape").x, 1);
        Assert.Equal(7.2f, At("ProtagCape").y, 3);
        // The camera keeps z at -20 and follows the player's y.
        Assert.Equal(-20, At("cameraMain").z, 2);
        Assert.Equal(7.2f, At("cameraMain").y, 1);
        Assert.True(Active("detection1") && Active("detection8") && !Active("detection3"));

        Play("touch ProtagCape colliderPlante");
        Assert.False(Active("detection1"));

        Assert.Contains("sound: sonPorte", Play("touch ProtagCape porte"));
        // The door moves the player to a fixed point, whatever spot the player touched it from.
        Assert.Equal(new Vector2(10100.5f, -3), (Vector2)At("ProtagCape"));
        Play("touch ProtagCape escalier2e");
        Assert.Equal(new Vector2(10080.5f, -299), (Vector2)At("ProtagCape"));
        // The stairs move the camera to the same point as the player.
        Assert.Equal(new Vector2(10080.5f, -299), (Vector2)At("cameraMain"));
    }

    [Fact]
    public void AGuardTurnsAQuarterAtEachWall()
    {
        Play("load infiltration", "frames 10");
        Assert.True(At("Ennemi1").y < 60);
        // The expected headings after walls 1 to 4 are left, up, right and down.
        var turns = new[] { (-1, 0), (0, 1), (1, 0), (0, -1) };
        for (int i = 0; i < 4; i++)
        {
            var start = At("Ennemi1");
            Play($"touch Ennemi1 mur{i + 1}", "frames 10");
            var moved = At("Ennemi1") - start;
            // Rounding to two decimals before taking the sign keeps tiny drift on the other axis
            // from counting as movement.
            Assert.Equal(turns[i], (System.Math.Sign(System.Math.Round(moved.x, 2)), System.Math.Sign(System.Math.Round(moved.y, 2))));
            // The vision cone turns a further -90 degrees at each wall.
            Assert.Equal(-90 * (i + 1), Obj("vueEnnemi1").transform.rotation.eulerAngles.z);
        }
    }

    [Fact]
    public void ASeenPlayerIsCaughtAndTheLevelRestarts()
    {
        Play("load infiltration");
        var other = At("Ennemi2");
        Play("touch ProtagCape vueEnnemi1", "frames 20");
        Assert.True(Active("boutonRecommencer") && Active("sonDetecter"));
        // The expected 1.26 is 21 frames at 3 × 0.02 = 0.06 a frame: the second guard keeps
        // walking while the first one chases.
        Assert.Equal(21 * 3 * 0.02f, (At("Ennemi2") - other).magnitude, 2);
        Assert.True((bool)Get<Animator>("ProtagCape").values["detect"]);
        var far = (At("ProtagCape") - At("Ennemi1")).magnitude;
        Play("frames 20", "hold d 20");
        Assert.True((At("ProtagCape") - At("Ennemi1")).magnitude < far);
        // Once seen, the player is held at the start x while the guard closes in, so holding d
        // does not move the player.
        Assert.Equal(10090, At("ProtagCape").x);

        Play("touch ProtagCape Ennemi1");
        var caught = At("Ennemi1");
        Play("frames 10");
        // After the catch, the guard stays where it caught the player.
        Assert.Equal(caught, At("Ennemi1"));

        Play("click ProtagCape RecommencerInfiltration");
        Assert.False(ennemi.detected);
        Assert.False(Active("boutonRecommencer"));
        Play("hold d 10");
        // The restart clears the frozen state, and d moves the player again.
        Assert.NotEqual(10090, At("ProtagCape").x);
    }

    [Fact]
    public void RokosLinesLeadToTheBout()
    {
        Play("load infiltration");
        Assert.Contains("barreVisuelle: shown", Play("touch ProtagCape Roko"));
        Play("key e", "frames 30", "hold d 10");
        Assert.Equal("Roko?! Est-ce bien toi?!", Shown("dialogueText"));
        // The player is held in place while Roko's lines play.
        Assert.Equal(10090, At("ProtagCape").x);
        Assert.Contains("scene loaded: BrasDeFer", Play(Times(12, "key e")));
    }

    [Fact]
    public void ANewGameAfterTheBoutStartsAfresh()
    {
        Play("load infiltration", "touch ProtagCape Roko", "key e", "frames 30", Times(12, "key e"));
        Play("click retourAccueil LoadAccueil", "type nomJoueurText Alex", "click infosJoueur NomJoueur",
            "click GestionnaireScene commencerNouvellePartie", "touch deplacement_perso_10 SceneIntro1", "frames 40");
        var said = Play("key e");
        // This matches the first intro step of a fresh game, so nothing left over from the bout
        // skips the intro ahead.
        Assert.Contains("deplacement_perso_10 Intro1Bool: True", said);
        Assert.DoesNotContain("scene loaded", said);
    }
}
