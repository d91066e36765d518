/*
 * Checks the rules the feature tests depend on, again through the Play helper. These cover which
 * layout a later level gets, how often interstitials come, how vibration is throttled, that a
 * finished round ignores late pieces, and that a failed purchase leaves the ads on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void LevelsAfterTheListedOnesLoopOverTheExtraLevels()
    {
        // Saved level 3 already uses orange Collectable2 pieces. After winning it and waiting 3
        // seconds for the panel buttons, level 4 loads with a blue Piece1.
        using var play = new Play(savedLevel: 3);
        Assert.Contains("Piece1 Collectable2 #E67E22", play.Start);
        Assert.Contains("Hole1 Square Collectable2", play.Start);
        play.Do("click Play", "sink Piece1 1", "sink Piece2 2", "wait 3");
        var screen = play.Do("click Play");
        Assert.Contains("HUD: Level \"4\"", screen);
        Assert.Contains("Piece1 Collectable2 #3D9BE9", screen);
    }

    [Fact]
    public void InterstitialsComeOnTheThirdPlayAndEveryThirdAfter()
    {
        using var play = new Play();
        // Each of four rounds is a Play click followed by a fail, and only the third round shows
        // an interstitial.
        var shown = Enumerable.Range(1, 4).Select(_ => play.Do("click Play") + play.Fail()).Select(s => s.Contains("Ad shown: video"));
        Assert.Equal(new[] { false, false, true, false }, shown);
    }

    [Fact]
    public void VibrationComesAtMostOnceInATenthOfASecond()
    {
        using var play = new Play(savedLevel: 2);
        play.Do("click Play");
        // Two sinks in the same instant vibrate once, and after 0.1 seconds the next sink vibrates
        // again.
        var screen = play.Do("sink Piece2 2", "sink Piece3 2");
        Assert.Single(Regex.Matches(screen, "Vibrate"));
        Assert.Contains("Vibrate", play.Do("wait 0.1", "sink Piece1 1"));
    }

    [Fact]
    public void APieceArrivingAfterTheRoundEndedNeverScores()
    {
        using var play = new Play();
        // The round has already failed on the wrong hole, so the matching second piece adds no
        // score, vibration or completion.
        play.Do("click Play", "sink Piece1 2");
        var screen = play.Do("sink Piece2 2");
        Assert.Contains("Score \"0\"", screen);
        Assert.DoesNotContain("Vibrate", screen);
        Assert.DoesNotContain("Complete", screen);
    }

    [Fact]
    public void TheNoAdsCheckStaysWhileTheStoreAnswersUnpaid()
    {
        using var play = new Play();
        play.Do("click NoAds", "click Close", "click Play");
        var screen = play.Fail() + play.Do("click Play") + play.Fail() + play.Do("click Play") + play.Fail();
        Assert.Contains("Ad shown: video", screen);
        Assert.Contains("Ad shown: rewardedVideo", play.Do("click Skip"));
    }
}
