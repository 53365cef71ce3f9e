using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MobileAlarmCentral;
using Rg.Plugins.Popup.Services;

namespace MobileAlarmCentral
{
    public class AlarmRejectedViewModel : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmRejectedViewModel"/> class.
        /// </summary>
        public AlarmRejectedViewModel()
        {
            // Starts the two-second auto-close as soon as the notice is created; cancelling the
            // token stops it.
            Task.Run(CloseAsync);
        }

        /// <summary>
        /// Gets the command for when the person taps the set unavailable button.
        /// </summary>
        /// <value>The set unavailable command.</value>
        public Command ShowSetUnavailableCommand => new Command(async () =>
        {
            // Disallow multiple clicks.
            if (IsLoading) return;

            IsLoading = true;
            // Cancels the pending auto-close so it cannot pop the modal a second time after this
            // manual navigation.
            CancellationTokenSource?.Cancel();
            
            MenuPage.MenuViewModel?.Init(typeof(UnavailableModePage));
            await UIUtils.NavigationPopModalAsync(this.Navigation);

            IsLoading = false;
        });

        /// <summary>
        /// Close this modal view to show the alarms.
        /// </summary>
        private async Task CloseAsync()
        {
            try
            {
                // Cancellation throws here and is caught below, so nothing after the delay runs.
                await Task.Delay(2000, this.CancellationTokenSource.Token).ConfigureAwait(false);

                // Display for 2 seconds then go back to the alarms.

                // Disallow multiple clicks.
                if (IsLoading) return;

                IsLoading = true;

                // The delay resumed off the UI thread, so menu and navigation changes are sent
                // back to the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    MenuPage.MenuViewModel?.Init(typeof(AlarmsPage), true);
                    await UIUtils.NavigationPopModalAsync(this.Navigation);

                    IsLoading = false;
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
