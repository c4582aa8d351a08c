/*
 * Tests the town scene, starting from the player's spawn x of -138.12 that later checks compare
 * against. It covers walking and running with a following camera, and conversations whose text
 * appears letter by letter and that hold the player in place until dismissed. Other tests check
 * which lines a character uses at each stage of progress, and each door between the exterior and
 * interior cameras and back. The last ones cover the interior camera's y limits, a door with an
 * unrecognised name, the map view and the quest panel. Every test reloads ScenePrincipale and
 * drives it through Play commands, direct Input presses or calls on deplacement.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TownTests : Game
{
    [Fact]
    public void ThePlayerWalksRunsAndTheCameraFollows()
    {
        // Fifty steps of d move 4.5 units right, about 0.09 per step. Fifty steps of up with left
        // shift move 6 units up from -43.91, or 0.12 per step, so shift makes the player run.
        Play("load ScenePrincipale", "hold d 50");
        Assert.Equal(-138.12f + 4.5f, At("Joueur").x, 3);
        // The sixty extra frames let the camera settle onto the player within two decimals.
        Play("hold up,left shift 50", "frames 60");
        Assert.Equal(-43.91f + 6, At("Joueur").y, 3);
        Assert.Equal(At("Joueur").x, At("cameraPrincipale").x, 2);
        Assert.Equal(At("Joueur").y, At("cameraPrincipale").y, 2);

        // Pressing and releasing directly lets the marcheGauche flag be read on the frame after
        // each change.
        Input.Press("a");
        Play("frames 1");
        Assert.True((bool)Get<Animator>("Joueur").values["marcheGauche"]);
        Input.Release("a");
        Play("frames 1");
        Assert.False((bool)Get<Animator>("Joueur").values["marcheGauche"]);
    }

    [Fact]
    public void APersonTalksLineByLineThenLetsThePlayerGo()
    {
        // The name is set before loading so the player's own lines carry it. The first shown frame
        // reads "Bo" and the next adds one letter.
        infosJoueur.nomJoueur = "Alex";
        Assert.Contains("barreVisuelle: shown", Play("load ScenePrincipale", "touch Joueur Jorge"));
        Play("key e");
        Assert.True(Open);
        Assert.Equal("Alex", Shown("nameText"));
        Assert.Equal("Bo", Shown("dialogueText"));
        Play("frames 1");
        Assert.Equal("Bon", Shown("dialogueText"));

        // After four more presses and 100 frames, Jorge's offer is on screen. Holding d leaves x
        // at -138.12 because the open conversation freezes the player.
        Play(Times(4, "key e"), "frames 100");
        Assert.Equal("Jorge", Shown("nameText"));
        Assert.StartsWith("J’aimerais t’offrir", Shown("dialogueText"));
        Play("hold d 10");
        Assert.Equal(-138.12f, At("Joueur").x, 3);

        // One more e closes the conversation, and only then does d move the player.
        Play("key e", "hold d 10");
        Assert.False(Open);
        Assert.NotEqual(-138.12f, At("Joueur").x, 3);
        Assert.Contains("barreVisuelle: hidden", Play("untouch Joueur Jorge", "touch Joueur Karl", "untouch Joueur Karl"));
    }

    /// <summary>
    /// nomPersonnageSecondaire depends on progress. Jorge reads Jorge1 before Kim's nine lines and
    /// Jorge2 after. Gontran reads Gontran2 until the Chalet door is touched, then Gontran1. The
    /// guard gives Garde_1 once cameraActiveUnload3 has run and a frame has passed.
    /// </summary>
    [Fact]
    public void APersonsLinesFollowTheQuest()
    {
        Play("load ScenePrincipale", "touch Joueur Jorge");
        Assert.Equal("Jorge1", deplacement.nomPersonnageSecondaire);
        Play("untouch Joueur Jorge", "touch Joueur Kim", Times(9, "key e"), "untouch Joueur Kim", "touch Joueur Jorge");
        Assert.Equal("Jorge2", deplacement.nomPersonnageSecondaire);

        Play("touch Joueur Gontran");
        Assert.Equal("Gontran2", deplacement.nomPersonnageSecondaire);
        Play("untouch Joueur Gontran", "touch Joueur Chalet", "touch Joueur Gontran");
        Assert.Equal("Gontran1", deplacement.nomPersonnageSecondaire);

        deplacement.cameraActiveUnload3();
        Play("frames 1", "touch Joueur Garde");
        Assert.Equal("Garde_1", deplacement.nomPersonnageSecondaire);
    }

    [Fact]
    public void EachDoorLeadsInsideAndItsExitBackOut()
    {
        // Each door maps to the interior spawn point and the y range the interior camera must fall
        // within.
        var rooms = new Dictionary<string, (float x, float y, float min, float max)>
        {
            ["Animalerie"] = (68.47f, -130.88f, -126, -122), ["Chalet"] = (83.18f, -82.13f, -81.04f, -75),
            ["MaisonPrincipale"] = (143.3f, -90.2f, -85, -79), ["Cafe"] = (37.44f, -89.15f, -84, -80),
            ["Refuge"] = (201.87f, -105.01f, -100, -95), ["Epicerie"] = (143.04f, -130.13f, -125, -117.5f),
        };
        Play("load ScenePrincipale");
        foreach (var (door, room) in rooms)
        {
            // The exterior position is kept so the exit can be checked to place the player one
            // unit below it.
            var outside = At("Joueur");
            Assert.Contains("sound: sonPorte", Play($"touch Joueur {door}", $"untouch Joueur {door}"));
            Assert.Equal(new Vector2(room.x, room.y), (Vector2)At("Joueur"));
            Assert.True(Active("cameraInterieur") && !Active("cameraPrincipale") && !Active("mapIcone"));
            Assert.InRange(At("cameraInterieur").y, room.min, room.max);

            Assert.Contains("sound: sonPorte", Play($"touch Joueur Sortie{door}", $"untouch Joueur Sortie{door}"));
            Assert.Equal(outside.y - 1, At("Joueur").y, 3);
            Assert.True(!Active("cameraInterieur") && Active("cameraPrincipale") && Active("mapIcone"));
        }
    }

    [Fact]
    public void TheInteriorCameraKeepsToTheBuildingsRange()
    {
        // The camera starts at -85, the bottom of MaisonPrincipale's range. Two hundred running
        // steps up stop it at -79, the top.
        Play("load ScenePrincipale", "touch Joueur MaisonPrincipale", "frames 1");
        Assert.Equal(-85, At("cameraInterieur").y, 3);
        Play("hold w,left shift 200");
        Assert.Equal(-79, At("cameraInterieur").y, 3);
    }

    [Fact]
    public void ADoorWithNoKnownNameLeavesThePlayerButSwitchesTheCamera()
    {
        // Grange has the building tag but none of the known door names. Touching it prints
        // AucunRetour and leaves the player at -138.12, yet still switches to the interior camera.
        Play("load ScenePrincipale");
        var grange = new GameObject("Grange") { tag = "groupeExterieurBatiments" };
        grange.AddComponent<BoxCollider2D>().isTrigger = true;
        var said = Play("touch Joueur Grange");
        Assert.Contains("print: AucunRetour", said);
        Assert.Equal(-138.12f, At("Joueur").x, 3);
        Assert.True(Active("cameraInterieur"));
    }

    [Fact]
    public void TheMapFreezesThePlayerUntilClosed()
    {
        // With the map open, holding d does not move the player. A second click closes it and
        // brings back the main camera and map icon.
        Play("load ScenePrincipale", "click Joueur activationCameraMap", "hold d 10");
        Assert.True(Active("cameraMap") && Active("etoileMap") && !Active("cameraPrincipale"));
        Assert.Equal(-138.12f, At("Joueur").x, 3);
        Play("click Joueur activationCameraMap", "hold d 10");
        Assert.True(!Active("cameraMap") && !Active("etoileMap") && Active("cameraPrincipale") && Active("mapIcone"));
        Assert.NotEqual(-138.12f, At("Joueur").x, 3);
    }

    [Fact]
    public void TheQuestPanelClosesAndTheNextQuestReopensIt()
    {
        // Closing the panel hides it, and Kim's eighth line reopens it with the next quest's text.
        Play("load ScenePrincipale");
        Assert.StartsWith("Commencer votre investigation", Shown("queteInfos"));
        Assert.Contains("conteneurQuete: hidden", Play("click fermerQuete FermerQuete"));
        Assert.Contains("conteneurQuete: shown", Play("touch Joueur Kim", Times(8, "key e")));
        Assert.StartsWith("Vous devez rentrer à la maison", Shown("queteInfos"));
    }
}
