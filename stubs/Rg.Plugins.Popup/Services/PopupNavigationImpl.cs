// Stands in for Rg.Plugins.Popup's popup navigation: popups are pushed and popped as modal pages of the app's main page, with the animation hooks around them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    internal class PopupNavigationImpl : IPopupNavigation
    {
        /// <summary>
        /// The popups shown, last on top, each with the navigation that showed it.
        /// </summary>
        private readonly List<(PopupPage Page, INavigation Navigation)> _popups = new List<(PopupPage, INavigation)>();

        public event EventHandler<PopupNavigationEventArgs> Popped;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            var navigation = Application.Current.MainPage.Navigation;
            var animation = animate ? page.Animation : null;
            animation?.Preparing(page);
            _popups.Add((page, navigation));
            await navigation.PushModalAsync(page, false);
            if (animation != null)
                await animation.Appearing(page);
            await page.AppearingAnimationEndAsync();
        }

        public async Task PopAsync(bool animate = true)
        {
            if (_popups.Count == 0)
                throw new InvalidOperationException("No popup is shown.");
            await PopAsync(_popups[_popups.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (_popups.Count > 0)
                await PopAsync(_popups[_popups.Count - 1], animate);
        }

        private async Task PopAsync((PopupPage Page, INavigation Navigation) popup, bool animate)
        {
            var page = popup.Page;
            await page.DisappearingAnimationBeginAsync();
            if (animate && page.Animation != null)
                await page.Animation.Disappearing(page);
            _popups.Remove(popup);
            // The modal pages belong to the application: once MainPage has been replaced, the
            // popup is reached through the new main page.
            var navigation = Application.Current?.MainPage?.Navigation ?? popup.Navigation;
            if (navigation.ModalStack.Contains(page))
            {
                // Modal pages come off the top only: those shown since this popup come off
                // and go back on.
                var above = new List<Page>();
                while (navigation.ModalStack.LastOrDefault() != page)
                    above.Insert(0, await navigation.PopModalAsync(false));
                await navigation.PopModalAsync(false);
                foreach (var shown in above)
                    await navigation.PushModalAsync(shown, false);
            }
            Popped?.Invoke(this, new PopupNavigationEventArgs(page));
        }
    }
}
