/*
 * Launcher activity shown with the splash theme. On creation it opens MainActivity and finishes
 * itself, so it is never kept in the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;

namespace MobileAlarmCentral.Droid
{
    [Activity(Label = "@string/app_name", Icon = "@mipmap/ic_launcher", RoundIcon = "@mipmap/ic_launcher_round", Theme = "@style/Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Intent startupIntent = new Intent(global::Android.App.Application.Context, typeof(MainActivity));
            // ClearTop with SingleTop reuses a running MainActivity and removes the activities
            // above it, instead of stacking a new copy.
            startupIntent.AddFlags(ActivityFlags.ClearTop);
            startupIntent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(startupIntent);
            // Finishing right after StartActivity removes the splash, and NoHistory also keeps it
            // out of the history.
            Finish();
        }

        /// <summary>
        /// The back button is ignored while the splash is showing.
        /// </summary>
        public override void OnBackPressed()
        {
            // do nothing
        }
    }
}
