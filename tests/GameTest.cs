using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes afresh, with no saved data, and reads what the program prints.</summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Application.isEditor = false;
        ChartboostSDK.Chartboost.noFill = false;
        GoogleMobileAds.Api.InterstitialAd.noFill = false;
        UnityEngine.Advertisements.Advertisement.viewerResult = UnityEngine.Advertisements.ShowResult.Finished;
        Scenes.register();
    }

    protected string printed => output.ToString();

    /// <summary>Runs the example as a program of its own, with its saved data beside it, and returns what it printed.</summary>
    protected static string launchExample(string scene, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process process = Process.Start(info);
        foreach (string command in commands)
            process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        string printed = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return printed;
    }

    /// <summary>Starts the program on a scene and runs its first frame, in which the scene's scripts start.</summary>
    protected void start(string scene)
    {
        Engine.start(scene);
        Engine.frame();
    }

    protected void run(params string[] commands)
    {
        foreach (string command in commands)
            Program.execute(command);
    }

    /// <summary>Forgets what was printed so far, so that a test reads only what follows.</summary>
    protected void clearPrinted() => output.GetStringBuilder().Clear();

    protected static T find<T>() => Engine.findAll<T>().FirstOrDefault();

    protected static GameManager game => find<GameManager>();

    protected static TileScript tile(int row, string tag) =>
        Engine.findAll<TileScript>().First(t => t.rowNumber == row && t.tag == tag);

    /// <summary>Taps the centre of a tile, once the rows have brought it onto the screen.</summary>
    protected void tap(TileScript target)
    {
        for (int i = 0; i < 600 && screenPoint(target).y > Screen.height - 20; i++)
            Engine.frame();
        Vector3 point = screenPoint(target);
        run(FormattableString.Invariant($"tap {point.x} {point.y}"));
    }

    protected void tapBlack(int row) => tap(tile(row, Constants.TAG_TILE_BLACK));

    /// <summary>Taps rows from..to in order, each on its black tile.</summary>
    protected void tapBlackRows(int from, int to)
    {
        for (int row = from; row <= to; row++)
            tapBlack(row);
    }

    /// <summary>A white tap on the next row, then the blinking, so that the play-on popup shows.</summary>
    protected void tapWhiteAndWait(int row)
    {
        tap(tile(row, Constants.TAG_TILE_WHITE));
        run("wait 1.3");
    }

    private static Vector3 screenPoint(TileScript target) => Camera.main.WorldToScreenPoint(target.transform.position);

    public void Dispose() => Console.SetOut(console);
}
