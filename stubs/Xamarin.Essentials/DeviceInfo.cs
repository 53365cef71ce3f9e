// Stands in for Xamarin.Essentials' DeviceInfo: the machine the app runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        /// <summary>
        /// Where Linux names the machine's product.
        /// </summary>
        private const string ProductNameFile = "/sys/class/dmi/id/product_name";

        public static string Name => Environment.MachineName;

        /// <summary>
        /// The machine's product name where the firmware tells it, else its processor architecture.
        /// </summary>
        public static string Model =>
            File.Exists(ProductNameFile) ? File.ReadAllText(ProductNameFile).Trim() : RuntimeInformation.OSArchitecture.ToString();

        public static string VersionString => Version.ToString();

        /// <summary>
        /// The version of the operating system.
        /// </summary>
        public static Version Version => Environment.OSVersion.Version;
    }
}
