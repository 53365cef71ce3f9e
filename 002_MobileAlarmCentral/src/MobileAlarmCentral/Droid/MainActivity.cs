/*
 * Main Xamarin.Forms activity. OnCreate sets up the UI plugins, loads App, and reads the system
 * proxy. The rest of the class runs SIP calling. RegisterSipAsync fetches the SIP device, saves
 * it, initializes SipManager on the UI thread, hooks the manager's events and registers.
 * Registration-state events schedule up to three delayed retries, and incoming invites are
 * forwarded through MessagingCenter. StartReconnectSip, ReconnectSipAsync and StopReconnectSip
 * share a semaphore, a running flag and one cancellation source, so that only one reconnect runs
 * at a time.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using Veltelio;
using EvneRex;
using EvneRex.PortSip;
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin;
using Xamarin.Forms;

namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// The activity handles screen-size and orientation changes itself, so rotating the device does
    /// not recreate it.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Set on each OnCreate, so it refers to the most recently created instance.
        /// </summary>
        internal static MainActivity _singleton;

        /// <summary>
        /// OnSipManagerRegistrationStateChanged stops scheduling retries once
        /// _registerSipFailedAttempts reaches this count.
        /// </summary>
        private const int RegisterSipFailedMaxAttempts = 3;
        private SipManager _sipManager;
        private SipDevice _sipDevice;
        /// <summary>
        /// AskForSipPermission checks both entries by index, so this order and length must stay in
        /// step with it.
        /// </summary>
        private readonly string[] SipPermissions =
        {
            Android.Manifest.Permission.RecordAudio,
            Android.Manifest.Permission.Camera
        };

        /// <summary>
        /// Needed for Forcing Registration
        /// </summary>
        private readonly SemaphoreSlim _reconnectSipSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// True while ReconnectSipAsync is unregistering and registering. It is checked before and
        /// after taking the semaphore so overlapping reconnects return early.
        /// </summary>
        private bool _reconnectSipIsRunning = false;
        /// <summary>
        /// Non-null while a cancelable reconnect is waiting. StopReconnectSip cancels it, and
        /// ReconnectSipAsync disposes it when it finishes.
        /// </summary>
        private CancellationTokenSource _reconnectSipCancellationTokenSource = null;
        /// <summary>
        /// Counts retries after failed registrations. A Connected state resets it, and so does
        /// StartReconnectSip unless told not to.
        /// </summary>
        private int _registerSipFailedAttempts = 0;

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate so the Forms activity builds its tab bar and toolbar from
            // these layouts.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            _singleton = this;

            // Plugins and Forms are initialized before LoadApplication, so pages created by App
            // can use them.
            Xamarin.Essentials.Platform.Init(this, bundle);
            Rg.Plugins.Popup.Popup.Init(this);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);

            Xamarin.Forms.FormsMaterial.Init(this, bundle);
            Xamarin.Forms.Forms.Init(this, bundle);

            Acr.UserDialogs.UserDialogs.Init(this);

            LoadApplication(new App());

            // set the background for status bar
            this.Window.SetStatusBarColor(new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));

            // fixes an issue that the incoming call ring tone would not play when either the video or audio to call has been played due to the volume
            // control stream has changed and set to STREAM_VOICE_CALL and the AudioManager uses it.
            VolumeControlStream = global::Android.Media.Stream.Music;

            // registers an event to catch unhandled exceptions.
            AppDomain.CurrentDomain.UnhandledException += LoggingHelper.CurrentDomainOnUnhandledException;
            // If Play Services is missing and the error is not user-resolvable, the activity
            // finishes. OnCreate still goes on to initialize Firebase in every case.
            IsPlayServicesAvailable();
            Firebase.FirebaseApp.InitializeApp(this);

            // Copies the JVM proxy settings for App to use. Each value is null when that property
            // is not set.
            App.ProxyHost = Java.Lang.JavaSystem.GetProperty("http.proxyHost");
            App.ProxyPort = Java.Lang.JavaSystem.GetProperty("http.proxyPort");
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Passes results to Xamarin.Essentials so its pending permission requests complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Returns true only on ConnectionResult.Success. Resolvable errors are only logged.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                if (Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Console.WriteLine(Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                {
                    Console.WriteLine("This device is not supported");
                    this.Finish();
                }
                return false;
            }
            else
            {
                Console.WriteLine("Google Play Services is available.");
                return true;
            }
        }

        private async Task LoadSipDeviceAsync()
        {
            Logger.Debug($"AutomationActivity {nameof(LoadSipDeviceAsync)}", DebugOptions.AutomationActivity);

            // Cleared first, so a failed or empty config fetch leaves null and RegisterSipAsync
            // stops.
            _sipDevice = null;

            try
            {
                var deviceConfig = await App.Token.GetDeviceConfigAsync();
                _sipDevice = deviceConfig?.SipDevice;
            }
            catch (Java.Lang.Exception ex)
            {
                // A Java exception from the fetch is logged and leaves _sipDevice null.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Requests both permissions with request code 0 if either is missing. It does not wait for
        /// the answer, so registration goes ahead either way.
        /// </summary>
        private void AskForSipPermission()
        {
            if (ContextCompat.CheckSelfPermission(this, SipPermissions[0]) != Permission.Granted ||
                ContextCompat.CheckSelfPermission(this, SipPermissions[1]) != Permission.Granted)
            {
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this, SipPermissions, 0);
            }
        }

        public static bool IsFinishingOrDestroyed(Android.App.Activity activity)
        {
            // A null activity counts as finished. IsDestroyed is checked only on API 17 and later.
            if (activity == null) return true;
            else if (activity.IsFinishing) return true;
            else if ((int)Android.OS.Build.VERSION.SdkInt >= 17 && activity.IsDestroyed) return true;
            else return false;
        }

        public void InitSip()
        {
            SipManager.Initialize();
            _sipManager = SipManager.Instance;
        }

        /// <summary>
        /// Registers only when a token exists, the activity is alive and the device is connected.
        /// It also stops when no SIP device can be loaded.
        /// </summary>
        private async Task RegisterSipAsync()
        {
            bool isEnabled = App.Token != null && !MainActivity.IsFinishingOrDestroyed(this) && Utils.IsConnected();
            if (!isEnabled)
            {
                Logger.Debug($"AutomationActivity {nameof(RegisterSipAsync)}: {nameof(isEnabled)} = {string.Empty + isEnabled}", DebugOptions.AutomationActivity);
                return;
            }

            await LoadSipDeviceAsync().ConfigureAwait(false);
            Logger.Debug($"AutomationActivity {nameof(RegisterSipAsync)}: {nameof(isEnabled)} = {string.Empty + isEnabled}, {nameof(_sipDevice)} = {SipManager.SipDeviceToString(_sipDevice)}", DebugOptions.AutomationActivity);

            if (_sipDevice == null) return;

            AskForSipPermission();
            await SecureStorageHelper.SaveSipDeviceAsync(_sipDevice).ConfigureAwait(false);

            // RunContinuationsAsynchronously makes the await below resume off the UI thread, not
            // inline inside the UI callback.
            var initSipCompleted = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            RunOnUiThread(() =>
            {
                try
                {
                    InitSip();
                    initSipCompleted.SetResult(true);
                }
                catch (Exception ex)
                {
                    // An exception from InitSip is passed to the awaiting code, so
                    // RegisterSipAsync fails instead of going on without a manager.
                    initSipCompleted.SetException(ex);
                }
            });
            await initSipCompleted.Task.ConfigureAwait(false);

            // Subscribes after InitSip so the handlers attach to the instance now held in
            // _sipManager.
            SubscribeToSipEvents();
            _sipManager.Register(_sipDevice);
        }

        public void UnregisterSip()
        {
            Logger.Debug($"AutomationActivity {nameof(UnregisterSip)}", DebugOptions.AutomationActivity);

            // Handlers are removed before Destroy so events from the destroyed manager no longer
            // reach this activity.
            UnsubscribeFromSipEvents();
            _sipManager?.Destroy();
            _sipManager = null;

            // Clearing stored SIP data, resetting calls and deleting the server-side device runs
            // in the background. Every exception there is swallowed.
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    bool isSipDeviceExists = await SecureStorageHelper.IsSipDeviceExists().ConfigureAwait(false);
                    SecureStorageHelper.RemoveSipData();
                    CallManager.Instance.ResetAll();
                    if (App.Token != null)
                    {
                        await App.Token.DeleteSipDeviceAsync(CancellationToken.None).ConfigureAwait(false);
                    }
                }
                catch { }
            });
        }

        public void AnswerCall(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio)
        {
            MediaHelper.StopPlayCallSound();

            // A session id above -1 is looked up directly. Any other value answers whichever
            // incoming call CallManager finds.
            Session currentSession = sessionId > -1 ? CallManager.Instance.FindSessionBySessionID(sessionId) : CallManager.Instance.FindIncomingCall();
            Logger.Debug($"CallActivity {nameof(AnswerCall)}: {nameof(sessionId)} = {sessionId}, {nameof(muteIncomingAudio)} = {muteIncomingAudio}, {nameof(muteOutgoingAudio)} = {muteOutgoingAudio}, _sessionId = {sessionId}, session = {Session.ToString(currentSession)}", DebugOptions.AutomationActivity);

            // Answers only a known, non-idle session with a valid id, and passes only the
            // outgoing-mute flag to the manager.
            if (currentSession != null && !currentSession.IsIdle && currentSession.SessionID > -1)
            {
                _sipManager.AnswerCall(currentSession.SessionID, muteOutgoingAudio);
            }
        }

        private void OnSipManagerInviteIncoming(object sender, long e)
        {
            Logger.Debug($"AutomationActivity {nameof(OnSipManagerInviteIncoming)}: isPaused = {HealthcareClient.IsSleeping}, {nameof(_sipManager.HasIncomingCall)} = {_sipManager.HasIncomingCall}", DebugOptions.AutomationActivity);

            // Stops a pending reconnect, which would otherwise unregister the manager during the
            // call.
            StopReconnectSip();

            // Only the first invite is forwarded. HasIncomingCall also makes StartReconnectSip
            // return early while a call is pending.
            if (_sipManager.HasIncomingCall)
                return;

            _sipManager.HasIncomingCall = true;
            AskForSipPermission();
            Xamarin.Forms.MessagingCenter.Send(sender, Utils.SipInviteIncoming, e);
        }

        private void OnSipManagerInviteAnswered(object sender, long e)
        {
            Xamarin.Forms.MessagingCenter.Send<object, long>(this, Utils.SipInviteAnswered, e);
        }

        private void OnSipManagerInviteClosed(object sender, EventArgs e)
        {
            Logger.Debug($"AutomationActivity {nameof(OnSipManagerInviteClosed)}: {nameof(_sipManager.HasIncomingCall)} = {_sipManager.HasIncomingCall}", DebugOptions.AutomationActivity);

            MediaHelper.StopPlayCallSound();
            Xamarin.Forms.MessagingCenter.Send<object>(this, Utils.SipInviteClosed);
        }

        private void OnSipManagerRegistrationStateChanged(object sender, int e)
        {
            // While the app is exiting, state changes are only logged and never trigger a retry.
            bool loggingOut = MobileAlarmCentral.App.IsExiting;

            if (loggingOut)
            {
                Logger.Debug($"AutomationActivity {nameof(OnSipManagerRegistrationStateChanged)}: {nameof(loggingOut)} = {loggingOut}, {nameof(_sipManager.RegistrationState)} = {_sipManager?.RegistrationState}", DebugOptions.AutomationActivity);
            }
            else if (_sipManager?.RegistrationState == SipRegistrationState.Connected)
            {
                Logger.Debug($"AutomationActivity {nameof(OnSipManagerRegistrationStateChanged)}: {nameof(loggingOut)} = {loggingOut}, {nameof(_sipManager.RegistrationState)} = {_sipManager?.RegistrationState}", DebugOptions.AutomationActivity);

                // A successful registration restores the full set of retries.
                _registerSipFailedAttempts = 0;
            }
            else if (_sipManager?.RegistrationState == SipRegistrationState.Disconnected && e != 0 && _registerSipFailedAttempts < RegisterSipFailedMaxAttempts)
            {
                Logger.Debug($"AutomationActivity {nameof(OnSipManagerRegistrationStateChanged)}: {nameof(loggingOut)} = {loggingOut}, {nameof(_sipManager.RegistrationState)} = {_sipManager?.RegistrationState}, {nameof(_registerSipFailedAttempts)} = {_registerSipFailedAttempts}", DebugOptions.AutomationActivity);
                _registerSipFailedAttempts++;
                // The delay is a random 10 to 59 seconds, because Next excludes 60. With
                // resetFailedAttempts false the count carries over, so three Disconnected events
                // with a nonzero e schedule retries at counts 1, 2 and 3, and a fourth is only
                // logged. These retries cannot be cancelled, so StopReconnectSip does not cut
                // their delay short.
                StartReconnectSip(millisecondsDelay: _random.Next(10, 60) * 1000, resetFailedAttempts: false);
            }
            else
            {
                Logger.Debug($"AutomationActivity {nameof(OnSipManagerRegistrationStateChanged)}: {nameof(loggingOut)} = {loggingOut}, {nameof(_sipManager.RegistrationState)} = {_sipManager?.RegistrationState}", DebugOptions.AutomationActivity);
            }
        }

        private void SubscribeToSipEvents()
        {
            // Removing the handlers first keeps repeated registrations from attaching each handler
            // twice.
            UnsubscribeFromSipEvents();

            Logger.Debug($"AutomationActivity {nameof(SubscribeToSipEvents)}: {nameof(_sipManager)} = {_sipManager}", DebugOptions.AutomationActivity);
            if (_sipManager != null)
            {
                _sipManager.RegistrationStateChanged += OnSipManagerRegistrationStateChanged;
                _sipManager.InviteIncoming += OnSipManagerInviteIncoming;
                _sipManager.InviteAnswered += OnSipManagerInviteAnswered;
                _sipManager.InviteClosed += OnSipManagerInviteClosed;
            }
        }

        private void UnsubscribeFromSipEvents()
        {
            Logger.Debug($"AutomationActivity {nameof(UnsubscribeFromSipEvents)}: {nameof(_sipManager)} = {_sipManager}", DebugOptions.AutomationActivity);
            if (_sipManager != null)
            {
                _sipManager.RegistrationStateChanged -= OnSipManagerRegistrationStateChanged;
                _sipManager.InviteIncoming -= OnSipManagerInviteIncoming;
                _sipManager.InviteAnswered -= OnSipManagerInviteAnswered;
                _sipManager.InviteClosed -= OnSipManagerInviteClosed;
            }
        }

        /// <summary>
        /// Waits for the delay, then unregisters and registers again while holding the semaphore. A
        /// cancelable wait ends early without reconnecting if StopReconnectSip cancels it.
        /// </summary>
        private async Task ReconnectSipAsync(int millisecondsDelay, bool cancelable)
        {
            Logger.Debug($"AutomationActivity {nameof(ReconnectSipAsync)}: {nameof(millisecondsDelay)} = {millisecondsDelay}, {nameof(cancelable)} = {cancelable}, {nameof(_reconnectSipIsRunning)} = {_reconnectSipIsRunning}, {nameof(_reconnectSipCancellationTokenSource)} = {_reconnectSipCancellationTokenSource}", DebugOptions.AutomationActivity);

            if (_reconnectSipIsRunning) return;

            // Remembers which cancellation source this run owns, so only that one is disposed at
            // the end.
            var cancellationTokenSource = cancelable ? _reconnectSipCancellationTokenSource : null;

            if (millisecondsDelay > 0)
            {
                if (cancelable)
                {
                    try
                    {
                        // Returns if StopReconnectSip has already removed the source before the
                        // wait begins.
                        if (_reconnectSipCancellationTokenSource == null) return;
                        await Task.Delay(millisecondsDelay, _reconnectSipCancellationTokenSource.Token).ConfigureAwait(false);
                    }
                    catch { return; }
                }
                else
                {
                    try { await Task.Delay(millisecondsDelay).ConfigureAwait(false); } catch { }
                }
            }

            if (_reconnectSipIsRunning) return;

            // This is a blocking wait, and it is held through the whole RegisterSipAsync call.
            // StartReconnectSip and StopReconnectSip block until registration finishes.
            _reconnectSipSemaphore.Wait();
            try
            {
                if (_reconnectSipIsRunning) return;
                _reconnectSipIsRunning = true;
                // Drops the current registration. RegisterSipAsync then initializes SipManager
                // again and registers.
                _sipManager?.Unregister();
                await RegisterSipAsync().ConfigureAwait(false);
            }
            finally
            {
                _reconnectSipIsRunning = false;
                // Disposes the source only if the field still points to the one this run captured,
                // so a newer source made later is left alone.
                if (cancellationTokenSource != null && _reconnectSipCancellationTokenSource == cancellationTokenSource)
                {
                    _reconnectSipCancellationTokenSource.Dispose();
                    _reconnectSipCancellationTokenSource = null;
                }
                _reconnectSipSemaphore.Release();
            }
        }

        /// <summary>
        /// Starts ReconnectSipAsync on the thread pool unless reconnecting is disabled or a call is
        /// pending. For cancelable requests, one that arrives while another cancelable wait is
        /// active is skipped. It does this by turning ReconnectIsEnabled off for the check at 740,
        /// then back on.
        /// </summary>
        public void StartReconnectSip(int millisecondsDelay = 0, bool cancelable = false, bool resetFailedAttempts = true)
        {
            if (_sipManager == null) return;

            Logger.Debug($"AutomationActivity {nameof(StartReconnectSip)}: {nameof(millisecondsDelay)} = {millisecondsDelay}, {nameof(cancelable)} = {cancelable}, {nameof(resetFailedAttempts)} = {resetFailedAttempts}, {nameof(_sipManager.ReconnectIsEnabled)} = {_sipManager.ReconnectIsEnabled}, {nameof(_sipManager.HasIncomingCall)} = {_sipManager.HasIncomingCall}, {nameof(_reconnectSipCancellationTokenSource)} = {_reconnectSipCancellationTokenSource}", DebugOptions.AutomationActivity);

            // Checked before and after taking the semaphore, because StopReconnectSip or an
            // incoming invite may change these flags while this call waits.
            if (!_sipManager.ReconnectIsEnabled || _sipManager.HasIncomingCall) return;

            _reconnectSipSemaphore.Wait();
            try
            {
                if (!_sipManager.ReconnectIsEnabled || _sipManager.HasIncomingCall) return;

                if (cancelable)
                {
                    // For example, a first cancelable call creates the source and starts a
                    // reconnect. A second call, made while the first is still waiting, finds the
                    // source and only sets the flag false, so it starts nothing.
                    if (_reconnectSipCancellationTokenSource == null)
                        _reconnectSipCancellationTokenSource = new CancellationTokenSource();
                    else
                        _sipManager.ReconnectIsEnabled = false;
                }

                if (_sipManager.ReconnectIsEnabled)
                {
                    if (resetFailedAttempts) _registerSipFailedAttempts = 0;
                    Task.Run(() => ReconnectSipAsync(millisecondsDelay, cancelable).ConfigureAwait(false));
                }

                // Turns reconnecting back on after the temporary disable above.
                _sipManager.ReconnectIsEnabled = true;
            }
            finally
            {
                _reconnectSipSemaphore.Release();
            }
        }

        private void StopReconnectSip()
        {
            Logger.Debug($"AutomationActivity {nameof(StopReconnectSip)}: {nameof(_reconnectSipCancellationTokenSource)} = {_reconnectSipCancellationTokenSource}", DebugOptions.AutomationActivity);

            _reconnectSipSemaphore.Wait();
            try
            {
                // With no cancelable wait pending, this disables reconnecting. StartReconnectSip
                // then returns at its first check until the flag is true again.
                if (_reconnectSipCancellationTokenSource == null)
                {
                    _sipManager.ReconnectIsEnabled = false;
                }
                else
                {
                    // Cancelling ends the pending Task.Delay in ReconnectSipAsync, which then
                    // returns without reconnecting.
                    _reconnectSipCancellationTokenSource.Cancel();
                    _reconnectSipCancellationTokenSource.Dispose();
                    _reconnectSipCancellationTokenSource = null;
                }
            }
            finally
            {
                _reconnectSipSemaphore.Release();
            }
        }

        /// <summary>
        /// One shared generator picks the random retry delays.
        /// </summary>
        private static Random _random = new Random();
    }
}
