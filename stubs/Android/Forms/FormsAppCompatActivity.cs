// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that shows a Forms Application, its lifecycle and the back button, on the headless screen.
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using global::Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::AndroidX.AppCompat.App.AppCompatActivity
    {
        private bool _started;
        private bool _paused;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>The Forms application this activity shows.</summary>
        internal Application FormsApplication { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Puts the application's pages on the screen. The screen follows MainPage, modal pages,
        /// navigation, tabs and the flyout from then on (checked on each change it is told of and
        /// ten times a second for the rest).
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Activity, Bundle) before this");
            if (application == null)
                throw new ArgumentNullException(nameof(application));

            if (FormsApplication != null)
            {
                FormsApplication.PropertyChanged -= OnApplicationPropertyChanged;
                FormsApplication.ModalPushed -= OnModalChanged;
                FormsApplication.ModalPopped -= OnModalChanged;
            }
            Application.SetCurrentApplication(application);
            FormsApplication = application;
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.ModalPushed += OnModalChanged;
            application.ModalPopped += OnModalChanged;

            HeadlessScreen.Activity = this;
            HeadlessScreen.Update();
            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                if (HeadlessScreen.Activity != this || IsFinishing)
                    return false;
                try
                {
                    HeadlessScreen.Update();
                }
                catch (Exception e)
                {
                    // The page's own code failed (in OnAppearing, say); that failure is the main
                    // thread's, and the screen goes on following the pages.
                    var failure = ExceptionDispatchInfo.Capture(e);
                    Device.BeginInvokeOnMainThread(failure.Throw);
                }
                return true;
            });
        }

        private void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                Device.BeginInvokeOnMainThread(HeadlessScreen.Update);
        }

        private void OnModalChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(HeadlessScreen.Update);
        }

        protected override void OnResume()
        {
            base.OnResume();
            HeadlessScreen.Activity = this;
            if (FormsApplication == null)
                return;
            if (!_started)
            {
                _started = true;
                FormsApplication.SendStart();
            }
            else if (_paused)
            {
                FormsApplication.SendResume();
            }
            _paused = false;
            HeadlessScreen.Update();
        }

        protected override void OnPause()
        {
            if (FormsApplication != null && _started && !_paused)
            {
                _paused = true;
                FormsApplication.SendSleep();
            }
            base.OnPause();
        }

        /// <summary>
        /// The top modal page, then the main page, may handle the back button (a navigation
        /// page pops, a flyout closes). A modal page that doesn't is popped; otherwise the
        /// activity does what Android does, it finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var application = FormsApplication;
            if (application != null)
            {
                var modalStack = application.NavigationProxy.ModalStack;
                if (modalStack.Count > 0)
                {
                    var top = modalStack[modalStack.Count - 1];
                    if (!top.SendBackButtonPressed())
                        application.MainPage.Navigation.PopModalAsync();
                    return;
                }
                if (application.MainPage != null && application.MainPage.SendBackButtonPressed())
                    return;
            }
            base.OnBackPressed();
        }

        protected override void OnDestroy()
        {
            if (HeadlessScreen.Activity == this)
            {
                HeadlessScreen.Activity = null;
                HeadlessScreen.Update();
            }
            base.OnDestroy();
        }
    }
}
