using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in the console host on a fresh save folder, as a new player would.</summary>
public static class TestHost
{
    public static Host Boot(string saveDir = null)
    {
        saveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
        return new Host(saveDir, TextWriter.Null);
    }
}
