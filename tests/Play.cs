// Drives the game as the host does: a scene built by the host's builders, typed commands, and
// what the screen and the prefs then hold. Every test starts from cleared prefs and a fixed seed.
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    // Clears everything and loads the scene; prefs set before it are what the scene reads.
    public static void Load(string scene, Action prefs = null)
    {
        Engine.Reset();
        ObscuredPrefs.FilePath = null;
        ObscuredPrefs.DeleteAll();
        Social.ReportedProgress.Clear();
        Social.ReportedScores.Clear();
        UnityEngine.Random.InitState(7);
        if (prefs != null)
            prefs();
        Engine.LoadScene(scene);
        Engine.Step();
    }

    // Stage 1 with its intro already seen: play begins at once.
    public static GamePlayManager Stage(Action prefs = null)
    {
        Load("Stage01", () =>
        {
            ObscuredPrefs.SetBool("HaveSeenStartScene", true);
            if (prefs != null)
                prefs();
        });
        return GamePlayManager.instance;
    }

    // Runs typed commands; returns what they and the game printed.
    public static string Do(params string[] commands)
    {
        return Log(() =>
        {
            foreach (string command in commands)
                Console.Write(Commands.Run(command));
        });
    }

    // What the game prints while the action runs.
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The text an active Text object shows, or null when none is shown.
    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
