/*
 * Implements IToast with Android toasts. The long alert is centred and drawn white on black when
 * the toast still exposes its view; the short alert uses the system default style.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using MobileAlarmCentral.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(NativeToast))]
namespace MobileAlarmCentral.Droid
{
    public class NativeToast : IToast
    {
        public void LongAlert(string message)
        {
            var toast = Toast.MakeText(Application.Context, message, ToastLength.Long);
            var view = toast.View;
            // For text toasts in apps targeting Android 11 and later the View is null, so only
            // centring and showing apply.
            if (view != null)
            {
                view.SetBackgroundColor(Color.Black);
                var text = (TextView)view.FindViewById(Android.Resource.Id.Message);
                text.SetTextColor(Color.White);
            }
            toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
            toast.Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }
    }
}
