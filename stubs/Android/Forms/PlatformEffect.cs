// Stands in for Xamarin.Forms.Platform.Android.PlatformEffect: an effect whose Container and Control are Android views.
namespace Xamarin.Forms.Platform.Android
{
    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View>
    {
    }
}
