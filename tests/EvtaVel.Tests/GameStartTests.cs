/*
 * Tests how the game gets started. One test covers LauncherLogic's server-status check against a
 * loopback TCP port. The others cover GamePatcher, which fetches the realm list from the API,
 * writes it as the SET portal line of WTF\Config.wtf beside the game file and then runs that file.
 * MakeGame builds a game folder whose executable is a script that leaves started.txt, and WaitFor
 * polls for that mark.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using EvtaVel.Logic;
using EvtaVel.Patcher;
using EvtaVel.Properties;

namespace EvtaVel.Tests
{
    public class GameStartTests : TempFolderTest
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task ServerStatus_IsOnlineOnlyWhenTheWorldPortAccepts(bool open)
        {
            // Port 0 lets the system pick a free port; in the closed case the listener is stopped
            // before the check, so nothing listens there.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            if (!open)
            {
                listener.Stop();
            }
            try
            {
                Assert.Equal(open, await new LauncherLogic(new AddressSet()).CheckConnectionToServerAsync("127.0.0.1", port));
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>A game folder whose _retail_\Synolia.dat is a script that marks its start in its working folder.</summary>
        private string MakeGame(string config)
        {
            string retail = Path.Combine(Dir, "_retail_");
            Directory.CreateDirectory(Path.Combine(retail, "WTF"));
            File.WriteAllText(Path.Combine(retail, "WTF", "Config.wtf"), config);
            string exe = Path.Combine(retail, "Synolia.dat");
            // echo writes started.txt into the process's working folder, which the test looks for
            // in _retail_.
            File.WriteAllText(exe, "#!/bin/sh\necho started > started.txt\n");
            if (!OperatingSystem.IsWindows())
            {
                File.SetUnixFileMode(exe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
            return retail;
        }

        /// <summary>
        /// "|" stands for a line break. The first row replaces an existing portal line in place and
        /// keeps the other lines in order; the second row appends a portal line at the end.
        /// </summary>
        [Theory]
        [InlineData("SET locale \"enUS\"|SET portal \"old.example\"|SET sound \"1\"", "SET locale \"enUS\"|SET portal \"127.0.0.1\"|SET sound \"1\"")]
        [InlineData("SET locale \"enUS\"", "SET locale \"enUS\"|SET portal \"127.0.0.1\"")]
        public void GamePatcher_WritesTheRealmlistAndStartsTheGame(string config, string expected)
        {
            using TestServer server = new TestServer();
            server.UseAsApi();
            server.Files["/api"] = Encoding.UTF8.GetBytes("127.0.0.1");
            string retail = MakeGame(config.Replace("|", "\n"));

            new GamePatcher().PatchGame(Path.Combine(retail, "Synolia.dat"));

            // The realm list must be fetched with the get_realmlist query and the key that
            // UseAsApi set.
            Assert.Contains(server.Requests, r => r.Url == "/api?skey=test-key&get_realmlist");
            Assert.Equal(expected.Split('|'), File.ReadAllLines(Path.Combine(retail, "WTF", "Config.wtf")));
            // The game runs as its own process, so its mark is polled for up to 10 seconds.
            Assert.True(WaitFor(() => File.Exists(Path.Combine(retail, "started.txt"))));
        }

        [Fact]
        public void GamePatcher_ThrowsAndStartsNothingWhenTheApiIsUnreachable()
        {
            // A port that was just released, so the connection is refused.
            Settings.Default.api_url = $"http://127.0.0.1:{TestServer.FreePort()}/api";
            string retail = MakeGame("SET portal \"old.example\"");

            Assert.ThrowsAny<Exception>(() => new GamePatcher().PatchGame(Path.Combine(retail, "Synolia.dat")));

            // An unchanged config and no start mark show that the failing fetch comes before both
            // the write and the launch.
            Assert.Equal("SET portal \"old.example\"", File.ReadAllText(Path.Combine(retail, "WTF", "Config.wtf")));
            Assert.False(File.Exists(Path.Combine(retail, "started.txt")));
        }
    }
}
