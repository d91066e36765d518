/*
 * Drives the game host through typed commands using the Play helper, then checks the text it
 * prints after each step. There is one test per feature: the start screen, menus, dragging,
 * scoring, completing and failing a level, bombs, ads, the store, the debug menu, saved progress,
 * the level editor and the small on-screen extras. Each test builds its own Play, which points the
 * host at a fresh temporary prefs file and restores the console when disposed, so saved levels and
 * purchase acceptance do not carry over into the next test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test for each job of the design, played through the host.</summary>
public class JobTests
{
    [Fact]
    public void StartBuildsTheSavedLevelBehindTheMenu()
    {
        // Play's constructor already runs the start, so Start holds everything printed before any
        // command: analytics setup, the banner, the main menu, the HUD for level 1 and where the
        // pieces, holes, bomb and pusher sit.
        using var play = new Play();
        Assert.Contains("Analytics: initialized", play.Start);
        Assert.Contains("Banner shown: banner", play.Start);
        Assert.Contains("Menu: [Play], [NoAds]", play.Start);
        Assert.Contains("HUD: Level \"1\", Score \"0\", Fill 0.00, CurrentLevel \"1\", NextLevel \"2\"", play.Start);
        Assert.Contains("Piece1 Collectable1 #FF5A5F", play.Start);
        Assert.Contains("Hole2 Circle Collectable2 #2F78B5 at (2.00, 4.00)", play.Start);
        Assert.Contains("Bomb1 #333333 at (0.00, 2.60, 2.00)", play.Start);
        Assert.Contains("Pusher at (0.00, -4.00)", play.Start);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void PlayShowsTheHudAndHidesTheMiniMenu()
    {
        using var play = new Play();
        // Opening the gear first shows that pressing Play also collapses the mini menu to its gear
        // alone; the newline in the assertion rules out any further buttons.
        play.Do("click Gear");
        var screen = play.Do("click Play");
        Assert.Contains("Analytics: Start 1.0 00001", screen);
        Assert.Contains("HUD: Level \"1\", Score \"0\", Fill 0.00", screen);
        Assert.Contains("MiniMenu: [Gear]\n", screen);
        Assert.DoesNotContain("Menu: [Play]", screen);
    }

    [Fact]
    public void DragMovesThePusherOnlyWhilePlaying()
    {
        using var play = new Play();
        // Before Play is clicked, a 100 by 0 drag leaves the pusher at x 0. Once playing, the same
        // drag moves it to x 1.50, and waiting afterwards keeps it there.
        Assert.Contains("Pusher at (0.00, -4.00)", play.Do("drag 100 0"));
        play.Do("click Play");
        Assert.Contains("Pusher at (1.50, -4.00)", play.Do("drag 100 0"));
        Assert.Contains("Pusher at (1.50, -4.00)", play.Do("wait 1"));
    }

    [Fact]
    public void SinkingAMatchingPieceScores()
    {
        using var play = new Play();
        play.Do("click Play");
        // The first argument names the object and the second the hole. Piece1 matches hole 1, so
        // it vibrates, disappears, raises the score to 1 and shows a splash in a darker shade of
        // its colour.
        var screen = play.Do("sink Piece1 1");
        Assert.Contains("Vibrate 20 ms", screen);
        Assert.DoesNotContain("Piece1 Collectable1", screen);
        Assert.Contains("Score \"1\"", screen);
        Assert.Contains("Point \"+1\" at (440.00", screen);
        Assert.Contains("Effect Splash #CC484C", screen);
        // With one of the two pieces sunk, the fill bar is expected at 0.50 only after 0.3
        // seconds.
        Assert.Contains("Fill 0.50", play.Do("wait 0.3"));
    }

    [Fact]
    public void TheLastPieceCompletesTheLevel()
    {
        using var play = new Play();
        play.Do("click Play", "sink Piece1 1");
        // Sinking the last piece completes level 1 and saves level 2 at once, before any panel
        // shows.
        var screen = play.Do("sink Piece2 2");
        Assert.Contains("Analytics: Complete 1.0 00001 score 2", screen);
        Assert.Contains("Effect Confetti", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        // The complete panel title appears between 1.4 and 1.5 seconds after the last piece. Its
        // buttons appear only 1.2 seconds later, when the HUD is gone.
        Assert.DoesNotContain("LevelComplete:", play.Do("wait 1.4"));
        Assert.Contains("LevelComplete: Level \"Level 1\", Complete \"COMPLETE!\"\n", play.Do("wait 0.1"));
        screen = play.Do("wait 1.2");
        Assert.Contains("LevelComplete: Level \"Level 1\", Complete \"COMPLETE!\", [Play], [NoAds]", screen);
        Assert.DoesNotContain("HUD:", screen);
        screen = play.Do("click Play");
        // Play from the complete panel loads the saved level 2 with its own pieces.
        Assert.Contains("HUD: Level \"2\"", screen);
        Assert.Contains("Piece3 Collectable2 #8E44AD", screen);
    }

    [Fact]
    public void AWrongColourFailsAndPlayReplaysTheLevel()
    {
        using var play = new Play();
        play.Do("click Play");
        // Piece1 dropped into hole 2 is a wrong match, so the level fails and the pieces are
        // recoloured to dark shades, with Piece1 scaled to 1.2.
        var screen = play.Do("sink Piece1 2");
        Assert.Contains("Analytics: Fail 1.0 00001 score 0", screen);
        Assert.Contains("Piece1 Collectable1 #1A1A1A", screen);
        Assert.Contains("Piece2 Collectable2 #999999", screen);
        Assert.Equal(1.2f, Play.Find("Piece1").transform.localScale.x, 3);
        // The failed panel is expected between 1.9 and 2.0 seconds. Play then restarts the same
        // level, with Piece1 back at its starting colour and position.
        Assert.DoesNotContain("LevelFailed:", play.Do("wait 1.9"));
        Assert.Contains("LevelFailed: [Play], [NoAds], [Skip]", play.Do("wait 0.1"));
        screen = play.Do("click Play");
        Assert.Contains("Analytics: Start 1.0 00001", screen);
        Assert.Contains("Piece1 Collectable1 #FF5A5F at (-1.00, 0.50, 0.00)", screen);
    }

    [Fact]
    public void ABombInAHoleFailsTheLevel()
    {
        using var play = new Play();
        play.Do("click Play");
        // The bomb vanishes in a splatter. Half a second later the camera is off its rest position
        // at (0, 20, 0) and Piece1 has been thrown above y 5. By 2 seconds the failed panel is up
        // and the camera is back at rest.
        var screen = play.Do("sink Bomb1 1");
        Assert.DoesNotContain("Bomb1 #", screen);
        Assert.Contains("Effect BombSplatter", screen);
        play.Do("wait 0.5");
        Assert.NotEqual(new Vector3(0, 20, 0), Camera.main.transform.position);
        Assert.True(Play.Find("Piece1").transform.position.y > 5);
        screen = play.Do("wait 1.5");
        Assert.Contains("LevelFailed: [Play]", screen);
        Assert.Contains("Camera at (0.00, 20.00, 0.00)", screen);
    }

    [Fact]
    public void APieceOffTheBoardFailsTheLevel()
    {
        using var play = new Play();
        play.Do("click Play");
        // Fail drops Piece1 off the board and waits 2 seconds, long enough for the failed panel to
        // appear.
        var screen = play.Fail();
        Assert.Contains("Analytics: Fail 1.0 00001", screen);
        Assert.Contains("Piece1 Collectable1 #1A1A1A", screen);
        Assert.Contains("LevelFailed: [Play]", screen);
    }

    [Fact]
    public void SkipWatchesAnAdAndStartsTheNextLevel()
    {
        using var play = new Play();
        play.Do("click Play");
        play.Fail();
        // After a rewarded video watched to the end, Skip starts level 2 and saves it, so a skip
        // counts as progress.
        var screen = play.Do("click Skip");
        Assert.Contains("Ad shown: rewardedVideo, watched to the end", screen);
        Assert.Contains("Analytics: Start 1.0 00002", screen);
        Assert.Contains("HUD: Level \"2\"", screen);
        Assert.DoesNotContain("LevelFailed:", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void TheStoreRefusesUnpaidAndABoughtRemovalHidesTheAds()
    {
        using var play = new Play();
        // Without accepted purchases, both buying and restoring report failure.
        Assert.Contains("Message: Text \"Purchase failed\"", play.Do("click NoAds"));
        Assert.Contains("Message: Text \"No purchases to restore\"", play.Do("click Close", "click Gear", "click Restore"));
        play.Do("click Close");

        // Restart builds a new host on the same prefs file after acceptance is switched on;
        // Dispose switches it back off.
        UnityPurchasing.AcceptPurchasesInTest(true);
        play.Restart();
        Assert.Contains("Message: Text \"Ads removed\"", play.Do("click NoAds"));
        var screen = play.Do("click Close");
        Assert.Contains("Banner hidden", screen);
        Assert.Contains("Menu: [Play]\n", screen);
        Assert.Contains("MiniMenu: [Gear], [Restore]\n", play.Do("click Gear"));
        Assert.Contains("Message: Text \"Ads removed\"", play.Do("click Restore"));
        play.Do("click Close", "click Play");
        play.Fail();
        // Three fails in a row come with three Play clicks, which would bring an interstitial, and
        // Skip would bring a rewarded video. With ads removed neither appears, and Skip still
        // reaches level 2.
        screen = play.Do("click Play") + play.Fail() + play.Do("click Play") + play.Fail() + play.Do("click Skip");
        Assert.DoesNotContain("Ad shown", screen);
        Assert.Contains("HUD: Level \"2\"", screen);
    }

    [Fact]
    public void TheGearTogglesTheMiniMenu()
    {
        using var play = new Play();
        // Each Gear click flips the mini menu between its full set of buttons and the gear alone.
        Assert.Contains("MiniMenu: [Gear], [Restore], [NoAds]", play.Do("click Gear"));
        Assert.Contains("MiniMenu: [Gear]\n", play.Do("click Gear"));
    }

    [Fact]
    public void TheDebugMenuPausesAndResetsToALevel()
    {
        using var play = new Play();
        play.Do("click Play");
        // While the debug menu is open, a drag leaves the pusher where it is; Hide gives control
        // back.
        Assert.Contains("DebugMenu: Slider 1, [Hide], [ResetToLevel]", play.Do("click Debug"));
        Assert.Contains("Pusher at (0.00, -4.00)", play.Do("drag 100 0"));
        Assert.Contains("Pusher at (1.50, -4.00)", play.Do("click Hide", "drag 100 0"));
        // The slider value shows as typed, 3.6, and ResetToLevel then opens the main menu on level
        // 4.
        Assert.Contains("Level \"3.6\"", play.Do("click Debug", "slide 3.6"));
        var screen = play.Do("click ResetToLevel");
        Assert.Contains("Menu: [Play]", screen);
        Assert.Contains("HUD: Level \"4\"", screen);
    }

    [Fact]
    public void ResetsAndRestartsKeepOrWipeTheProgress()
    {
        // A savedLevel of 2 writes "level=2" into the prefs file before the host starts.
        using var play = new Play(savedLevel: 2);
        // Reload and Restart both keep saved level 2, while ResetAll drops back to level 1 and
        // saves that.
        Assert.Contains("HUD: Level \"2\"", play.Do("click Reload"));
        play.Restart();
        Assert.Contains("HUD: Level \"2\"", play.Start);
        Assert.Contains("HUD: Level \"1\"", play.Do("click ResetAll"));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void TheLevelEditorSavesTheHolesOnTheBoard()
    {
        using var play = new Play();
        var screen = play.Do("editor");
        // The editor command saves the current board as the Level1 asset, recording each hole's
        // shape, colour, position and scale.
        Assert.Contains("Saved asset: Level1", screen);
        Assert.Contains("Hole data: Square Collectable1 at (-2.00, 0.00, 4.00) scale (1.00, 1.00, 1.00)", screen);
        Assert.Contains("Hole data: Circle Collectable2 at (2.00, 0.00, 4.00)", screen);
    }

    [Fact]
    public void FpsLabelDeathZoneAndAssetStoreButton()
    {
        using var play = new Play();
        // Twenty samples taken 0.1 seconds apart cover two seconds, long enough for the death zone
        // label to show both its red and its green colour. The label is read as the text after
        // "Death zone ".
        var colours = Enumerable.Range(0, 20).Select(_ => play.Do("wait 0.1").Split("Death zone ")[1].Trim()).ToList();
        Assert.Contains("#FF3B30", colours);
        Assert.Contains("#62A159", colours);
        var screen = play.Do("click AssetStore");
        // The FPS label matches the frame rate target of 60 set at start, and the AssetStore
        // button opens the store's address.
        Assert.Contains("FPS: 60 fps", screen);
        Assert.Contains("Open URL: https://assetstore.unity.com", screen);
    }
}
