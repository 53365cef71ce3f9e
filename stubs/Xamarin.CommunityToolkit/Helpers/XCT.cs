// Stands in for Xamarin.CommunityToolkit's XCT initialiser.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        /// <summary>
        /// The toolkit here needs no set-up; calling it keeps a reference to the assembly.
        /// </summary>
        public static void Init()
        {
        }
    }
}
