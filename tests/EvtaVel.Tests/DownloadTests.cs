/*
 * Tests the game downloads against a local TestServer. GameUpdater fetches a list of files into
 * Settings.Default.GamePath and raises progress, per-file and completed events. FileDownload saves
 * one URL to one path. RunUpdater pumps a QueueContext, so the tests see the events the way a UI
 * thread would. Each test writes into its own temporary Dir.
 */
using System.Net;
using EvtaVel.Library;
using EvtaVel.Properties;

namespace EvtaVel.Tests
{
    public class DownloadTests : TempFolderTest
    {
        /// <summary>
        /// A seeded Random gives the same bytes on every run, so the tests can compare files with
        /// the exact content that was served.
        /// </summary>
        private static byte[] Bytes(int length, int seed)
        {
            byte[] data = new byte[length];
            new Random(seed).NextBytes(data);
            return data;
        }

        /// <summary>
        /// Runs the updater as MainWindow does: list set, Start on a UI-like context, handlers
        /// subscribed just after Start. Returns the events, each marked when it came off that context.
        /// </summary>
        private static List<string> RunUpdater(GameUpdater updater, List<DownloadFile> files, Func<List<string>, bool> done, int settleMs = 0)
        {
            // SetDownloadList returns a task, and waiting on it lets the list be set before Start
            // runs on this thread.
            updater.SetDownloadList(files).Wait();
            List<string> events = new List<string>();
            QueueContext ctx = new QueueContext();
            // The earlier context is kept so the finally block can restore it; without that, later
            // code on this thread would post to a queue that nobody pumps.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ctx);
            try
            {
                updater.Start();
                // A handler that runs off ctx is recorded as "name off-context". That string
                // breaks the exact comparisons, so the tests also check that events come through
                // the posted context.
                void Add(string name) => events.Add(SynchronizationContext.Current == ctx ? name : name + " off-context");
                updater.ProgressChangedEvent += (s, e) => Add("progress");
                updater.CompletedDataFileEvent += (s, e) => Add("file");
                updater.CompletedEvent += (s, e) => Add("completed");
                // Pumps posted callbacks until the caller's condition holds or 10 seconds pass; a
                // timeout fails nothing here and is left to the caller's assertions.
                ctx.RunUntil(() => done(events), 10000);
                // Keeps pumping for settleMs with a condition that never holds, so late events
                // still get recorded; with the default 0 the loop body never runs.
                ctx.RunUntil(() => false, settleMs);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return events;
        }

        [Fact]
        public void GameUpdater_DownloadsTheFilesOneAfterTheOther()
        {
            using TestServer server = new TestServer();
            // 3000 and 200000 bytes with different seeds, so the two files differ.
            byte[] dat = Bytes(3000, 1), data = Bytes(200000, 2);
            server.Files["/game/Synolia.dat"] = dat;
            server.Files["/game/data.000"] = data;
            Settings.Default.GamePath = Dir + Path.DirectorySeparatorChar;
            GameUpdater updater = new GameUpdater();

            List<string> events = RunUpdater(updater, new List<DownloadFile>
            {
                new DownloadFile(server.Root + "game/Synolia.dat", "_retail_/Synolia.dat", dat.Length),
                new DownloadFile(server.Root + "game/data.000", "Data/data/data.000", data.Length)
            }, e => e.Contains("completed"));

            Assert.Equal(dat, File.ReadAllBytes(Path.Combine(Dir, "_retail_", "Synolia.dat")));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Dir, "Data", "data", "data.000")));
            Assert.Contains("progress", events);
            // Progress may fire any number of times, so it is filtered out; what is left must be
            // exactly one file event per download and then a single completed.
            Assert.Equal(new[] { "file", "file", "completed" }, events.Where(e => e != "progress"));
            // Both totals must equal the sum of the declared sizes, 3000 + 200000 = 203000.
            Assert.Equal(dat.Length + data.Length, updater.TotalSizeToDownload);
            Assert.Equal(dat.Length + data.Length, updater.TotalSizeDownloaded);
        }

        [Fact]
        public void GameUpdater_StopsWithoutCompletingAtAMissingFile()
        {
            using TestServer server = new TestServer();
            byte[] dat = Bytes(3000, 1);
            server.Files["/game/Synolia.dat"] = dat;
            server.Files["/game/data.001"] = dat;
            Settings.Default.GamePath = Dir + Path.DirectorySeparatorChar;
            GameUpdater updater = new GameUpdater();

            // data.000 is not in Files, so it gets a 404. The run ends once the server has logged
            // that request, then settles for a second so that a later file or completed event, or
            // a request for data.001, would show up.
            List<string> events = RunUpdater(updater, new List<DownloadFile>
            {
                new DownloadFile(server.Root + "game/Synolia.dat", "Synolia.dat", dat.Length),
                new DownloadFile(server.Root + "game/data.000", "data.000", 100),
                new DownloadFile(server.Root + "game/data.001", "data.001", dat.Length)
            }, e => server.Requests.Any(r => r.Url == "/game/data.000"), settleMs: 1000);

            // Only the first file completes, and no completed event follows.
            Assert.Equal(new[] { "file" }, events.Where(e => e != "progress"));
            Assert.DoesNotContain(server.Requests, r => r.Url == "/game/data.001");
            // Only the bytes of the first file are counted.
            Assert.Equal(dat.Length, updater.TotalSizeDownloaded);
        }

        [Fact]
        public void FileDownload_SavesTheConfigFile()
        {
            using TestServer server = new TestServer();
            // The file is served under a forward-slash path, so the backslash URL below passes
            // only if the request arrives at this path.
            byte[] config = Bytes(5000, 3);
            server.Files["/game/WTF/Config-US.wtf"] = config;
            string path = Path.Combine(Dir, "Config.wtf");

            // The launcher writes this URL with a backslash.
            new FileDownload(server.Root + "game/WTF\\Config-US.wtf", path, 2048).Start();

            Assert.Equal(config, File.ReadAllBytes(path));
        }

        [Fact]
        public void FileDownload_ThrowsOnAMissingFile()
        {
            using TestServer server = new TestServer();

            // Nothing is served at this path, and the resulting 404 must come out of Start as a
            // WebException.
            Assert.Throws<WebException>(() => new FileDownload(server.Root + "game/WTF/Config-FR.wtf", Path.Combine(Dir, "Config.wtf"), 2048).Start());
        }
    }
}
