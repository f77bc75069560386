/*
 * Shared test fixtures: a local HTTP server, a single-thread synchronization context and a base
 * class that gives each test a temporary folder. TestServer accepts requests on a background task
 * and logs each one before answering. Tests fill Files and read Requests from their own thread,
 * hence the concurrent collections. QueueContext and WaitFor both poll in 20 ms steps up to a time
 * limit and leave failing to the caller.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using EvtaVel.Properties;

namespace EvtaVel.Tests
{
    /// <summary>
    /// An HTTP server on a free 127.0.0.1 port: serves Files by path (404 otherwise) and records
    /// every request. Point Settings at it with UseAsApi.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Root { get; }
        public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>();
        public ConcurrentQueue<(string Method, string Url, string Body)> Requests { get; } = new ConcurrentQueue<(string, string, string)>();

        public TestServer()
        {
            // HttpListener prefixes must end in "/", hence the trailing slash.
            Root = $"http://127.0.0.1:{FreePort()}/";
            _listener.Prefixes.Add(Root);
            _listener.Start();
            // Serve runs on the thread pool and ends when Dispose closes the listener.
            Task.Run(Serve);
        }

        public void UseAsApi()
        {
            Settings.Default.api_url = Root + "api";
            // The tests expect "test-key" in the request URLs.
            Settings.Default.skey_api = "test-key";
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system choose a free port, which is read back and then
            // released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                // GetContextAsync fails once the listener is closed, and that ends the loop.
                try { ctx = await _listener.GetContextAsync(); } catch { return; }
                // The body is read before answering so that POST forms show up in Requests; a GET
                // gives an empty body.
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                // Requests logs the path with its query, for example
                // /api?skey=test-key&get_realmlist, but Files is looked up by path alone, so every
                // API query gets the single /api entry.
                Requests.Enqueue((ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, body));
                if (Files.TryGetValue(ctx.Request.Url.AbsolutePath, out byte[] data))
                {
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                // Closing sends the response; a 404 goes out with an empty body.
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }

    /// <summary>
    /// A one-thread synchronisation context, like the UI thread's: posted callbacks run only
    /// while RunUntil pumps them on the calling thread.
    /// </summary>
    sealed class QueueContext : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();

        /// <summary>
        /// Callbacks can be queued from any thread and run later, in order, on the thread that
        /// calls RunUntil.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public void RunUntil(Func<bool> done, int milliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // done is checked before each wait, so a condition that already holds returns without
            // running queued work; with 0 milliseconds nothing runs.
            while (!done() && sw.ElapsedMilliseconds < milliseconds)
            {
                // Waits at most 20 ms for work, so done and the time limit are checked again at
                // least that often.
                if (_queue.TryTake(out var work, 20))
                {
                    work.Callback(work.State);
                }
            }
        }
    }

    /// <summary>A temporary folder per test, deleted afterwards.</summary>
    public abstract class TempFolderTest : IDisposable
    {
        /// <summary>
        /// Created when the test class is constructed, and xUnit makes a new instance for each
        /// test.
        /// </summary>
        protected readonly string Dir = Directory.CreateTempSubdirectory("evtavel-").FullName;

        protected static bool WaitFor(Func<bool> condition)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition() && sw.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(20);
            }
            // Checked once more after the loop, so a condition that becomes true right at the
            // limit still counts.
            return condition();
        }

        /// <summary>
        /// Deletes the folder and everything the test wrote into it.
        /// </summary>
        public void Dispose() => Directory.Delete(Dir, true);
    }
}
