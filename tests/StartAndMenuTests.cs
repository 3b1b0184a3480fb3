/*
 * Checks the opening scenes and the Menu scene: timed fades into the menu, launch tracking, the
 * scrolling background, the back-button exit popup, the menu buttons and the URL fetch, mostly by
 * reading the scene name and the printed log. The URL test runs a one-request local HTTP listener
 * so that both the success and the error log lines can be produced.
 */
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class StartAndMenuTests : GameTest
{
    [Theory]
    [InlineData("Splash", 1.4f, 0.2f)]
    [InlineData("FadeInOut", 3.4f, 0.2f)]
    public void firstSceneFadesThenOpensMenu(string scene, float before, float after)
    {
        start(scene);
        // Invariant formatting keeps a '.' decimal separator in the wait command whatever the
        // machine's culture.
        run(System.FormattableString.Invariant($"wait {before}"));
        Assert.Equal(scene, Engine.sceneName);
        run(System.FormattableString.Invariant($"wait {after}"));
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void firstLaunchIsRegisteredAndLaterLaunchesStarted()
    {
        string first = launchExample("Menu", "wait 0.1");
        // The same call is made twice; the first launch logs "Game registered" only, and the
        // second logs "Game started".
        string second = launchExample("Menu", "wait 0.1");

        Assert.Contains("track \"Game registered\"", first);
        Assert.DoesNotContain("track \"Game started\"", first);
        Assert.Contains("track \"Game started\"", second);
    }

    [Fact]
    public void menuBackgroundScrollsAndWraps()
    {
        start("Menu");
        Transform[] backgrounds = find<ScrollingScript>().bg;
        run("wait 1");
        // After 1 s the first background has moved to x = 2, checked to one decimal.
        Assert.Equal(2f, backgrounds[0].position.x, 1);
        run("wait 2");
        // The background that left the screen on the right comes back just left of the other one.
        Assert.Equal(-5.98f, backgrounds[0].position.x - backgrounds[1].position.x, 2);
    }

    [Fact]
    public void backTogglesTheExitPopupAndItsAnswers()
    {
        start("Menu");
        run("wait 0.1", "back");
        Assert.True(find<BackButton>().canvas.gameObject.activeSelf);
        // A second back press closes the open popup again instead of quitting.
        run("back");
        Assert.False(find<BackButton>().canvas.gameObject.activeSelf);
        run("back", "click ExitNo");
        Assert.False(find<BackButton>().canvas.gameObject.activeSelf);
        Assert.False(Engine.quitRequested);
        run("back", "click ExitYes");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void menuButtonsRateShowPlayGamesAndPlay()
    {
        start("Menu");
        run("wait 0.1");
        // A score and an achievement are reported first so the Leaderboard and Achievements
        // buttons have entries to print; the log is then cleared so only the button output is
        // checked.
        GoogleLeaderboardHelper.Instance.reportScoreToLeaderboard(4242);
        GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_NIRVANA);
        clearPrinted();
        run("click Rate", "click Leaderboard", "click Achievements", "click Scores");
        Assert.Contains("[Audio] play button", printed);
        Assert.Contains("[Application] open https://play.google.com/store/apps/details?id=com.garvalix.nobeef", printed);
        Assert.Contains("YOUR_LEADERBOARD_ID_HIGHSCORE: 4242", printed);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_NIRVANA: 100%", printed);
        Assert.Contains("Got 1 scores", printed);
        run("click Play");
        Assert.Equal("Ingame", Engine.sceneName);
    }

    [Fact]
    public void getUrlLogsTheBodyOrTheError()
    {
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:18765/");
        listener.Start();
        // GetContextAsync serves a single request; the continuation writes the body and closes the
        // response so the game's fetch completes.
        Task answer = listener.GetContextAsync().ContinueWith(request =>
        {
            byte[] body = Encoding.UTF8.GetBytes("hello from the listener");
            request.Result.Response.OutputStream.Write(body);
            request.Result.Response.Close();
        });
        start("Menu");
        run("click GetURL http://127.0.0.1:18765/", "wait 2");
        Assert.Contains("WWW Ok!: hello from the listener", printed);

        // With the listener stopped, the same request fails and an error line is logged instead of
        // a body.
        listener.Stop();
        run("click GetURL http://127.0.0.1:18765/", "wait 2");
        Assert.Contains("WWW Error: ", printed);
    }
}
