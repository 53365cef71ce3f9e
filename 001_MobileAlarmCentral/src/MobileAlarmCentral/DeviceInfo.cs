using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace Veltelio.Util
{
    /// <summary>
    /// Utility class providing information about device.
    /// </summary>
    internal static class DeviceInfo
    {
        /// <summary>
        /// Cached after the first read, so the address is picked once per process even if
        /// interfaces change later.
        /// </summary>
        private static string? _id;

        /// <summary>
        /// Unique device ID.
        /// </summary>
        public static string Id => _id ?? (_id = NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up).OrderByDescending(i => i.Speed).Select(i => i.GetPhysicalAddress().ToString()).Where(m => !String.IsNullOrWhiteSpace(m)).FirstOrDefault() ?? Environment.MachineName);
    }
}
