// Stands in for Rg.Plugins.Popup's IPopupNavigation: the popup stack that the app pushes to and pops from.
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        /// <summary>
        /// Raised after a popup has been taken off the screen.
        /// </summary>
        event EventHandler<PopupNavigationEventArgs> Popped;

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }
}
