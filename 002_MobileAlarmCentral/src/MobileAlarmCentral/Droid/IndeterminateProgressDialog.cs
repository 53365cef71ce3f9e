/*
 * Android implementation of the shared progress dialog, registered with the Xamarin.Forms
 * dependency service, that shows a custom layout with a title inside an AppCompat alert dialog.
 * Init builds the dialog on the main activity and must run before any other member, since they all
 * use the built dialog or title view. Cancel marks a cancel as programmatic, so the handler added
 * by OnCanceledByUser fires only for user cancels.
 */
using System;
using AndroidX.AppCompat.App;
using Android.Widget;
using MobileAlarmCentral.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(IndeterminateProgressDialog))]
// ReSharper disable once CheckNamespace
namespace MobileAlarmCentral.Droid
{
    // ReSharper disable once UnusedType.Global
    public class IndeterminateProgressDialog : IIndeterminateProgressDialog
    {
        private AndroidX.AppCompat.App.AlertDialog.Builder _alertDialogBuilder;
        private AndroidX.AppCompat.App.AlertDialog _alertDialog;
        private TextView _title;
        private bool _notCanceledByUser;

        public void Init(bool indeterminate = true)
        {
            var view = MainActivity._singleton.LayoutInflater.Inflate(Resource.Layout.IndeterminateProgressDialog, null);
            _title = view.FindViewById<TextView>(Resource.Id.TitleTextView);
            _alertDialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(MainActivity._singleton);
            // Back-button cancelling is allowed only for an indeterminate dialog, and touches
            // outside never cancel it.
            _alertDialogBuilder.SetCancelable(indeterminate);
            _alertDialogBuilder.SetView(view);
            _alertDialog = _alertDialogBuilder.Create();
            _alertDialog.SetCanceledOnTouchOutside(false);
        }

        public void SetText(string text)
        {
            _title.Text = text;
        }

        public void Show()
        {
            // Showing is skipped while the activity is finishing, and any exception from Show is
            // ignored.
            if (!MainActivity._singleton.IsFinishing)
            {
                try
                {
                    _alertDialog.Show();
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public void Hide()
        {
            _alertDialog.Hide();
        }

        public void OnCanceledByUser(Action action)
        {
            _alertDialog.CancelEvent += (sender, e) =>
            {
                // The flag is never reset, so once Cancel has run, later cancels by any path also
                // skip the action.
                if (!_notCanceledByUser)
                {
                    action?.Invoke();
                }
            };
        }

        public void Cancel()
        {
            _notCanceledByUser = true;
            _alertDialog.Cancel();
        }

        public void Dispose()
        {
            try
            {
                // Dismisses only a visible dialog; a hidden one is left as is.
                if (_alertDialog != null && _alertDialog.IsShowing)
                {
                    _alertDialog.Dismiss();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
