// Stands in for Android.App.Activity and Android.Views.ContextThemeWrapper (Mono.Android).
// The host drives the lifecycle through the Perform* methods (Android's activity thread does the same);
// StartActivity goes to Application.ActivityStarter and Finish to Application.ActivityFinisher.
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
    }
}

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        private LayoutInflater _layoutInflater;

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public Window Window { get; } = new Window();

        public Android.Media.Stream VolumeControlStream { get; set; } = Android.Media.Stream.Music;

        public LayoutInflater LayoutInflater => _layoutInflater ??= new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Application.ActivityFinisher?.Invoke(this);
        }

        /// <summary>Runs the action at once on the main thread, else posts it to the main thread.</summary>
        public void RunOnUiThread(Action action)
        {
            var main = Application.MainThread;
            if (main == null || SynchronizationContext.Current == main)
                action();
            else
                main.Post(_ => action(), null);
        }

        /// <summary>Grants the permissions (the host machine grants what the app asks) and answers the activity's callback.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            for (int i = 0; i < permissions.Length; i++)
            {
                GrantPermission(permissions[i]);
                results[i] = Permission.Granted;
            }
            OnRequestPermissionsResult(requestCode, permissions, results);
        }

        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public void PerformResume() => OnResume();

        public void PerformPause() => OnPause();

        public void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        public void PerformDestroy()
        {
            OnDestroy();
            IsDestroyed = true;
        }
    }
}
