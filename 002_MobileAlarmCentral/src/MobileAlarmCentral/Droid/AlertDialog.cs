/*
 * Shows a titled message with one neutral button through AppCompat's AlertDialog. Init makes the
 * builder on MainActivity._singleton and must run first, because the setters and Show all use that
 * builder. Show then creates a new dialog from whatever the builder holds at that moment.
 */
using System;
using Android.Content;

// ReSharper disable once CheckNamespace
namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// A message with one neutral button on the current activity, built with AppCompat's AlertDialog.
    /// </summary>
    public class AlertDialog
    {
        private AndroidX.AppCompat.App.AlertDialog.Builder _alertDialogBuilder;
        private AndroidX.AppCompat.App.AlertDialog _alertDialog;

        public void Init()
        {
            _alertDialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(MainActivity._singleton);
        }

        public void SetTitle(string text)
        {
            _alertDialogBuilder.SetTitle(text);
        }

        public void SetText(string text)
        {
            _alertDialogBuilder.SetMessage(text);
        }

        public void SetNeutralButton(string text, Action action = null)
        {
            _alertDialogBuilder.SetNeutralButton(text, (sender, e) => action?.Invoke());
        }

        public void Show()
        {
            // While the activity is finishing, the message is dropped, not kept for later.
            if (!MainActivity._singleton.IsFinishing)
            {
                _alertDialog = _alertDialogBuilder.Create();
                _alertDialog.Show();
            }
        }
    }
}
