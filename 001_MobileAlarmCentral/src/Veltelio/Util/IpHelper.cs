using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Veltelio.Util
{
    public static class IpHelper
    {
        /// <summary>
        /// The first IPv4 address of a network interface that is up and not a loopback, or null
        /// when there is none.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                ?.ToString();
        }
    }
}
