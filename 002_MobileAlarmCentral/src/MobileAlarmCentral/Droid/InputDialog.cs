/*
 * Wraps an AndroidX AlertDialog holding a numeric field limited to 8 characters, whose positive
 * button is enabled only when the trimmed text is exactly 8 long. Init must run first, since it
 * creates the builder and the field. SetYesButton and SetNoButton only work before Show, because
 * Show builds the dialog and clears the builder; after that, SetTitle and SetText go to the live
 * dialog instead. Dispose marks the close as programmatic, so the callback registered through
 * OnDismissedByUser is skipped.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;
using static Android.Resource;

namespace MobileAlarmCentral.Droid
{
    public class InputDialog : IInputDialog, IDisposable
    {
        private AndroidX.AppCompat.App.AlertDialog.Builder _alertDialogBuilder;
        private AndroidX.AppCompat.App.AlertDialog _alertDialog;
        /// <summary>
        /// Set only by Dispose, so the dismiss handler can tell a programmatic close from one by
        /// the user.
        /// </summary>
        private bool _notDismissedByUser;

        public EditText Input;
        public void Init()
        {
            _alertDialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(MainActivity._singleton);
            // Set up the input
            Input = new EditText(MainActivity._singleton);

            // Specify the type of input expected
            Input.InputType = InputTypes.ClassNumber;
            Input.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(8) });
            // The field starts unfocusable; the click handler below makes it focusable after the
            // first tap.
            Input.Focusable = false;
            Input.FocusableInTouchMode = false;
            Input.Click += (e, s) =>
            {
                Input.FocusableInTouchMode = true;
                Input.Focusable = true;
            };

            var alertLayout = new FrameLayout(MainActivity._singleton);
            var textViewParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.WrapContent) { LeftMargin = 20, RightMargin = 20 };
            Input.LayoutParameters = textViewParams;
            alertLayout.AddView(Input);

            _alertDialogBuilder.SetView(alertLayout);
        }

        public void SetTitle(string text)
        {
            // A null builder means Show has already run, so the change goes to the built dialog.
            if (_alertDialogBuilder != null)
            {
                _alertDialogBuilder.SetTitle(text);
            }
            else
            {
                _alertDialog.SetTitle(text);
            }
        }
        public void SetText(string text)
        {
            if (_alertDialogBuilder != null)
            {
                _alertDialogBuilder.SetMessage(text);
            }
            else
            {
                _alertDialog.SetMessage(text);
            }
        }
        public void SetValue(string textValue)
        {
            Input.Text = textValue;
        }

        public void SetYesButton(string text, Guid id, Action<string,Guid> action = null)
        {
            // The callback receives the field's text at the time of the click, together with the
            // id passed here.
            _alertDialogBuilder.SetPositiveButton(text, (sender, e) =>
            {
                action?.Invoke(Input.Text, id);
            });
        }
        public void SetNoButton(string text, Action action = null)
        {
            _alertDialogBuilder.SetNegativeButton(text, (sender, e) =>
            {
                action?.Invoke();
            });
        }

        public void Show()
        {
            if (_alertDialogBuilder != null)
            {
                // Show on the builder both creates and displays the dialog; clearing the builder
                // switches the setters over to the dialog.
                _alertDialog = _alertDialogBuilder.Show();
                _alertDialogBuilder = null;
            }
            else
            {
                _alertDialog.Show();
            }
            
            // This lookup follows Show because the dialog's buttons exist only once it has been
            // shown.
            var positiveButton = _alertDialog.GetButton((int)DialogButtonType.Positive);

            // Each call to Show adds another handler. For example, text "1234567" (7 chars) keeps
            // the button disabled, and "12345678" enables it.
            Input.AfterTextChanged += (e, s) => positiveButton.Enabled = (Input.Text.Trim().Length == 8);
            positiveButton.Enabled = (Input.Text.Trim().Length == 8);
        }


        public void Hide()
        {            
            _alertDialog?.Hide();
        }
        public void OnDismissedByUser(Action action)
        {
            // Requires Show to have run, since _alertDialog is null before that.
            _alertDialog.DismissEvent += (sender, e) =>
            {
                if (!_notDismissedByUser)
                {
                    action();
                }
            };
        }
        public void Dispose()
        {
            // Set before Dismiss so the DismissEvent handler sees it and skips the user callback.
            _notDismissedByUser = true;
            _alertDialog?.Dismiss();
        }
    }
}
