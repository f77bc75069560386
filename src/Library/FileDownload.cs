using System.IO;
using System.Net;

namespace EvtaVel.Library
{
    /// <summary>
    /// Synchronous download of one file (the Config.wtf), bufferSize bytes at a time.
    /// Start throws on failure; its callers catch.
    /// </summary>
    public class FileDownload
    {
        private readonly string _url;
        private readonly string _path;
        private readonly int _bufferSize;

        public FileDownload(string url, string path, int bufferSize)
        {
            _url = url;
            _path = path;
            _bufferSize = bufferSize;
        }

        public void Start()
        {
            using (Stream input = new WebClient().OpenRead(_url))
            using (FileStream output = new FileStream(_path, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[_bufferSize];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }
            }
        }
    }
}
