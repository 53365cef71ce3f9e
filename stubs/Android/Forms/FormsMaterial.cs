// Stands in for Xamarin.Forms.FormsMaterial and the Xamarin.Forms.Material namespace (Xamarin.Forms.Visual.Material): the Material visual's renderers, of which a screen that draws no views has none.
namespace Xamarin.Forms
{
    public static class FormsMaterial
    {
        /// <summary>Registers the Material renderers; the headless screen draws no views, so there are none to register.</summary>
        public static void Init(global::Android.Content.Context context, global::Android.OS.Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms.Material
{
    /// <summary>Where the Material visual's renderers live (none here); 002's renderers import this namespace.</summary>
    internal static class MaterialRenderers
    {
    }
}
