using System.Diagnostics;
using System.IO;
using System.Net;
using EvtaVel.Properties;

namespace EvtaVel.Patcher
{
    public class GamePatcher
    {
        /// <summary>
        /// Writes the realmlist from the API as the portal line of WTF\Config.wtf beside exePath,
        /// then starts exePath from its folder. Throws on failure (LaunchGame shows Error 121).
        /// </summary>
        public void PatchGame(string exePath)
        {
            string realmlist = new WebClient().DownloadString(Settings.Default.api_url + "?skey=" + Settings.Default.skey_api + "&get_realmlist");
            string gameFolder = Path.GetDirectoryName(exePath);
            string configPath = Path.Combine(gameFolder, "WTF", "Config.wtf");
            string portalLine = "SET portal \"" + realmlist.Trim() + "\"";

            // Replace the portal line, or add it when the file has none.
            List<string> lines = File.Exists(configPath) ? File.ReadAllLines(configPath).ToList() : new List<string>();
            int portalIndex = lines.FindIndex(line => line.StartsWith("SET portal ", StringComparison.OrdinalIgnoreCase));
            if (portalIndex >= 0)
            {
                lines[portalIndex] = portalLine;
            }
            else
            {
                lines.Add(portalLine);
            }
            File.WriteAllLines(configPath, lines);

            Process.Start(new ProcessStartInfo(exePath)
            {
                WorkingDirectory = gameFolder,
                UseShellExecute = false
            });
        }
    }
}
