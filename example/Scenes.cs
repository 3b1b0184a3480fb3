/*
 * Builds the game's scenes in code and registers a builder for each scene name with Engine. Each
 * builder first calls services, which empties the shared buttons table and adds the service
 * helpers and the main camera. The builder then creates its own objects, sets the fields that
 * connect them, and adds its named button actions. Program's click command looks these actions up
 * by name. The small helpers each create one new GameObject, named after their argument or after
 * the component type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as Unity would load them from the scene files, and keeps the
/// scene's buttons by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps a button name to its action, which takes the optional text typed after the name in
    /// click. services clears the table, so it only ever holds the scene built last.
    /// </summary>
    public static readonly Dictionary<string, Action<string>> buttons = new Dictionary<string, Action<string>>();

    public static void register()
    {
        Engine.register("Splash", splash);
        Engine.register("FadeInOut", fadeInOut);
        Engine.register("Menu", menu);
        Engine.register("Ingame", ingame);
        Engine.register("GameOver", gameOver);
    }

    private static void splash()
    {
        services();
        add<Splash>().overlay = overlay();
    }

    private static void fadeInOut()
    {
        services();
        add<FadeInOut>().guiObject = overlay();
    }

    private static void menu()
    {
        services();
        // The two backgrounds share one 6-unit-wide sprite. One is placed at x 0 and the other at
        // x -6, so they sit edge to edge with no gap.
        var background = new Sprite { name = "background", size = new Vector2(6, 10) };
        var scrolling = add<ScrollingScript>();
        scrolling.speed = 2;
        scrolling.bg = new[] { sprite("Background 1", background, new Vector3(0, 0, 0)).transform, sprite("Background 2", background, new Vector3(-6, 0, 0)).transform };
        exitPopup();
        RateUs rateUs = add<RateUs>();
        GetURL getURL = add<GetURL>();

        // Each lambda captures a component of this scene, so a click acts on the objects built
        // here.
        buttons["Play"] = arg => SceneLoader.LoadScene_Ingame();
        buttons["Leaderboard"] = arg => GoogleLeaderboardHelper.Instance.showLeaderboard();
        buttons["Achievements"] = arg => GoogleLeaderboardHelper.Instance.showAchievements();
        buttons["Scores"] = arg => GoogleLeaderboardHelper.Instance.getScoresFromLeaderboard();
        buttons["Rate"] = arg => rateUs.rateUs();
        // The click argument becomes the request argument: "click GetURL a" passes "a", and a
        // click without an argument passes null.
        buttons["GetURL"] = arg => getURL.sendRequest(arg);
    }

    private static void ingame()
    {
        services();
        // GameManager and UIControllerScript sit on the same object, named "GameManager".
        var manager = new GameObject("GameManager");
        GameManager gameManager = manager.AddComponent<GameManager>();
        UIControllerScript ui = manager.AddComponent<UIControllerScript>();

        GameObject tile = sprite("Tile", new Sprite { name = "tile" }, new Vector3(0, 0, 0));
        // The collider keeps its default 1 by 1 size, which is the area a tap must fall in for
        // Physics2D.Raycast to hit this tile.
        tile.AddComponent<BoxCollider2D>();
        TileScript tileScript = tile.AddComponent<TileScript>();
        tileScript.colorBlack = Color.black;
        tileScript.colorWhite = Color.white;
        // The Image child has no sprite, so its bounds are zero. It is parented under the tile
        // before makePrefab is called on the tile.
        tileScript.imageTransform = sprite("Image", null, new Vector3(0, 0, 0)).transform;
        tileScript.imageTransform.parent = tile.transform;
        Engine.makePrefab(tile);
        GameObject arrow = sprite("Arrow", new Sprite { name = "arrow" }, new Vector3(0, 0, 0));
        Engine.makePrefab(arrow);
        gameManager.prefabTile = tile.transform;
        gameManager.prefabArrow = arrow.transform;
        gameManager.spriteVeg = new Sprite { name = "veg" };
        // The veg side gets one sprite and the non-veg side gets an array of two.
        gameManager.spriteNonVeg = new[] { new Sprite { name = "beef" }, new Sprite { name = "steak" } };

        Canvas hud = canvas("HUD");
        ui.text_hudScore = text("Score", hud, "0");
        ui.text_startText = text("StartText", hud, "Tap the black tile to start");
        // The popup's texts are created under the canvas first. The canvas object is deactivated
        // only afterwards, so the ui fields already point to the texts while they stay hidden.
        ui.gameOver_canvas = canvas("PlayOnPopup");
        ui.gameOver_textScore = text("PlayOnScore", ui.gameOver_canvas);
        ui.gameOver_textHiScore = text("PlayOnHighScore", ui.gameOver_canvas);
        ui.gameOver_totalSavedPoints = text("PlayOnPoints", ui.gameOver_canvas);
        ui.gameOver_scoreRequiredToContinue = text("PlayOnCost", ui.gameOver_canvas);
        ui.gameOver_canvas.gameObject.SetActive(false);
        ui.videoPopup_canvas = canvas("VideoPopup");
        // The offer text is kept in no field; its wording includes the number of points from
        // Constants.
        text("VideoOffer", ui.videoPopup_canvas, "Watch a video for " + Constants.COINS_AWARDED_ON_WATCHING_VIDEO + " points?");
        ui.videoPopup_canvas.gameObject.SetActive(false);
        exitPopup();

        buttons["PlayOn"] = arg => gameManager.playOn_btnCallback();
        buttons["EndGame"] = arg => gameManager.endGameCallback();
        buttons["VideoYes"] = arg => gameManager.watchVideo_yes_callback();
        buttons["VideoNo"] = arg => gameManager.watchVideo_no_callback();
        // The argument is parsed as a whole number, so "click Skip 2" calls startSkipTile(2).
        buttons["Skip"] = arg => gameManager.startSkipTile(int.Parse(arg));
    }

    private static void gameOver()
    {
        services();
        GameOver gameOver = add<GameOver>();
        Canvas screen = canvas("GameOverScreen");
        gameOver.lbl_lastGamePlayScore = text("LastScore", screen);
        gameOver.lbl_highscore = text("HighScore", screen);
        gameOver.lbl_totalPoints = text("Points", screen);
        gameOver.lbl_punchLines = text("PunchLine", screen);

        buttons["Facebook"] = arg => gameOver.share_facebook();
        buttons["Twitter"] = arg => gameOver.share_twitter();
        buttons["GooglePlus"] = arg => gameOver.share_googlePlus();
        buttons["Again"] = arg => gameOver.Again();
        buttons["Exit"] = arg => gameOver.Exit();
    }

    /// <summary>The game's services, as every scene holds them; a copy after the first destroys itself.</summary>
    private static void services()
    {
        // Clearing comes first in every builder, so the previous scene's actions are dropped and
        // this scene's actions, added after this call, remain.
        buttons.Clear();
        AudioHandler audio = add<AudioHandler>();
        // The AudioSource goes on the AudioHandler's own object, and the handler gets two clips,
        // named "button" and "tile".
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.aClip_button = new AudioClip { name = "button" };
        audio.aClip_tile = new AudioClip { name = "tile" };
        add<InfinarioHelper>();
        add<AdmobHelper>();
        add<ChartboostHelper>();
        add<CustomAdMediationHelper>();
        add<GoogleLeaderboardHelper>();
        add<SoomlaHelper>();
        add<UnityAdScript>();
        add<OneSignalHelper>();
        add<GameRegisteredEvent>();
        var camera = new GameObject("Main Camera");
        // With the camera at x 0, y 0 and orthographicSize 5, the view is 10 world units tall and
        // world (0, 0) is the screen centre. For example, a world y of 5 maps to Screen.height and
        // a y of -5 maps to 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
    }

    private static void exitPopup()
    {
        // Menu and Ingame both build this popup. ExitYes passes true and ExitNo passes false.
        BackButton backButton = add<BackButton>();
        backButton.canvas = canvas("ExitPopup");
        text("ExitQuestion", backButton.canvas, "Exit the game?");
        buttons["ExitYes"] = arg => backButton.exitApplication(true);
        buttons["ExitNo"] = arg => backButton.exitApplication(false);
    }

    private static SpriteRenderer overlay()
    {
        // The overlay is 10 units tall, which matches the camera's view height. Its 12-unit width
        // covers the view's width of 10 × width/height while that ratio is at most 1.2.
        var screen = new Sprite { name = "overlay", size = new Vector2(12, 10) };
        return sprite("Overlay", screen, new Vector3(0, 0, 0)).GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The new object is named after the component type, so add&lt;RateUs&gt;() creates an object
    /// called "RateUs".
    /// </summary>
    private static T add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    private static GameObject sprite(string name, Sprite image, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>().sprite = image;
        return go;
    }

    private static Canvas canvas(string name) => new GameObject(name).AddComponent<Canvas>();

    private static Text text(string name, Canvas parent, string value = "")
    {
        var go = new GameObject(name);
        // The text is parented to the canvas object, and show finds the text's canvas through this
        // parent.
        go.transform.parent = parent.transform;
        Text text = go.AddComponent<Text>();
        text.text = value;
        return text;
    }
}
