/*
 * Holds an IP address string and a port number as one settable pair.
 */
namespace EvtaVel.Logic
{
    public class IpPortConfig
    {
        public string Ip { get; set; }
        public int Port { get; set; }
    }
}
