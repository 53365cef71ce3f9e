// Stands in for Xamarin.CommunityToolkit's ShowPopupAsync: shows a popup as a modal page through the app's navigation and returns what it was dismissed with.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static async Task<object> ShowPopupAsync(this INavigation navigation, Popup popup)
        {
            var page = new PopupHostPage(popup);
            var result = popup.Showing();
            await navigation.PushModalAsync(page, false);
            var value = await result;
            if (navigation.ModalStack.LastOrDefault() == page)
                await navigation.PopModalAsync(false);
            return value;
        }

        /// <summary>
        /// The modal page that holds a shown popup.
        /// </summary>
        private class PopupHostPage : ContentPage
        {
            private readonly Popup _popup;

            public PopupHostPage(Popup popup)
            {
                _popup = popup;
                BackgroundColor = popup.Color;
                Content = popup;
            }

            /// <summary>
            /// Back closes the popup with no result, as a tap beside it would.
            /// </summary>
            protected override bool OnBackButtonPressed()
            {
                _popup.Dismiss(null);
                return true;
            }
        }
    }
}
