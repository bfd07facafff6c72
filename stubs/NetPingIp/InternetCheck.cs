// Stands in for the maker's network check library (NetPingIp): pings an address with
// System.Net.NetworkInformation.Ping.
using System.Net.NetworkInformation;

namespace NetPingIp
{
    /// <summary>Network reachability check.</summary>
    public class InternetCheck
    {
        /// <summary>True when the IP address or host name answers a ping.</summary>
        public bool BeginPing(string ipOrDomainName)
        {
            try
            {
                using (Ping ping = new Ping())
                    return ping.Send(ipOrDomainName, 3000).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
