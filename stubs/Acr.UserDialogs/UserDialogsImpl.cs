// Stands in for Acr.UserDialogs' dialogs: a toast shows as an alert on the page that is on screen.
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    internal class UserDialogsImpl : IUserDialogs
    {
        /// <summary>
        /// Shown from the main thread and not waited for, as a toast does not hold up its caller.
        /// </summary>
        public void Toast(string message)
        {
            Device.BeginInvokeOnMainThread(() => Application.Current?.MainPage?.DisplayAlert(null, message, "OK"));
        }
    }
}
