using System;

/// <summary>
/// The console start: builds the boot scene, then runs one command a line from standard input until
/// `quit`, the end of input, or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs")
                prefs = args[i + 1];
        }
        Boot.Start(prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Out.WriteLine("> " + line);
            if (!Commands.Run(line))
                break;
        }
        return 0;
    }
}
