using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game as the start does: its boot and scenes, its taps, and the stand-in's frame loop.
/// </summary>
public static class Game
{
    /// <summary>
    /// A fresh game, saving into savePath or else into a new temporary folder; returns the folder.
    /// </summary>
    public static string Start(string savePath = null)
    {
        savePath = savePath ?? Directory.CreateTempSubdirectory("lottery").FullName;
        Program.Boot(savePath);
        return savePath;
    }

    public static MainSceneManager Main
    {
        get { return Shown("MainSceneManager").GetComponent<MainSceneManager>(); }
    }

    public static GameState State
    {
        get { return GameManager.Instance.GameState; }
    }

    /// <summary>
    /// The active object with that name, or null when none is shown.
    /// </summary>
    public static GameObject Shown(string name)
    {
        return ScreenPrinter.ActiveObjects().FirstOrDefault((gameObject) => gameObject.name == name);
    }

    public static string Text(string name)
    {
        return Shown(name).GetComponent<Text>().text;
    }

    public static string Trigger(string name)
    {
        return Shown(name).GetComponent<Animator>().LastTrigger;
    }

    public static void Click(params string[] names)
    {
        foreach (var name in names)
        {
            Assert.True(Commands.Click(name), "nothing active to tap: " + name);
        }
    }

    /// <summary>
    /// Opens the golden-balls menu and turns on main balls 1 to mainBalls and powerballs 1 to
    /// powerballs.
    /// </summary>
    public static void PickGolden(int mainBalls, int powerballs)
    {
        Click("GoldenBallsFortuneButton");
        for (var i = 1; i <= mainBalls; i++)
        {
            Click("MainBall" + i);
        }
        for (var i = 1; i <= powerballs; i++)
        {
            Click("Powerball" + i);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, calling each frame's observer; fails after
    /// maxSeconds of game time.
    /// </summary>
    public static void RunUntil(Func<bool> condition, Action observe = null, float maxSeconds = 200)
    {
        for (var frame = 0; !condition(); frame++)
        {
            Assert.True(frame < maxSeconds * Engine.FramesPerSecond, "timed out");
            Engine.RunFrame();
            observe?.Invoke();
        }
    }

    /// <summary>
    /// What the action prints; it is handed what has been printed so far.
    /// </summary>
    public static string CaptureConsole(Action<StringWriter> action)
    {
        var output = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(output);
        try
        {
            action(output);
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
        return output.ToString();
    }

    public static long SavedCoins(string savePath)
    {
        return BitConverter.ToInt64(File.ReadAllBytes(Path.Combine(savePath, "CoinsManager.bin")), 4);
    }
}
