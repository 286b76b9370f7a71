using System.IO;
using System.Linq;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's boot scene for a test and runs its typed commands, with the log captured.
/// </summary>
public static class Play
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "carnival-test.prefs.json");

    /// <summary>A fresh boot scene from the start options; the prefs file holds the given JSON, or nothing.</summary>
    public static StringWriter Start(string prefsJson = null, params string[] options)
    {
        File.Delete(Prefs);
        if (prefsJson != null)
            File.WriteAllText(Prefs, prefsJson);
        var log = new StringWriter();
        Host.Out = log;
        Program.Start(options.Append("--prefs").Append(Prefs).ToArray());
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
