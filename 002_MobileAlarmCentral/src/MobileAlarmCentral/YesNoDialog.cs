/*
 * Fluent wrapper around an AppCompat AlertDialog on the main activity. Calls configure a builder
 * until the first Show and then act on the shown dialog. Buttons must therefore be set before
 * Show, and OnDismissedByUser only after it. Dispose closes the dialog without running the
 * user-dismiss action.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.Widget;

namespace MobileAlarmCentral
{
    public class YesNoDialog:IDisposable
    {
        AndroidX.AppCompat.App.AlertDialog.Builder _alertDialogBuilder;
        AndroidX.AppCompat.App.AlertDialog _alertDialog;
        /// <summary>
        /// Set by Dispose so the dismiss handler can tell a dismissal from code apart from one by
        /// the user.
        /// </summary>
        bool _notDismissedByUser;

        public YesNoDialog()
        {
            _alertDialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(Droid.MainActivity._singleton);
        }

        public YesNoDialog SetTitle(string text)
        {
            // Before the first Show the text goes to the builder; afterwards it changes the live
            // dialog.
            if (_alertDialogBuilder != null)
            _alertDialogBuilder.SetTitle(text);
            else
            _alertDialog.SetTitle(text);

            return this;
        }

        public YesNoDialog SetText(string text)
        {
            if (_alertDialogBuilder != null)
                _alertDialogBuilder.SetMessage(text);
            else
                _alertDialog.SetMessage(text);
            return this;
        }

        public YesNoDialog SetYesButton(string text, Action action = null)
        {
            // Works only before the first Show, because Show clears the builder.
            _alertDialogBuilder.SetPositiveButton(text, (sender, e) => { action?.Invoke(); });
            return this;
        }

        public YesNoDialog SetNoButton(string text, Action action = null)
        {
            _alertDialogBuilder.SetNegativeButton(text, (sender, e) => { action?.Invoke(); });
            return this;
        }

        public YesNoDialog Show()
        {
            if (_alertDialogBuilder != null)
            {
                _alertDialog = _alertDialogBuilder.Show();
                // The builder is cleared so later calls act on the shown dialog, and a second Show
                // redisplays it.
                _alertDialogBuilder = null;
            }
            else
                _alertDialog.Show();
            return this;
        }
        public YesNoDialog Hide()
        {
            _alertDialog?.Hide();
            return this;
        }
        public YesNoDialog OnDismissedByUser(Action action)
        {
            // Needs a prior Show, since the dialog exists only from then on.
            _alertDialog.DismissEvent += (sender, e) => { if (!_notDismissedByUser) action(); };
            return this;
        }
        public void Dispose()
        {
            // The flag is set before Dismiss so the dismiss handler skips the user action.
            _notDismissedByUser = true;
            _alertDialog?.Dismiss();
        }
    }
}
