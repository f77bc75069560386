using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using EvtaVel.Properties;

namespace EvtaVel.Library
{
    /// <summary>
    /// Downloads a list of files one after the other into Settings.GamePath.
    /// WebClient's async download posts its events to the synchronisation context of the
    /// thread that called Start, never before Start returns, so MainWindow can subscribe
    /// just after Start and touch the window in its handlers.
    /// </summary>
    public class GameUpdater
    {
        private readonly WebClient _client = new WebClient();
        private List<DownloadFile> _files = new List<DownloadFile>();
        private int _index;

        public long TotalSizeToDownload { get; private set; }
        public long TotalSizeDownloaded { get; private set; }
        public Stopwatch SWSpeed { get; } = new Stopwatch();

        public event DownloadProgressChangedEventHandler ProgressChangedEvent;
        public event AsyncCompletedEventHandler CompletedDataFileEvent;
        public event AsyncCompletedEventHandler CompletedEvent;

        public GameUpdater()
        {
            _client.DownloadProgressChanged += (s, e) => ProgressChangedEvent?.Invoke(this, e);
            _client.DownloadFileCompleted += Client_DownloadFileCompleted;
        }

        public Task SetDownloadList(List<DownloadFile> files)
        {
            _files = files;
            TotalSizeToDownload = files.Sum(f => f.Size);
            TotalSizeDownloaded = 0;
            return Task.CompletedTask;
        }

        public void Start()
        {
            _index = 0;
            DownloadCurrent();
        }

        private string CurrentPath => Settings.Default.GamePath + _files[_index].RelativePath;

        private void DownloadCurrent()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(CurrentPath));
            SWSpeed.Restart();
            _client.DownloadFileAsync(new Uri(_files[_index].Url), CurrentPath);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            SWSpeed.Stop();
            if (e.Cancelled || e.Error != null)
            {
                // The run stops here: no CompletedEvent, so the game is not marked installed.
                Logger.Error("### Error 371 ### - " + _files[_index].Url + " - " + e.Error?.Message);
                return;
            }

            TotalSizeDownloaded += new FileInfo(CurrentPath).Length;
            CompletedDataFileEvent?.Invoke(this, e);

            _index++;
            if (_index < _files.Count)
            {
                try
                {
                    DownloadCurrent();
                }
                catch (Exception ex)
                {
                    Logger.Error("### Error 371 ### - " + _files[_index].Url + " - " + ex.Message);
                }
            }
            else
            {
                CompletedEvent?.Invoke(this, e);
            }
        }
    }
}
