namespace EvtaVel.Library
{
    /// <summary>
    /// One entry of a GameUpdater download list: the file at Url is saved as
    /// Settings.GamePath + RelativePath; Size is its expected byte length.
    /// </summary>
    public class DownloadFile
    {
        public string Url { get; }
        public string RelativePath { get; }
        public long Size { get; }

        public DownloadFile(string url, string relativePath, long size)
        {
            Url = url;
            RelativePath = relativePath;
            Size = size;
        }
    }
}
