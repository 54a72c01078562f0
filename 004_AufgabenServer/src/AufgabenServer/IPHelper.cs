/*
 * Collects the unicast addresses of every network interface, whatever its state, and keeps only
 * the IPv4 ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace AufgabenServer
{
    internal static class IPHelper
    {
        /// <summary>
        /// Die IPv4-Adressen der Netzwerkkarten dieses Rechners, Loopback-Adressen zuletzt.
        /// </summary>
        internal static IEnumerable<IPAddress> GetIPAddresses()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                .Select(x => x.Address)
                .Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                .OrderBy(IPAddress.IsLoopback);
        }
    }
}
