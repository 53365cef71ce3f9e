// Stands in for Xamarin.Essentials' Placemark: a postal address.
namespace Xamarin.Essentials
{
    public class Placemark
    {
        public string CountryName { get; set; }

        public string AdminArea { get; set; }

        public string Thoroughfare { get; set; }

        public string Locality { get; set; }
    }
}
