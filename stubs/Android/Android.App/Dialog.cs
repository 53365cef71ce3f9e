// Stands in for Android.App.Dialog, Android.Content.IDialogInterface, DialogClickEventArgs and DialogButtonType (Mono.Android).
// A shown dialog is listed in Dialog.Showing until it is hidden, dismissed or cancelled, so the host can print it and tap its buttons.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Content
{
    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1,
    }

    public interface IDialogInterface
    {
        void Cancel();

        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> ShowingDialogs = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>The dialogs now on screen, oldest first.</summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (ShowingDialogs) return ShowingDialogs.ToArray();
            }
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public bool CanceledOnTouchOutside { get; private set; } = true;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            lock (ShowingDialogs) ShowingDialogs.Add(this);
        }

        public void Hide()
        {
            IsShowing = false;
            lock (ShowingDialogs) ShowingDialogs.Remove(this);
        }

        public void Dismiss()
        {
            bool wasShowing;
            lock (ShowingDialogs) wasShowing = ShowingDialogs.Remove(this);
            IsShowing = false;
            // DismissEvent fires synchronously here; Android posts its dismiss callback to the
            // dialog's handler.
            if (wasShowing) DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            // CancelEvent fires synchronously on every call, even when the dialog is not showing;
            // Android sends its cancel callback only once per showing, posted to the handler.
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }
}
