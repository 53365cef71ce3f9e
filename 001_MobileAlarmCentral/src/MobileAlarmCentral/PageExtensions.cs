namespace MobileAlarmCentral
{
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// Extends the Page class with extra functionality.
    /// </summary>
    internal static class PageExtensions
    {
        /// <summary>
        /// Display a custom message dialog with an OK button.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="message">Message content.</param>
        public static void DisplayMessage(
            this Page page,
            string message)
        {
            // Passes a null title. Like the overload it calls, it does not wait for the dialog.
            page.DisplayMessage(null, message);
        }

        /// <summary>
        /// Display a custom message dialog with an OK button.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="title">Window title.</param>
        /// <param name="message">Message content.</param>
        /// <param name="okButton">OkButton override, defaults to "Ok".</param>
        public static void DisplayMessage(
            this Page page,
            string title, string message, string okButton = null)
        {
            // Switches to the main thread, so this can be called from background code. The alert
            // task is not awaited, so the call returns before the user dismisses the dialog.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Only a null okButton falls back to the localized OK text. An empty string is
                // passed as it is.
                page.DisplayAlert(
                    title, message, okButton ?? Resx.AppResources.OK);
            });
        }

        /// <summary>
        /// Display a custom message dialog with an Ok button.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="message">Message content.</param>
        /// <returns>Gives a task for displaying a message.</returns>
        public static async Task DisplayMessageAsync(
            this Page page,
            string message)
        {
            // Awaits the dialog, unlike the void DisplayMessage, so the caller resumes only after
            // dismissal.
            await page.DisplayMessageAsync(null, message);
        }

        /// <summary>
        /// Display message for PageExtension.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="title">Message title.</param>
        /// <param name="message">Message content.</param>
        /// <returns>Gives a task for displaying a message.</returns>
        public static async Task DisplayMessageAsync(
            this Page page,
            string title, string message)
        {
            // Does not switch threads itself. It completes when the user dismisses the alert.
            await page.DisplayAlert(title, message, Resx.AppResources.OK);
        }

        /// <summary>
        /// Display a yes/no message.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="title">Window title.</param>
        /// <param name="message">Message content.</param>
        /// <param name="accept">Yes button.</param>
        /// <param name="cancel">No button.</param>
        /// <returns>Gives a task for displaying a yes/no message.</returns>
        public static async Task<bool> DisplayYesNoMessageAsync(
            this Page page,
            string title, string message, string accept, string cancel)
        {
            // Both null and empty cancel fall back to the localized Cancel text, unlike
            // DisplayMessage, which only replaces null. Returns true for accept and false for
            // cancel.
            return await page.DisplayAlert(
                title, message, accept,
                !string.IsNullOrEmpty(cancel) ?
                    cancel : Resx.AppResources.Cancel);
        }

        /// <summary>
        /// Display an action sheet.
        /// </summary>
        /// <param name="page">Page to be shown.</param>
        /// <param name="title">Action sheet title.</param>
        /// <param name="buttons">Action sheet buttons.</param>
        /// <returns>Gives a task for displaying an action sheet.</returns>
        public static async Task<string> DisplayActionSheetAsync(
            this Page page,
            string title,
            string[] buttons)
        {
            // null is the old destruction button, meaning you can not have
            // a cancel button and a destruction button.
            return await page.DisplayActionSheet(
                title, Resx.AppResources.Cancel,
                null, buttons);
        }

        /// <summary>
        /// Interface for starting pages.
        /// </summary>
        /// <param name="page">Interface page to start.</param>
        public static void Start(this Page page)
        {
            (page as IPage)?.Start();
        }

        /// <summary>
        /// Stop method for interface IPage.
        /// </summary>
        /// <param name="page">IPage.</param>
        public static void Stop(this Page page)
        {
            (page as IPage)?.Stop();
        }
    }
}
