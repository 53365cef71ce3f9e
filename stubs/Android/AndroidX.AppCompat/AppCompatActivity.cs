// Stands in for AndroidX.AppCompat.App.AppCompatActivity and AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat).
using Android.Content;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only stored; the real Toolbar also displays it.
        /// </summary>
        public string Title { get; set; }
    }
}
