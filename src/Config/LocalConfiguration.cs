using System.IO;

namespace EvtaVel.Config
{
    /// <summary>
    /// Paths of the launcher's local files in LocalApplicationData\Synolia.
    /// </summary>
    public class LocalConfiguration
    {
        public static LocalConfiguration Instance { get; } = new LocalConfiguration();

        public LocalFiles Files { get; } = new LocalFiles();

        public class LocalFiles
        {
            // The saved sign-in (remember me), deleted on logout and when auto sign-in is turned off.
            public string AuthDataFile { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Synolia", "Synolia.xml");
        }
    }
}
