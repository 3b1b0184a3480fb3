/*
 * Tests the end of a run, from the white tap that ends it through the game-over scene. Each test
 * starts from empty saved data and a fresh scene, as the GameTest base sets up, and drives frames
 * through the host's commands. It then checks what the program printed: score and analytics
 * reports, which interstitial the ads showed, which achievements were earned, sharing, and push
 * tracking. Saved values are read back through PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfRunTests : GameTest
{
    /// <summary>A run of the given taps that ends on a white tap, with the play-on popup showing.</summary>
    private void playUntilPopup(int taps)
    {
        // For taps = n, rows 1 to n are tapped on black and row n+1 on white, so the run ends with
        // a score of n.
        tapBlackRows(1, taps);
        tapWhiteAndWait(taps + 1);
    }

    [Fact]
    public void endingARunSavesReportsAndOpensGameOverWithAnInterstitialEveryThirdGame()
    {
        GameManager.adCounter = 0;
        // With a stored highscore of 2, a score of 3 beats it, so it is reported and saved.
        PlayerPrefs.SetInt(Constants.KEY_HIGHSCORE, 2);
        start("Ingame");
        playUntilPopup(3);
        Assert.Contains("score 3 reported to YOUR_LEADERBOARD_ID_HIGHSCORE", printed);
        Assert.Contains("[Infinario] update customer {highscore: 3}", printed);
        clearPrinted();
        run("click EndGame");
        Assert.Equal("GameOver", Engine.sceneName);
        Assert.Contains("[AdMob] banner hidden", printed);
        // The expected values start from empty saved data: this one run gives 3 for highscore,
        // last score, total points and grand total, and 1 for white hits and sessions.
        Assert.Equal(new[] { 3, 3, 3, 1, 3, 1 }, new[] { Constants.KEY_HIGHSCORE, Constants.KEY_LAST_GAME_SCORE, Constants.KEY_TOTAL_POINTS,
            Constants.HITS_ON_WHITE_TILE, Constants.GRAND_TOTAL_SCORE, Constants.NUM_OF_SESSIONS_PLAYED }.Select(key => PlayerPrefs.GetInt(key)));

        run("click Again", "wait 0.1");
        playUntilPopup(1);
        run("click EndGame", "click Again", "wait 0.1");
        Assert.DoesNotContain("interstitial shown", printed);
        playUntilPopup(1);
        Assert.Contains("[Infinario] track \"Chartboost interstitial shown\"", printed);
    }

    [Theory]
    [InlineData(false, false, "Chartboost interstitial shown")]
    [InlineData(true, false, "Chartboost interstitial not shown|Admob interstitial shown")]
    [InlineData(true, true, "Chartboost interstitial not shown|Admob interstitial not shown|Any interstitial not shown")]
    public void theMediationFallsBackFromChartboostToAdmob(bool chartboostEmpty, bool admobEmpty, string tracked)
    {
        // The counter starts at 2, so this first run is the third and reaches the interstitial
        // step at the popup.
        GameManager.adCounter = 2;
        ChartboostSDK.Chartboost.noFill = chartboostEmpty;
        GoogleMobileAds.Api.InterstitialAd.noFill = admobEmpty;
        start("Ingame");
        clearPrinted();
        playUntilPopup(1);
        // Keeps only the quoted event name, in order, from each track line about an interstitial;
        // for example [Infinario] track "Admob interstitial shown" becomes Admob interstitial
        // shown.
        string[] events = printed.Split('\n').Where(line => line.Contains("interstitial") && line.StartsWith("[Infinario] track"))
            .Select(line => line.Split('"')[1]).ToArray();
        Assert.Equal(tracked.Split('|'), events);
        if (tracked.Contains("Admob interstitial shown"))
            Assert.True(printed.IndexOf("HandleAdLoaded", printed.IndexOf("HandleAdClosed")) > 0, "a new interstitial loads after the shown one closes");
    }

    [Theory]
    [InlineData(2, false, 28, 0, "")]
    [InlineData(1, false, 28, 0, "WHAT_A_WASTE")]
    [InlineData(300, false, 29, 4700, "DEVOTED_TO_THE_CAUSE NIRVANA STEAK_HATER")]
    [InlineData(400, true, 0, 0, "STEAK_HATER")]
    [InlineData(400, false, 0, 0, "STEAK_HATER ONE_HIT_WONDER")]
    [InlineData(1000, false, 0, 0, "STEAK_HATER ULTIMATE_STEAK_HATER ONE_HIT_WONDER")]
    [InlineData(2000, false, 0, 0, "STEAK_HATER ULTIMATE_STEAK_HATER MAGNUM_OPUS ONE_HIT_WONDER")]
    public void endOfRunAchievementsByTheirThresholds(int taps, bool continued, int sessionsBefore, int grandTotalBefore, string expected)
    {
        PlayerPrefs.SetInt(Constants.NUM_OF_SESSIONS_PLAYED, sessionsBefore);
        PlayerPrefs.SetInt(Constants.GRAND_TOTAL_SCORE, grandTotalBefore);
        PlayerPrefs.SetInt(Constants.KEY_TOTAL_POINTS, 100000);
        start("Ingame");
        if (continued)
        {
            // The popup comes one row early, PlayOn resumes the run, and rows taps and taps+1
            // finish it, so the score still equals taps.
            playUntilPopup(taps - 1);
            run("click PlayOn");
            tapBlack(taps);
            tapWhiteAndWait(taps + 1);
        }
        else
            playUntilPopup(taps);
        clearPrinted();
        run("click EndGame");
        // For a line such as "[Play Games] achievement YOUR_ACHIEVEMENT_ID_NIRVANA", the word at
        // index 3 is the ID, and removing its prefix leaves NIRVANA.
        string reported = string.Join(" ", printed.Split('\n').Where(line => line.StartsWith("[Play Games] achievement "))
            .Select(line => line.Split(' ')[3].Replace("YOUR_ACHIEVEMENT_ID_", "")));
        Assert.Equal(expected, reported);
    }

    [Fact]
    public void gameOverShowsTheSavedRunAndLeadsAgainOrToTheMenu()
    {
        // These three saved values must appear in the GameOver labels, in the same order as the
        // assertion below.
        PlayerPrefs.SetInt(Constants.KEY_LAST_GAME_SCORE, 3);
        PlayerPrefs.SetInt(Constants.KEY_HIGHSCORE, 7);
        PlayerPrefs.SetInt(Constants.KEY_TOTAL_POINTS, 120);
        start("GameOver");
        GameOver gameOver = find<GameOver>();
        Assert.Equal(new[] { "3", "7", "120" }, new[] { gameOver.lbl_lastGamePlayScore.text, gameOver.lbl_highscore.text, gameOver.lbl_totalPoints.text });
        Assert.NotEmpty(gameOver.lbl_punchLines.text);
        Assert.Contains("[AdMob] banner shown", printed);
        Assert.Contains("[Infinario] track \"Score\" {score: 3, highscore: 7}", printed);
        clearPrinted();
        run("click Again");
        Assert.Equal("Ingame", Engine.sceneName);
        Assert.Contains("[AdMob] banner hidden", printed);
        start("GameOver");
        clearPrinted();
        run("click Exit");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Contains("[AdMob] banner hidden", printed);

        // A separate process of the example, started on GameOver, must print the same three values
        // in its show output.
        string restarted = launchExample("GameOver", "wait 0.1", "show");
        Assert.Contains("text LastScore: 3", restarted);
        Assert.Contains("text HighScore: 7", restarted);
        Assert.Contains("text Points: 120", restarted);
    }

    [Fact]
    public void sharingLogsInThenPostsTheScoreAndTwoNetworksEarnTheSocialAchievement()
    {
        PlayerPrefs.SetInt(Constants.KEY_LAST_GAME_SCORE, 7);
        start("GameOver");
        // The first click on a network logs in and then posts. The second click on it posts
        // without logging in again.
        run("click Facebook");
        Assert.Contains("logged in with FACEBOOK", printed);
        Assert.Contains("story on FACEBOOK: I just saved 7 bovinae.", printed);
        // The identify line is built from the current user name and machine name, so the test
        // holds on any machine.
        Assert.Contains($"[Infinario] identify {Environment.UserName}@{Environment.MachineName} {{first_name: {Environment.UserName}, last_name: facebook, email: {Environment.UserName}@{Environment.MachineName}, login_provider: FACEBOOK}}", printed);
        clearPrinted();
        run("click Facebook");
        Assert.DoesNotContain("logged in", printed);
        Assert.Contains("story on FACEBOOK: I just saved 7 bovinae.", printed);
        Assert.DoesNotContain("SOCIAL_ANIMAL", printed);

        // SOCIAL_ANIMAL is expected only once a second network, Twitter, has shared; Facebook
        // twice was not enough.
        run("click Twitter");
        Assert.Contains("story on TWITTER: I just saved 7 bovinae.", printed);
        Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_SOCIAL_ANIMAL", printed);
        clearPrinted();
        run("click GooglePlus");
        Assert.Contains("logged in with GOOGLE", printed);
        Assert.Contains("story on GOOGLE: I just saved 7 bovinae.", printed);
    }

    [Fact]
    public void anOpenedPushNotificationIsTracked()
    {
        start("Menu");
        // The push command stands in for opening the app from a notification.
        run("push Come back and play");
        Assert.Contains("[Infinario] track \"Game launched by clicking on push notification\"", printed);
    }
}
