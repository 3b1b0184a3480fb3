using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: starts a scene (Splash when none is named) and runs frames from typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.register();
        Engine.start(args.Length > 0 ? args[0] : "Splash");
        string line;
        // quitRequested is checked before each read, so a quit raised during a frame ends the
        // program without waiting for another line; ReadLine gives null at end of input, which
        // also ends it.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!execute(line))
                break;
        }
    }

    /// <summary>Runs one command line; false when it asks to quit.</summary>
    public static bool execute(string line)
    {
        // The line splits into at most two words, the command and the rest of the line left whole,
        // so "click GetURL a b" gives the argument "a b". An empty or blank line gives no words,
        // so FirstOrDefault is null and the null case does nothing.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Engine.run(number(rest));
                break;
            case "tap":
                // show prints each object's screen position as "X Y" in the same form, so its
                // output can be typed back here.
                string[] xy = rest.Split(' ');
                Input.tap(number(xy[0]), number(xy[1]));
                // One frame follows each tap and each back press, so the game's per-frame code
                // runs with that input.
                Engine.frame();
                break;
            case "back":
                Input.pressKey(KeyCode.Escape);
                Engine.frame();
                break;
            case "click":
                string[] nameAndArg = rest.Split(' ', 2);
                // Only buttons of the scene built last are found. The action runs inside
                // Engine.frame with the text after the name, or null when there is none; "click
                // Skip 3" calls startSkipTile(3).
                if (Scenes.buttons.TryGetValue(nameAndArg[0], out Action<string> button))
                    Engine.frame(() => button(nameAndArg.Length > 1 ? nameAndArg[1] : null));
                else
                    Console.WriteLine("no button " + nameAndArg[0] + " here; buttons: " + string.Join(", ", Scenes.buttons.Keys));
                break;
            case "push":
                // A push with no message still reaches the handler, with "" as the text, empty
                // data and isActive false.
                OneSignal.receiveNotification(rest ?? "", new Dictionary<string, object>(), false);
                Engine.frame();
                break;
            case "show":
                show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: wait SECONDS, tap X Y, back, click NAME [ARG], push MESSAGE, show, quit");
                break;
        }
        return true;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    private static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static string screenCentre(Component component)
    {
        // Camera.main is the first camera found. The world position becomes screen pixels, and F0
        // rounds them to whole numbers.
        Vector3 centre = Camera.main.WorldToScreenPoint(component.transform.position);
        return $"{centre.x:F0} {centre.y:F0}";
    }

    /// <summary>The scene as text: its name, the active tiles, the other shown sprites that have no parent, the enabled texts and the active canvases.</summary>
    public static void show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        // Tiles are listed top row first (higher y first), then left to right within a row.
        foreach (TileScript tile in Engine.findAll<TileScript>().OrderByDescending(t => t.transform.position.y).ThenBy(t => t.transform.position.x))
            Console.WriteLine($"tile row {tile.rowNumber} {tile.tag} {tile.GetComponent<SpriteRenderer>().color} at {screenCentre(tile)}");
        // Only enabled renderers on root objects are listed, so a tile's child Image is left out.
        foreach (SpriteRenderer sprite in Engine.findAll<SpriteRenderer>().Where(s => s.enabled && s.transform.parent == null))
            Console.WriteLine($"sprite {sprite.gameObject.name} {sprite.color} at {screenCentre(sprite)}");
        // A text is listed only while the Canvas on its parent is enabled.
        foreach (Text text in Engine.findAll<Text>().Where(t => t.enabled && t.transform.parent.GetComponent<Canvas>().enabled))
            Console.WriteLine($"text {text.gameObject.name}: {text.text}");
        foreach (Canvas canvas in Engine.findAll<Canvas>().Where(c => c.enabled))
            Console.WriteLine("canvas " + canvas.gameObject.name);
    }
}
