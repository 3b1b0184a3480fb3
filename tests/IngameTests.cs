/*
 * Plays the Ingame scene through scripted waits, taps and button clicks, and checks the board,
 * score, speed, continue prices, achievements and scene changes by reading the game and UI state
 * and the printed log. Each test may preset PlayerPrefs before start("Ingame"), because the
 * asserted values are built from those stored points, highscores and counters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IngameTests : GameTest
{
    /// <summary>
    /// Looked up anew on every use, so it always reads the UIControllerScript of the scene started
    /// last.
    /// </summary>
    private UIControllerScript ui => find<UIControllerScript>();

    [Fact]
    public void runStartsWithAGridTheArrowABlinkingTextAndTheBanner()
    {
        start("Ingame");
        run("wait 0.1");
        TileScript[] tiles = Engine.findAll<TileScript>().ToArray();
        // 28 tiles form 7 rows of 4, and each row holds exactly one black tile.
        Assert.Equal(28, tiles.Length);
        Assert.All(tiles.GroupBy(t => t.rowNumber), row => Assert.Equal(4, row.Count()));
        Assert.All(tiles.GroupBy(t => t.rowNumber), row => Assert.Single(row, t => t.tag == Constants.TAG_TILE_BLACK));
        Transform arrow = Engine.sceneObjects().First(go => go.name == "Arrow").transform;
        Assert.Equal(tile(1, Constants.TAG_TILE_BLACK).transform.position.x, arrow.position.x, 3);
        Assert.Equal(tile(1, Constants.TAG_TILE_BLACK).transform.position.y, arrow.position.y, 3);
        // The start text blinks, so its enabled flag must differ half a second later.
        bool shown = ui.text_startText.enabled;
        run("wait 0.5");
        Assert.NotEqual(shown, ui.text_startText.enabled);
        Assert.Contains("[AdMob] banner shown", printed);
        Assert.Contains("track \"Game started.\"", printed);
    }

    [Fact]
    public void onlyTheNextRowsBlackTileScores()
    {
        start("Ingame");
        run("wait 0.1");
        // A white tap before any black tap starts nothing: after 1.5 s the timer is still stopped
        // and no game-over popup has opened.
        tap(tile(1, Constants.TAG_TILE_WHITE));
        run("wait 1.5");
        Assert.False(game.isGameTimerRunning);
        Assert.False(ui.gameOver_canvas.gameObject.activeSelf);

        int points = game.saved_totalPoints;
        clearPrinted();
        tapBlack(1);
        Assert.Equal("1", ui.text_hudScore.text);
        Assert.Equal("gray", tile(1, Constants.TAG_TILE_BLACK).GetComponent<SpriteRenderer>().color.ToString());
        Assert.Contains("[Audio] play tile", printed);
        Assert.Equal(points + 1, game.saved_totalPoints);
        // Once play starts the arrow is moved below y = -10, so no transform named Arrow is left
        // above that line.
        Assert.DoesNotContain(Engine.findAll<Transform>(), t => t.gameObject.name == "Arrow" && t.position.y > -10);

        // Row 2 is skipped, so neither row 3's black nor its white tap counts; the count stays 1
        // and the timer keeps running.
        tapBlack(3);
        tap(tile(3, Constants.TAG_TILE_WHITE));
        Assert.Equal(1, game.count_tappedTile);
        Assert.True(game.isGameTimerRunning);
    }

    [Fact]
    public void speedRisesEveryTwentyTapsThenEveryFiveUpToEleven()
    {
        // 10000 saved points ensure the later continue, priced at 240, can be paid.
        PlayerPrefs.SetInt(Constants.KEY_TOTAL_POINTS, 10000);
        start("Ingame");
        // Speed starts at 6 and the 20th tap raises it to 7; by tap 120 the five-tap steps have
        // reached 11 and stopped there.
        tapBlackRows(1, 19);
        Assert.Equal(6, game.scrollingSpeed);
        tapBlack(20);
        Assert.Equal(7, game.scrollingSpeed);
        tapBlackRows(21, 120);
        Assert.Equal(11, game.scrollingSpeed);

        tapWhiteAndWait(121);
        // At score 120 the continue costs 240, twice the score.
        Assert.Equal("240", ui.gameOver_scoreRequiredToContinue.text);
        run("click PlayOn");
        // A continue resets speed to 6, and only the fifth black tap after it (row 125) raises it
        // to 7.
        Assert.Equal(6, game.scrollingSpeed);
        tapBlackRows(121, 124);
        Assert.Equal(6, game.scrollingSpeed);
        tapBlack(125);
        Assert.Equal(7, game.scrollingSpeed);
    }

    [Fact]
    public void aWhiteTapBlinksRedThenThePlayOnPopupShowsTheScores()
    {
        PlayerPrefs.SetInt(Constants.KEY_HIGHSCORE, 40);
        PlayerPrefs.SetInt(Constants.KEY_TOTAL_POINTS, 70);
        start("Ingame");
        tapBlackRows(1, 3);
        TileScript white = tile(4, Constants.TAG_TILE_WHITE);
        tap(white);
        Assert.False(game.isGameTimerRunning);
        run("wait 0.1");
        // A wrongly tapped white tile shows red and the popup waits; after a further 1.2 s the
        // tile is white again and the popup is open.
        Assert.Equal("red", white.GetComponent<SpriteRenderer>().color.ToString());
        Assert.False(ui.gameOver_canvas.gameObject.activeSelf);
        run("wait 1.2");
        Assert.Equal("white", white.GetComponent<SpriteRenderer>().color.ToString());
        Assert.True(ui.gameOver_canvas.gameObject.activeSelf);
        Assert.Equal("3", ui.gameOver_textScore.text);
        Assert.Equal("40", ui.gameOver_textHiScore.text);
        // 70 saved points plus the 3 scored this run give 73.
        Assert.Equal("73", ui.gameOver_totalSavedPoints.text);
        // The asserted prices are 200 at scores 3 and 5 but 240 at score 120.
        Assert.Equal("200", ui.gameOver_scoreRequiredToContinue.text);
    }

    [Theory]
    [InlineData(48, "")]
    [InlineData(49, "TOO_OBVIOUS")]
    [InlineData(99, "TOO_OBVIOUS SNAFU")]
    public void whiteHitAchievementsAtFiftyAndAHundred(int hitsBefore, string expected)
    {
        // The one white tap in each case takes the stored count from 48 to 49 (nothing reported),
        // from 49 to 50 (TOO_OBVIOUS) or from 99 to 100, where both keys appear in the log.
        PlayerPrefs.SetInt(Constants.HITS_ON_WHITE_TILE, hitsBefore);
        start("Ingame");
        tapBlack(1);
        tapWhiteAndWait(2);
        string reported = string.Join(" ", new[] { "TOO_OBVIOUS", "SNAFU" }.Where(key => printed.Contains("achievement YOUR_ACHIEVEMENT_ID_" + key)));
        Assert.Equal(expected, reported);
    }

    [Fact]
    public void aMissedBlackTileRewindsUntilItIsFullyOnScreen()
    {
        start("Ingame");
        tapBlack(1);
        TileScript missed = tile(2, Constants.TAG_TILE_BLACK);
        run("wait 2");
        // The bottom edge is the centre minus half the world-space height, and after the rewind it
        // must sit between -5 and -4.9.
        float bottom = missed.transform.position.y - missed.transform.lossyScale.y / 2;
        Assert.InRange(bottom, -5f, -4.9f);
        Assert.Equal("red", missed.GetComponent<SpriteRenderer>().color.ToString());
        run("wait 1.2");
        Assert.True(ui.gameOver_canvas.gameObject.activeSelf);
    }

    [Fact]
    public void continuesCostDoubleThenFourThenEightTimesTheScoreThenTheRunEnds()
    {
        PlayerPrefs.SetInt(Constants.KEY_TOTAL_POINTS, 1500);
        start("Ingame");
        tapBlackRows(1, 5);
        tapWhiteAndWait(6);
        Assert.Equal("200", ui.gameOver_scoreRequiredToContinue.text);
        run("click PlayOn");
        // 1500 + 5 scored = 1505, minus 200 for the first continue = 1305.
        Assert.Equal(1305, game.saved_totalPoints);
        Assert.False(ui.gameOver_canvas.gameObject.activeSelf);
        // After a continue a white tap does not end the run or start the timer; play resumes at
        // the black tile of the row that was missed.
        tap(tile(6, Constants.TAG_TILE_WHITE));
        Assert.False(game.isGameTimerRunning);
        tapBlack(6);
        Assert.True(game.isGameTimerRunning);
        Assert.Equal(6, game.count_tappedTile);

        tapWhiteAndWait(7);
        Assert.Equal("400", ui.gameOver_scoreRequiredToContinue.text);
        run("click PlayOn");
        tapBlack(7);
        tapWhiteAndWait(8);
        Assert.Equal("800", ui.gameOver_scoreRequiredToContinue.text);
        run("click PlayOn");
        // 1305 + 1 - 400 = 906, then 906 + 1 - 800 = 107.
        Assert.Equal(107, game.saved_totalPoints);
        tapBlack(8);
        tapWhiteAndWait(9);
        // A fourth wrong tap goes straight to the GameOver scene, with no continue offered.
        Assert.Equal("GameOver", Engine.sceneName);
    }

    [Fact]
    public void withTooFewPointsPlayOnOffersAVideoThatGivesFiveHundred()
    {
        // The seen-video counter is preset to 9; the HELPING_THE_DEV_I achievement is checked
        // after the next finished video.
        PlayerPrefs.SetInt("saved_videoAdSeenCount", 9);
        start("Ingame");
        tapBlack(1);
        tapWhiteAndWait(2);
        // With 1 point the 200-point continue cannot be paid, so the video popup opens over a
        // disabled game-over canvas and nothing is spent.
        run("click PlayOn");
        Assert.Equal(1, game.saved_totalPoints);
        Assert.True(ui.videoPopup_canvas.gameObject.activeSelf);
        Assert.False(ui.gameOver_canvas.enabled);
        run("click VideoNo");
        Assert.False(ui.videoPopup_canvas.gameObject.activeSelf);
        Assert.True(ui.gameOver_canvas.enabled);

        UnityEngine.Advertisements.Advertisement.viewerResult = UnityEngine.Advertisements.ShowResult.Skipped;
        run("click PlayOn", "click VideoYes");
        // A skipped video adds no points; only a finished one adds 500, giving 501.
        Assert.Equal(1, game.saved_totalPoints);
        UnityEngine.Advertisements.Advertisement.viewerResult = UnityEngine.Advertisements.ShowResult.Finished;
        run("click PlayOn", "click VideoYes");
        Assert.Contains("[Unity Ads] show video", printed);
        Assert.Equal("501", ui.gameOver_totalSavedPoints.text);
        Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_HELPING_THE_DEV_I", printed);
        run("click PlayOn");
        // 501 - 200 = 301 once the continue is affordable.
        Assert.Equal(301, game.saved_totalPoints);
    }

    [Fact]
    public void skipRacesPastTheRowsSlowsStopsAndPlayGoesOn()
    {
        start("Ingame");
        run("wait 0.1", "click Skip 30");
        // Each frame overwrites the entry for the current count, so every entry holds the last
        // speed seen at that count.
        var speedAtCount = new System.Collections.Generic.Dictionary<int, float>();
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.frame();
            speedAtCount[game.count_tappedTile] = game.scrollingSpeed;
        }
        // Skipping to 30 races at speed 40 around row 20, has slowed to 8 by row 29, and then
        // stops with the timer off until the next real black tap.
        Assert.Equal(40, speedAtCount[20]);
        Assert.Equal(8, speedAtCount[29]);
        Assert.Equal(30, game.count_tappedTile);
        Assert.False(game.isGameTimerRunning);

        tapBlack(31);
        Assert.Equal(31, game.count_tappedTile);
        Assert.True(game.isGameTimerRunning);

        run("click Skip 45", "wait 5");
        Assert.Equal(45, game.count_tappedTile);
        tapBlack(46);
        Assert.Equal(46, game.count_tappedTile);
    }

    [Fact]
    public void aRowThatLeavesTheScreenComesBackOnTopWithTheNextNumber()
    {
        start("Ingame");
        tapBlackRows(1, 2);
        TileScript first = tile(1, Constants.TAG_TILE_BLACK);
        float top = tile(7, Constants.TAG_TILE_BLACK).transform.position.y;
        tapBlack(3);
        run("wait 1.5");
        Assert.Equal(8, first.rowNumber);
        Assert.False(first.isTapped);
        Assert.Equal("black", first.GetComponent<SpriteRenderer>().color.ToString());
        // Row 1 is recycled as row 8: untapped, black again and placed 2.5 units above row 7's
        // black tile, checked to one decimal against the y that row 7 had earlier.
        Assert.Equal(tile(7, Constants.TAG_TILE_BLACK).transform.position.y - top + 2.5f, first.transform.position.y - top, 1);
    }

    [Fact]
    public void inTheEditorTheMouseTapsAsATouchDoes()
    {
        // With this flag set, the test checks that the same tapBlack helper still scores a tile.
        Application.isEditor = true;
        start("Ingame");
        tapBlack(1);
        Assert.Equal(1, game.count_tappedTile);
    }
}
