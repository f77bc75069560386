// Stand-in for the game client, written for local runs of the launcher: the stand-in server serves it as Synolia.dat.
// It shows the realm it would join (the SET portal line of WTF\Config.wtf in its working folder) and runs until Enter
// is pressed, so that the launcher sees the game running and enables Play again when it ends.

using System;
using System.IO;
using System.Linq;

class Program
{
    static void Main()
    {
        Console.WriteLine("Stand-in for the game client.");
        string configPath = Path.GetFullPath(Path.Combine("WTF", "Config.wtf"));
        string portalLine = File.Exists(configPath)
            ? File.ReadAllLines(configPath).FirstOrDefault(line => line.StartsWith("SET portal ", StringComparison.OrdinalIgnoreCase))
            : null;
        Console.WriteLine(portalLine != null ? "Realm it would join: " + portalLine : "No SET portal line in " + configPath);
        Console.WriteLine("Press Enter to leave the game.");
        Console.ReadLine();
    }
}
