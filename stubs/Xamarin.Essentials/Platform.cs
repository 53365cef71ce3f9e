// Stands in for Xamarin.Essentials' Android initialiser and permission-result hook, which 002's MainActivity calls (with Android types, taken here as object).
namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Nothing here needs the activity or its saved state.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
        }

        /// <summary>
        /// Permission requests are answered at once on this host (see Permissions), so none waits
        /// for this result.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, object grantResults)
        {
        }
    }
}
