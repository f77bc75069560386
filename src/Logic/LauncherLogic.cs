using System.Net.Sockets;

namespace EvtaVel.Logic
{
    public class LauncherLogic
    {
        private readonly AddressSet _addressSet;

        public LauncherLogic(AddressSet addressSet)
        {
            _addressSet = addressSet;
        }

        /// <summary>
        /// True when a TCP connection to the world server opens within 3 seconds.
        /// </summary>
        public async Task<bool> CheckConnectionToServerAsync(string ip, int port)
        {
            using (TcpClient client = new TcpClient())
            using (CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(3)))
            {
                try
                {
                    await client.ConnectAsync(ip, port, timeout.Token);
                    return true;
                }
                catch
                {
                    // Refused, unreachable or too slow: the server is offline.
                    return false;
                }
            }
        }
    }
}
