// Stands in for Xamarin.Essentials' MapLaunchOptions: what the map shows with the place.
namespace Xamarin.Essentials
{
    public class MapLaunchOptions
    {
        /// <summary>
        /// The place's label on the map.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// How the user travels there; a map address carries no travel mode, so the map app asks.
        /// </summary>
        public NavigationMode NavigationMode { get; set; }
    }

    public enum NavigationMode
    {
        None,
        Driving
    }
}
