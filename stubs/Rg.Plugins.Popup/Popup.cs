// Stands in for Rg.Plugins.Popup's Android initialiser, which 002's MainActivity calls.
namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Popups show as modal pages of Xamarin.Forms here, so nothing needs the Android context.
        /// </summary>
        public static void Init(object context)
        {
        }
    }
}
