// Stands in for Xamarin.Essentials' Map: opens a place in the map app as a geo: address through Xamarin.Forms' Device.OpenUri, which the platform serves.
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Turns a position, or the non-blank parts of a postal address, into a geo: address and opens
    /// it through Device.OpenUri.
    /// </summary>
    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            var position = string.Format(CultureInfo.InvariantCulture, "{0},{1}", location.Latitude, location.Longitude);
            var label = string.IsNullOrEmpty(options?.Name) ? string.Empty : "(" + Uri.EscapeDataString(options.Name) + ")";
            return Open($"geo:{position}?q={position}{label}");
        }

        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options)
        {
            var address = string.Join(", ", new[] { placemark.Thoroughfare, placemark.Locality, placemark.AdminArea, placemark.CountryName }
                .Where(part => !string.IsNullOrWhiteSpace(part)));
            return Open("geo:0,0?q=" + Uri.EscapeDataString(address));
        }

        private static Task Open(string uri)
        {
            Device.OpenUri(new Uri(uri));
            return Task.CompletedTask;
        }
    }
}
