// Stand-in for the launcher's updater, written for local runs of the launcher: the stand-in server serves it as Updater.exe.
// It updates nothing: it writes the launcher version that the stand-in API gives into updater.txt, the file the launcher
// compares with that version before Play and Install, so that the next start doesn't update again.

using System;
using System.IO;
using System.Net;

class Program
{
    // The stand-in API's address and key, as the README gives them.
    const string VersionRequest = "http://localhost:5080/api?skey=local-stand-in-key&get_version_launcher";

    static void Main()
    {
        Console.WriteLine("Stand-in for the launcher's updater.");
        string version = new WebClient().DownloadString(VersionRequest);
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Synolia");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "updater.txt"), version);
        Console.WriteLine("Launcher version " + version + " written to " + Path.Combine(folder, "updater.txt") + ".");
        Console.WriteLine("The launcher can now be started again. Press Enter to close.");
        Console.ReadLine();
    }
}
