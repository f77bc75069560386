namespace EvtaVel.Logic
{
    /// <summary>
    /// The API and file server URLs, filled by MainWindow from the Settings.
    /// </summary>
    public class AddressSet
    {
        public string OnlinePlayers { get; set; }
        public string ServerPatchFile { get; set; }
        public string ServerFilesRoot { get; set; }
        public string ServerLauncherFile { get; set; }
        public string LoadBannerNews { get; set; }
        public string Realmlist { get; set; }
        public string BackgroundLauncher { get; set; }
        public string UpdaterGameVersion { get; set; }
        public string UpdaterLauncherVersion { get; set; }
        public string LoadBalancerServer { get; set; }
    }
}
