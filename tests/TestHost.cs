using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in the console host on a fresh save folder, as a new player would.</summary>
public static class TestHost
{
    public static string NewDir()
    {
        // The GUID makes each folder new, so no test reads another test's save.
        return Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>How many times a path stands in a screen that show printed.</summary>
    public static int Count(string screen, string path)
    {
        // Escaping makes dots and brackets in the path match literally; counted matches never
        // overlap.
        return Regex.Matches(screen, Regex.Escape(path)).Count;
    }

    public static Host Boot(string saveDir = null)
    {
        return new Host(saveDir ?? NewDir(), TextWriter.Null);
    }

    /// <summary>Boots and starts a new run (main menu start, hero choose): the host stands in the start room.</summary>
    public static Host NewRun(string saveDir = null)
    {
        Host host = Boot(saveDir);
        host.Run("click MainScene start");
        host.Run("click HeroScene choose");
        return host;
    }
}
