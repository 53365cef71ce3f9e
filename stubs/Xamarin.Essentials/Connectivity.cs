// Stands in for Xamarin.Essentials' Connectivity: the network access of this machine, from the state of its network interfaces.
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        /// <summary>
        /// Internet when an interface other than the loopback is up, Local when there is only the
        /// loopback, else None.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get
            {
                var interfaces = NetworkInterface.GetAllNetworkInterfaces();
                if (interfaces.Any(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.OperationalStatus == OperationalStatus.Up))
                    return NetworkAccess.Internet;
                return interfaces.Any(i => i.NetworkInterfaceType == NetworkInterfaceType.Loopback) ? NetworkAccess.Local : NetworkAccess.None;
            }
        }
    }
}
