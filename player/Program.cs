// Stands in for the Unity player: sets up the screen and the save folder, loads the first scene,
// runs the frame loop and takes typed commands, printing the screen after each.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Starts a fresh game saving into savePath and runs it until the splash has led to the main
    /// menu.
    /// </summary>
    public static void Boot(string savePath)
    {
        Engine.Quit();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.persistentDataPath = savePath;
        Scenes.Register();
        SceneManager.LoadScene("SplashScreen");
        Engine.RunUntilIdle();
    }

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
        Console.Write(ScreenPrinter.Print());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }

            var refusal = Commands.Execute(line);
            Console.Write(refusal == null ? ScreenPrinter.Print() : refusal + Environment.NewLine);
        }
    }
}
