// Stands in for Android.Widget.Toast and ToastLength (Mono.Android): a short message; Show() writes it to standard output
// as "[toast] <text>" (the screen of this host is its text output) and keeps the last one shown.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly TextView _message;

        private Toast(Context context, string text, ToastLength duration)
        {
            Duration = duration;
            var layout = new LinearLayout(context);
            _message = new TextView(context) { Id = Android.Resource.Id.Message, Text = text };
            layout.AddView(_message);
            View = layout;
        }

        /// <summary>The toast shown last.</summary>
        public static Toast LastShown { get; private set; }

        public View View { get; set; }

        public ToastLength Duration { get; }

        public string Text => _message.Text;

        public GravityFlags Gravity { get; private set; } = GravityFlags.Bottom | GravityFlags.CenterHorizontal;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;

        public void Show()
        {
            LastShown = this;
            Console.WriteLine("[toast] " + Text);
        }
    }
}
