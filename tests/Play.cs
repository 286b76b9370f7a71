using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's boot scene for a test and runs its typed commands, with the log captured.
/// </summary>
public static class Play
{
    /// <summary>A fresh boot scene; the prefs file holds the given JSON, or nothing.</summary>
    public static StringWriter Start(string prefsJson = null)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "carnival-test.prefs.json");
        File.Delete(prefs);
        if (prefsJson != null)
            File.WriteAllText(prefs, prefsJson);
        var log = new StringWriter();
        Host.Out = log;
        Boot.Start(prefs);
        return log;
    }

    /// <summary>A fresh boot scene taken through the splash to the hub.</summary>
    public static StringWriter ToHub(string prefsJson = null)
    {
        StringWriter log = Start(prefsJson);
        Do("wait 12");
        return log;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }

    public static T Get<T>(string name)
    {
        return Commands.Find(name).GetComponent<T>();
    }
}
