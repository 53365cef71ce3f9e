// Stands in for Xamarin.Essentials' Geolocation: the machine's last known position, which MAC_LOCATION ("latitude,longitude") gives where set.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// Null when this machine knows no position.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var setting = Environment.GetEnvironmentVariable("MAC_LOCATION");
            if (string.IsNullOrEmpty(setting))
                return Task.FromResult<Location>(null);
            var parts = setting.Split(',');
            return Task.FromResult(new Location(
                double.Parse(parts[0], CultureInfo.InvariantCulture),
                double.Parse(parts[1], CultureInfo.InvariantCulture)));
        }
    }
}
