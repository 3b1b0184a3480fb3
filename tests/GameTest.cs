using System;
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
        Scenes.register();
    }

    protected string printed => output.ToString();

    protected void start(string scene) => Engine.start(scene);

    protected void run(params string[] commands)
    {
        foreach (string command in commands)
            Program.execute(command);
    }

    /// <summary>Forgets what was printed so far, so that a test reads only what follows.</summary>
    protected void clearPrinted() => output.GetStringBuilder().Clear();

    protected static T find<T>() => Engine.findAll<T>().FirstOrDefault();

    public void Dispose() => Console.SetOut(console);
}
