using System;
using System.IO;

/// <summary>
/// Starts the game in the console host: reads commands from standard input, one a line.
/// The save folder is the first argument, else the setting CARDGAME_SAVE_DIR, else ./save.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--move-image") return MoveImageExample.Run();
        string saveDir = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("CARDGAME_SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
        Host host = new Host(saveDir);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        return 0;
    }
}
