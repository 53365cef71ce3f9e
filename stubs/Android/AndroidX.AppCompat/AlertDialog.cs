// Stands in for AndroidX.AppCompat.App.AlertDialog (+Builder) and AppCompatDialog (Xamarin.AndroidX.AppCompat):
// a title, a message, an optional view and up to three buttons; a button's click runs its handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context)
        {
        }
    }

    public class AlertDialog : AppCompatDialog
    {
        private readonly Dictionary<DialogButtonType, Button> _buttons = new Dictionary<DialogButtonType, Button>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public View View { get; private set; }

        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        /// <summary>The button of that type (DialogButtonType cast to int), or null when the dialog has none.</summary>
        public Button GetButton(int whichButton) => _buttons.TryGetValue((DialogButtonType)whichButton, out var button) ? button : null;

        private void AddButton(DialogButtonType type, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            // Here the handler runs and the dialog closes synchronously within the click, whereas
            // Android's AlertController posts both to the main looper as messages.
            button.Click += (sender, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs((int)type));
                Dismiss();
            };
            _buttons[type] = button;
        }

        /// <summary>
        /// Gives the title and message, unlike Android's dialog, whose ToString is the default
        /// object text.
        /// </summary>
        public override string ToString() => $"{Title}: {Message}";

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly List<(DialogButtonType Type, string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)>();
            private string _title;
            private string _message;
            private View _view;
            private bool _cancelable = true;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                _view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text, handler);

            private Builder SetButton(DialogButtonType type, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.RemoveAll(b => b.Type == type);
                _buttons.Add((type, text, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context) { Title = _title, Message = _message, View = _view };
                dialog.SetCancelable(_cancelable);
                foreach (var button in _buttons) dialog.AddButton(button.Type, button.Text, button.Handler);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
