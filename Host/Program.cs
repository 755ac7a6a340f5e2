// The start: builds the scenes with the game's classes, loads "Start" and runs the frame loop,
// driven by commands typed one a line on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene("Start");

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            try
            {
                Console.Write(Commands.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }
}
