// Stands in for Android.Views.Window (Mono.Android): the activity's window; keeps the status-bar colour.
namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        public Android.Graphics.Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            StatusBarColor = color;
        }
    }
}
