// Stands in for Xamarin.CommunityToolkit's UI.Views.Options namespace, which ServiceRecipientViewModel imports without using a type of it.
namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    internal static class OptionsNamespace
    {
    }
}
