using System;
using System.IO;
using StandIn;
using UnityEngine;

/// <summary>
/// The console start: builds the boot scene, then runs one command a line from standard input until
/// `quit`, the end of input, or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Start(args);
        Run(Console.In);
        return 0;
    }

    /// <summary>The boot scene with the start options `--prefs FILE` and `--splash NAME` (the first screen).</summary>
    public static void Start(params string[] args)
    {
        string prefs = null;
        string splash = "MenuGUI";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs")
                prefs = args[i + 1];
            else if (args[i] == "--splash")
                splash = args[i + 1];
        }
        Boot.Start(prefs, firstScreen: splash);
    }

    /// <summary>Runs the commands, then closes the game as Application.Quit does, unless it has quit already.</summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Commands.Out.WriteLine("> " + line);
            if (!Commands.Run(line))
                break;
        }
        if (!Host.QuitRequested)
            Application.Quit();
    }
}
