/*
 * Wraps the PortSIP SDK as one shared SIP endpoint for the app. It registers a single device
 * account with a SIP server, places, answers, mutes and ends calls, and turns SDK callbacks into
 * .NET events and log entries. Initialize creates the one Instance, and Register configures and
 * starts the SDK. The SDK then reports the outcome through onRegisterSuccess or onRegisterFailure,
 * which move RegistrationState and raise RegistrationStateChanged. Call sessions come from
 * CallManager: they are looked up by SDK session id, filled on incoming or outgoing invites and
 * reset when calls end. A static semaphore serialises Initialize, Register, Unregister and
 * Destroy, and Destroy must come last because it drops the SDK object the other methods use.
 */
using Android.App;
using Android.Media;
using Com.Valterel;
using MobileAlarmCentral;
using MobileAlarmCentral.Droid;
using PortSIP;
using Veltelio;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EvneRex.PortSip
{
    /// <summary>
    /// Derives from Java.Lang.Object so that the SDK can hold this object as its Java-side
    /// IPortSIPEvents callback.
    /// </summary>
    public class SipManager : Java.Lang.Object, PortSIP.IPortSIPEvents
    {
        #region RegistrationStateChanged

        /// <summary>
        /// Raised only when RegistrationState actually changes, not on repeated transitions to the
        /// same state. The int carries the status code behind the change, which is 0 for local
        /// transitions such as Connecting.
        /// </summary>
        public event EventHandler<int> RegistrationStateChanged;

        #endregion

        #region Constants

        private const string SipAgent = "PortSIP SDK for Android (Veltelio Pocket)";
        /// <summary>
        /// Passed to registerServer together with RegistrationRefreshRetryTimes.
        /// </summary>
        private const int RegistrationRefreshInterval = 90;
        private const int RegistrationRefreshRetryTimes = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Static, so it serialises setup and teardown across every instance. SemaphoreSlim is not
        /// reentrant, so code already holding it must call the private Unregister(int) instead of
        /// the public Unregister().
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        private global::PortSip.Droid.PortSipLib _portSipLib;
        /// <summary>
        /// Holds the server host as resolved by StringUtils.GetIPAddress, so that an incoming
        /// caller's host can match either this address or the configured host name.
        /// </summary>
        private string _sipServerAddress;

        #endregion

        #region Properties

        /// <summary>
        /// InviteIncoming is raised with the caller's display name as the sender and the SDK
        /// session id as the argument. It is not raised with this object as the sender.
        /// </summary>
        public event EventHandler<long> InviteIncoming;
        public event EventHandler InviteClosed;
        public event EventHandler<long> InviteAnswered;

        private bool IsRegistered
        {
            get; set;
        }

        /// <summary>
        /// Set to false by Destroy and back to true at the end of every RejectCall. This class only
        /// writes the value.
        /// </summary>
        public bool ReconnectIsEnabled { get; set; } = true;

        /// <summary>
        /// Assigned only by Initialize. Destroy clears it only while the destroyed object is still
        /// the current instance.
        /// </summary>
        public static SipManager Instance
        {
            get; private set;
        }

        public SipRegistrationState RegistrationState
        {
            get; private set;
        }

        public Veltelio.SipDevice SipDevice
        {
            get; private set;
        }

        /// <summary>
        /// Only ever cleared inside this class, by RejectCall.
        /// </summary>
        public bool HasIncomingCall { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only reachable through Initialize. It binds a new SDK object to the application context
        /// and registers this object to receive the SDK's events.
        /// </summary>
        private SipManager()
        {
            if (_portSipLib == null)
            {
                _portSipLib = new global::PortSip.Droid.PortSipLib(Android.App.Application.Context);
            }
            _portSipLib.SetPortSIPEventsCallback(this);
        }

        #endregion

        #region Life Cycle

        /// <summary>
        /// Does not take the semaphore, so it is the form used from inside Register and from
        /// onRegisterFailure. The SDK is torn down only if it was initialized (IsRegistered). The
        /// state is still forced to Disconnected in every case, which raises
        /// RegistrationStateChanged with statusCode only if the state was something else.
        /// </summary>
        private void Unregister(int statusCode)
        {
            Logger.Debug($"SipManager Unregister: statusCode = {statusCode}, IsRegistered = {IsRegistered}, RegistrationState = {RegistrationState}", DebugOptions.Sip);

            if (IsRegistered)
            {
                _portSipLib.unRegisterServer();
                _portSipLib.unInitialize();

                CallManager.Instance.regist = false;
                IsRegistered = false;
                SipDevice = null;
                _sipServerAddress = null;

                LogGui("DISCONNECTED", "OK", null);
            }

            ChangeRegistrationState(SipRegistrationState.Disconnected, statusCode);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The status code is forwarded only when the state really changes. For example,
        /// Unregister(0) on an already Disconnected manager raises no event.
        /// </summary>
        private void ChangeRegistrationState(SipRegistrationState registrationState, int statusCode = 0)
        {
            if (RegistrationState != registrationState)
            {
                RegistrationState = registrationState;
                RegistrationStateChanged?.Invoke(this, statusCode);
            }
        }

        /// <summary>
        /// Ends a call via RejectCall, which picks the session. InviteClosed fires only if a
        /// session with a non-negative id was actually rejected or hung up; when RejectCall returns
        /// -1, listeners hear nothing.
        /// </summary>
        private void CloseCall(long sessionId = -1)
        {
            long id = RejectCall(sessionId);
            if (id > -1)
            {
                InviteClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds a log-friendly description of the device, with the secret masked. A null device
        /// yields null.
        /// </summary>
        internal static string SipDeviceToString(Veltelio.SipDevice s)
        {
            if (s == null)
            {
                return null;
            }
            return $"[DeviceName = {s.DeviceName}, DeviceSecret = {SipDeviceSecretToString(s.DeviceSecret)}, SipServerHost = {s.SipServerHost}, SipServerPort = {s.SipServerPort}]";
        }

        /// <summary>
        /// Keeps the first five characters and replaces the rest with asterisks, keeping the
        /// length. For example, "abcdefghij" (10 characters) has 5 removed after index 5 and 5
        /// asterisks inserted, giving "abcde*****". Values of six characters or fewer, blank values
        /// and null are returned unchanged.
        /// </summary>
        internal static string SipDeviceSecretToString(string s)
        {
            string result = s;
            if (!string.IsNullOrWhiteSpace(result))
            {
                if (result.Length > 6)
                {
                    int length = result.Length - 5;
                    result = result.Remove(5, length).Insert(5, new string('*', length));
                }
            }
            return result;
        }

        #endregion

        #region Public Methods

        public void Destroy()
        {
            Logger.Debug($"SipManager Destroy: this = {this}, Instance = {Instance}", DebugOptions.Sip);

            if (_portSipLib == null)
            {
                return;
            }
            // The null check is repeated under the semaphore because another thread may have
            // destroyed the object between the first check and Wait.
            _semaphore.Wait();
            try
            {
                if (_portSipLib == null)
                {
                    return;
                }
                ReconnectIsEnabled = false;
                if (Instance == this)
                {
                    Instance = null;
                }

                // The order matters. Unregister still needs _portSipLib to unregister and
                // uninitialize, so the callback is detached and the field cleared only afterwards.
                // Once the field is null, Register returns immediately.
                Unregister(0);
                _portSipLib.SetPortSIPEventsCallback(null);
                _portSipLib = null;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Uses double-checked creation, so concurrent callers end up sharing a single instance. A
        /// call made after Destroy creates a fresh one.
        /// </summary>
        public static void Initialize()
        {
            Logger.Debug($"SipManager Initialize: Instance = {Instance}", DebugOptions.Sip);

            if (Instance != null)
            {
                return;
            }
            _semaphore.Wait();
            try
            {
                if (Instance != null)
                {
                    return;
                }
                Instance = new SipManager();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// The public, locking form of teardown, passing status code 0 to RegistrationStateChanged.
        /// </summary>
        public void Unregister()
        {
            _semaphore.Wait();
            try
            {
                Unregister(0);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Only starts from Disconnected. A manager that is Connecting or Connected ignores the
        /// call, as does a null device or one that has been destroyed. Success is not reported
        /// here: registerServer returning 0 only means the request was sent, and the result arrives
        /// later through onRegisterSuccess or onRegisterFailure.
        /// </summary>
        public void Register(Veltelio.SipDevice sipDevice)
        {
            Logger.Debug($"SipManager Register: IsRegistered = {IsRegistered}, RegistrationState = {RegistrationState}, _sipDevice = {SipDeviceToString(sipDevice)}", DebugOptions.Sip);

            // The guard is checked once without the lock as a quick exit and again under the
            // semaphore. The second check catches a concurrent Register that already moved the
            // state to Connecting.
            if (RegistrationState != SipRegistrationState.Disconnected || sipDevice == null || _portSipLib == null)
            {
                return;
            }
            _semaphore.Wait();
            try
            {
                if (RegistrationState != SipRegistrationState.Disconnected || sipDevice == null || _portSipLib == null)
                {
                    return;
                }
                // Clears any SDK left initialized by an earlier attempt. The state is already
                // Disconnected here, so this raises no event.
                Unregister(0);

                LogGui("CONNECTING", null, null);

                ChangeRegistrationState(SipRegistrationState.Connecting);

                SipDevice = sipDevice;
                // The device is stored before validation. On an invalid device, onRegisterFailure
                // still sees it, but Unregister then leaves it set because IsRegistered is still
                // false.
                _sipServerAddress = StringUtils.GetIPAddress(sipDevice.SipServerHost);

                int localSipPort = 10004;
                int result = -1;

                // Each early failure below goes through onRegisterFailure, which ends any call and
                // returns the state to Disconnected. This happens while the semaphore is still
                // held, which works only because that path uses the non-locking Unregister.
                if (string.IsNullOrEmpty(SipDevice.DeviceName) ||
                    string.IsNullOrEmpty(SipDevice.DeviceSecret) ||
                    string.IsNullOrEmpty(SipDevice.SipServerHost) ||
                    string.IsNullOrEmpty(SipDevice.SipServerPort))
                {
                    onRegisterFailure("Invalid user info", result, null);
                    return;
                }

                // Directory passed to initialize as its file path argument.
                string libraryPath = Android.App.Application.Context.GetExternalFilesDir(null).AbsolutePath;

                TRANSPORT_TYPE transportType = TRANSPORT_TYPE.UDP;
                // Any transport value not listed keeps the UDP default.
                switch (SipDevice.Transport)
                {
                    case Veltelio.UnityWebService.Client.SipTransport.Udp:
                        transportType = TRANSPORT_TYPE.UDP;
                        break;
                    case Veltelio.UnityWebService.Client.SipTransport.Tcp:
                        transportType = TRANSPORT_TYPE.TCP;
                        break;
                    case Veltelio.UnityWebService.Client.SipTransport.Tls:
                        transportType = TRANSPORT_TYPE.TLS;
                        break;
                }

                // SIP is bound on all local interfaces at the fixed local port 10004. Any nonzero
                // result aborts before IsRegistered is set, so nothing needs uninitializing.
                result = _portSipLib.initialize(transportType, "0.0.0.0", localSipPort, PORTSIP_LOG_LEVEL.LOG_NONE, libraryPath, 8, SipAgent, 0, 1, "", "", false);
                if (result != 0)
                {
                    onRegisterFailure("initialize failed", result, null);
                    return;
                }
                // Set as soon as the SDK is initialized, so a failure in any later step tears it down.
                // The state becomes Connected only later, in onRegisterSuccess, so IsRegistered can be
                // true while the state is still Connecting.
                IsRegistered = true;

                result = _portSipLib.setLicenseKey("YOUR_PORTSIP_LICENSE_KEY");
                // Two specific codes are separated out. -60087 is only logged and registration
                // continues; -60086 and any other nonzero code abort. Because IsRegistered is
                // already true, those aborts uninitialize the SDK.
                if (result == -60087)
                {
                    Logger.Debug("SipManager Register: This trial version SDK just allows short conversation, you can't heairng anyting after 2-3 minutes.", DebugOptions.Sip);
                }
                else if (result == -60086)
                {
                    onRegisterFailure("setLicenseKey failed: Wrong License Key", result, null);
                    return;
                }
                else if (result != 0)
                {
                    onRegisterFailure("setLicenseKey failed", result, null);
                    return;
                }

                // Audio codecs are added in this order, which is presumably the order the SDK
                // offers them in.
                _portSipLib.addAudioCodec(AUDIOCODEC_TYPE.AUDIOCODEC_PCMA);
                _portSipLib.addAudioCodec(AUDIOCODEC_TYPE.AUDIOCODEC_PCMU);
                _portSipLib.addAudioCodec(AUDIOCODEC_TYPE.AUDIOCODEC_OPUS);
                _portSipLib.addAudioCodec(AUDIOCODEC_TYPE.AUDIOCODEC_G729);
                _portSipLib.addAudioCodec(AUDIOCODEC_TYPE.AUDIOCODEC_G722);

                _portSipLib.addVideoCodec(VIDEOCODEC_TYPE.VIDEO_CODEC_H264);
                _portSipLib.setVideoBitrate(-1, 300);
                _portSipLib.setVideoFrameRate(-1, 10);
                _portSipLib.setVideoResolution(352, 288);
                _portSipLib.setAudioSamples(20, 60);
                _portSipLib.setVideoNackStatus(true);

                _portSipLib.setVideoDeviceId(1);

                _portSipLib.enable3GppTags(false);
                _portSipLib.enableRport(true);
                _portSipLib.enableAEC(true);

                int serverPort;
                // If the port text does not parse, serverPort stays 0 and is passed to setUser as
                // 0.
                int.TryParse(SipDevice.SipServerPort, out serverPort);

                result = _portSipLib.setUser(SipDevice.DeviceName, SipDevice.DeviceName, string.Empty, SipDevice.DeviceSecret, string.Empty, SipDevice.SipServerHost, serverPort, string.Empty, 0, string.Empty, 0);
                if (result != 0)
                {
                    onRegisterFailure("setUser failed", result, null);
                    return;
                }

                // Identifies this handset to the server by the app's device id.
                _portSipLib.setInstanceId(Utils.DeviceId());

                // Uses the refresh interval and retry count from the constants.
                result = _portSipLib.registerServer(RegistrationRefreshInterval, RegistrationRefreshRetryTimes);
                if (result != 0)
                {
                    onRegisterFailure("registerServer failed", result, null);
                    return;
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Looks the session up by SDK id. Only a session still in the INCOMING state is answered
        /// through the SDK, with video if the invite carried video. Any other existing session is
        /// simply marked Connected. The state is set before answerCall, so a failed answer leaves
        /// the session marked Connected and only logs the error.
        /// </summary>
        public void AnswerCall(long sessionId, bool muteOutgoingAudio)
        {
            Session session = CallManager.Instance.FindSessionBySessionID(sessionId);

            Logger.Debug($"SipManager AnswerCall: sessionId = {sessionId}, session = {Session.ToString(session)}", DebugOptions.Sip);

            if (session != null)
            {
                if (session.State == CALL_STATE_FLAG.INCOMING)
                {
                    session.State = CALL_STATE_FLAG.CONNECTED;
                    int result = _portSipLib.answerCall(session.SessionID, session.HasVideo);
                    if (result != 0)
                    {
                        LogGui("ANSWERED", "Error", $"sessionId = {sessionId}, status = {result}, session = {Session.ToString(session)}");
                        return;
                    }
                }
                else
                {
                    session.State = CALL_STATE_FLAG.CONNECTED;
                }
                LogGui("ANSWERED", "OK", $"sessionId = {sessionId}, session = {Session.ToString(session)}");
            }
            else
            {
                LogGui("ANSWERED", "Error", $"sessionId = {sessionId}, session = {Session.ToString(session)}");
            }
        }

        /// <summary>
        /// Forwards the four mute flags to the SDK for a known session. An unknown session id is
        /// ignored.
        /// </summary>
        public void Mute(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo)
        {
            Session session = CallManager.Instance.FindSessionBySessionID(sessionId);

            Logger.Debug($"SipManager Mute: sessionId = {sessionId}, muteIncomingAudio = {muteIncomingAudio}, muteOutgoingAudio = {muteOutgoingAudio}, muteIncomingVideo = {muteIncomingVideo}, muteOutgoingVideo = {muteOutgoingVideo}, session = {Session.ToString(session)}", DebugOptions.Sip);

            if (session != null)
            {
                _portSipLib.muteSession(session.SessionID, muteIncomingAudio, muteOutgoingAudio, muteIncomingVideo, muteOutgoingVideo);
            }
        }

        /// <summary>
        /// true routes audio to the loudspeaker, false to the earpiece.
        /// </summary>
        public void SetAudioDevice(bool IsSpeakerPhone)
        {
            Logger.Debug($"SipManager SetAudioDevice: IsSpeakerPhone = {IsSpeakerPhone}", DebugOptions.Audio);

            _portSipLib.setAudioDevice(IsSpeakerPhone ? PortSipEnumDefine.AudioDevice.SpeakerPhone : PortSipEnumDefine.AudioDevice.Earpiece);
        }

        /// <summary>
        /// Picks the session to end through three fallbacks: the given id, then any incoming call,
        /// then the current session. With the default -1 it therefore ends whatever call is active.
        /// Returns the ended session's id, or -1 if none was found.
        /// </summary>
        public long RejectCall(long sessionId = -1)
        {
            Session session = CallManager.Instance.FindSessionBySessionID(sessionId);
            if (session == null)
            {
                session = CallManager.Instance.FindIncomingCall();
            }
            if (session == null)
            {
                session = CallManager.Instance.GetCurrentSession();
            }
            Logger.Debug($"SipManager RejectCall: sessionId = {sessionId}, session = {Session.ToString(session)}", DebugOptions.Sip);
            long result = -1;
            if (session != null && session.SessionID > -1)
            {
                result = session.SessionID;
                if (session.State == CALL_STATE_FLAG.INCOMING)
                {
                    // A still-ringing incoming call is refused with SIP status 486 (Busy Here). An
                    // established or outgoing call is hung up instead.
                    _portSipLib.rejectCall(session.SessionID, 486);
                    LogGui("REJECTED", "OK", $"sessionId = {sessionId}, session = {Session.ToString(session)}");
                }
                else
                {
                    _portSipLib.hangUp(session.SessionID);
                    LogGui("HANGUP", "OK", $"sessionId = {sessionId}, session = {Session.ToString(session)}");
                }
                session.Reset();
            }
            // These flags are reset even when no session was found.
            HasIncomingCall = false;
            ReconnectIsEnabled = true;
            return result;
        }

        /// <summary>
        /// The SDK result is returned unchanged. A positive value is the new session id, and
        /// anything else is a failure code that is only logged.
        /// </summary>
        public long Call(string callee, bool videoCall)
        {
            long sessionId = _portSipLib.call(callee, true, videoCall);

            if (sessionId > 0)
            {
                // An outgoing call starts on the earpiece while the call sound plays.
                SetAudioDevice(false);
                MediaHelper.StartPlayCallSound(Android.App.Application.Context, false);
               
                // The session starts in TRYING. onInviteFailure relies on that state to report a
                // failure as an INITIATE error rather than a RINGING one.
                Session session = CallManager.Instance.FindIdleSession();
                session.SessionID = sessionId;
                session.State = CALL_STATE_FLAG.TRYING;
                session.Remote = callee;
                session.DisplayName = callee;
                session.Mute = false;

                LogGui("INITIATE", "OK", $"callee = {callee}, session = {Session.ToString(session)}");
            }
            else
            {
                LogGui("INITIATE", "Error", $"callee = {callee}, status = {sessionId}");
            }

            return sessionId;
        }

        /// <summary>
        /// Binds the renderer to the session through CallManager, then enables sending local video
        /// on that session.
        /// </summary>
        public void SetRemoteVideoWindow(long sessionId, PortSIPVideoRenderer remoteVideoRenderer)
        {
            CallManager.Instance.setRemoteVideoWindow(_portSipLib, sessionId, remoteVideoRenderer);
            _portSipLib.sendVideo(sessionId, true);
        }

        /// <summary>
        /// Fire-and-forget, so callers never wait on logging or on the traffic server. The extra
        /// info is added after a comma. For example, ("CONNECTED", "OK", null) gives "log_gui sip
        /// CONNECTED OK", while a debugInfo of "x" gives "log_gui sip CONNECTED OK, x".
        /// </summary>
        public static void LogGui(string operation, string status, string debugInfo)
        {
            Task.Run(() =>
            {
                if (!string.IsNullOrWhiteSpace(debugInfo))
                {
                    debugInfo = $", {debugInfo}";
                }
                string logMessage = $"log_gui sip {operation} {status}{debugInfo}";
                Logger.Debug(logMessage, DebugOptions.Sip);
                HealthcareService.TrafficServerClient?.WriteMessage(logMessage);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks the SIP server's HTTPS check endpoint about this device, outside the SIP stack.
        /// Returns true only for HTTP 200. With no device, or when the request throws, statusCode
        /// stays 0 and the result is false.
        /// </summary>
        public async Task<bool> CheckRegistrationAsync()
        {
            int statusCode = 0;
            try
            {
                if (SipDevice != null)
                {
                    using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient())
                    {
                        httpClient.DefaultRequestHeaders.Add("SIP-auth", "YOUR_SIP_AUTH_KEY");

                        var response = await httpClient.GetAsync($"https://{SipDevice.SipServerHost}/api/v1/devices/{SipDevice.DeviceName}/check").ConfigureAwait(false);
                        statusCode = (int)response.StatusCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                Logger.Debug($"SipManager CheckRegistrationAsync: statusCode = {statusCode}, _sipDevice = {SipDeviceToString(SipDevice)}", DebugOptions.Sip);
            }
            return statusCode == 200;
        }

        #endregion

        #region IPortSIPEvents Callbacks

        /// <summary>
        /// The callbacks left empty exist only to satisfy IPortSIPEvents. Transfer, BLF, presence,
        /// messaging, RTP, raw media and voicemail events are accepted and dropped.
        /// </summary>
        public void onACTVTransferFailure(long sessionId, string reason, int code)
        {
        }

        public void onACTVTransferSuccess(long sessionId)
        {
        }

        public void onAudioRawCallback(long sessionId, int callbackType, byte[] data, int dataLength, int samplingFreqHz)
        {
        }

        public void onDialogStateUpdated(string BLFMonitoredUri, string BLFDialogState, string BLFDialogId, string BLFDialogDirection)
        {
        }

        /// <summary>
        /// Re-raised to listeners with the SDK session id. The session itself is not updated here.
        /// </summary>
        public void onInviteAnswered(long sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, string sipMessage)
        {
            Logger.Debug($"SipManager onInviteAnswered: sessionId = {sessionId}", DebugOptions.Sip);

            InviteAnswered?.Invoke(this, sessionId);
        }

        public void onInviteBeginingForward(string forwardTo)
        {
            Logger.Debug($"SipManager onInviteBeginingForward: forwardTo = {forwardTo}", DebugOptions.Sip);
        }

        /// <summary>
        /// A remote hang-up goes through the same path as a local one, so the session is reset and
        /// InviteClosed is raised.
        /// </summary>
        public void onInviteClosed(long sessionId)
        {
            Logger.Debug($"SipManager onInviteClosed: sessionId = {sessionId}", DebugOptions.Sip);

            CloseCall(sessionId);
        }

        /// <summary>
        /// Published through the Xamarin.Forms MessagingCenter under Utils.SipSessionProgress, with
        /// the session id as payload, rather than through a .NET event.
        /// </summary>
        public void onInviteConnected(long sessionId)
        {
            Logger.Debug($"SipManager onInviteConnected: sessionId = {sessionId}", DebugOptions.Sip);

            Xamarin.Forms.MessagingCenter.Send<object, long>(this, Utils.SipSessionProgress, sessionId);
        }

        public void onInviteFailure(long sessionId, string reason, int code, string sipMessage)
        {
            Logger.Debug($"SipManager onInviteFailure: sessionId = {sessionId}, status = {code} {reason}", DebugOptions.Sip);

            Session session = CallManager.Instance.FindSessionBySessionID(sessionId);

            // TRYING marks an outgoing call that was never answered. Every other case, including
            // an unknown session, is logged as a RINGING failure.
            if (session != null && session.State == CALL_STATE_FLAG.TRYING)
            {
                LogGui("INITIATE", "Error", $"sessionId = {sessionId}, status = {code} {reason}");
            }
            else
            {
                LogGui("RINGING", "Error", $"sessionId = {sessionId}, status = {code} {reason}");
            }

            CloseCall(sessionId);
        }

        /// <summary>
        /// Accepts an invite only when all three caller checks pass: the user part is a non-empty
        /// GUID, the host is our SIP server, and the port matches or is absent. Any other invite is
        /// hung up at once, and no session or event is created for it.
        /// </summary>
        public void onInviteIncoming(long sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, string sipMessage)
        {
            string displayName = callerDisplayName;
            bool isUser = false;
            bool isHost = false;
            bool isPort = false;

            if (!string.IsNullOrEmpty(caller))
            {
                // For caller "sip:<guid>@host:5060", splitting on '@' gives "sip:<guid>" and
                // "host:5060". Splitting the first part on ':' makes index 1 the user part, which
                // also becomes the display name when the caller sent none.
                string[] callerAndHost = caller.Split('@');
                if (callerAndHost.Length > 0)
                {
                    string[] callerParts = callerAndHost[0].Split(':');

                    if (callerParts.Length > 1)
                    {
                        if (string.IsNullOrEmpty(displayName))
                        {
                            displayName = callerParts[1];
                        }

                        if (Guid.TryParse(callerParts[1], out Guid userId))
                        {
                            if (userId != Guid.Empty)
                            {
                                isUser = true;
                            }
                        }
                    }

                    if (callerAndHost.Length > 1)
                    {
                        string[] hostAndPort = callerAndHost[1].Split(':');
                        if (hostAndPort.Length > 0)
                        {
                            string host = hostAndPort[0];
                            // The host may match either the resolved server address or the
                            // configured host name, compared ignoring case.
                            if (string.Compare(host, _sipServerAddress, StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(host, SipDevice.SipServerHost, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                isHost = true;
                            }

                            // A caller URI with no port counts as a port match.
                            if (hostAndPort.Length > 1)
                            {
                                string port = hostAndPort[1];
                                if (string.Compare(port, SipDevice?.SipServerPort, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    isPort = true;
                                }
                            }
                            else
                            {
                                isPort = true;
                            }
                        }
                    }
                }
            }

            bool isValid = isUser && isHost && isPort;

            Logger.Debug($"SipManager onInviteIncoming: sessionId = {sessionId}, callerDisplayName = {callerDisplayName}, caller = {caller}, calleeDisplayName = {calleeDisplayName}, callee = {callee}, audioCodecNames = {audioCodecNames}, videoCodecNames = {videoCodecNames}, existsAudio = {existsAudio}, existsVideo = {existsVideo}, isValid = {isValid}", DebugOptions.Sip);

            if (!isValid)
            {
                _portSipLib.hangUp(sessionId);
                LogGui("RINGING", "Error", $"sessionId = {sessionId}, status = Invalid Caller, caller = {caller}");
                return;
            }

            // The invite is stored in an idle session as INCOMING. AnswerCall and RejectCall later
            // act on that state.
            Session session = CallManager.Instance.FindIdleSession();
            session.SessionID = sessionId;
            session.State = CALL_STATE_FLAG.INCOMING;
            session.HasVideo = existsVideo;
            session.Remote = caller;
            session.DisplayName = displayName;

            LogGui("RINGING", "OK", $"sessionId = {sessionId}, session = {Session.ToString(session)}");

            InviteIncoming?.Invoke(displayName, sessionId);
        }

        public void onInviteRinging(long sessionId, string statusText, int statusCode, string sipMessage)
        {
            Logger.Debug($"SipManager onInviteRinging: sessionId = {sessionId}, status = {statusCode}", DebugOptions.Sip);
        }

        public void onInviteSessionProgress(long sessionId, string audioCodecNames, string videoCodecNames, bool existsEarlyMedia, bool existsAudio, bool existsVideo, string sipMessage)
        {
            Logger.Debug($"SipManager onInviteSessionProgress: sessionId = {sessionId}", DebugOptions.Sip);
        }

        public void onInviteTrying(long sessionId)
        {
            Logger.Debug($"SipManager onInviteTrying: sessionId = {sessionId}", DebugOptions.Sip);
        }

        public void onInviteUpdated(long sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, string sipMessage)
        {
            Logger.Debug($"SipManager onInviteUpdated: sessionId = {sessionId}", DebugOptions.Sip);
        }

        public void onPlayAudioFileFinished(long sessionId, string fileName)
        {
        }

        public void onPlayVideoFileFinished(long sessionId)
        {
        }

        /// <summary>
        /// Presence, subscription and refer events are not used.
        /// </summary>
        public void onPresenceOffline(string fromDisplayName, string from)
        {
        }

        public void onPresenceOnline(string fromDisplayName, string from, string stateText)
        {
        }

        public void onPresenceRecvSubscribe(long subscribeId, string fromDisplayName, string from, string subject)
        {
        }

        public void onReceivedRefer(long sessionId, long referId, string to, string referFrom, string referSipMessage)
        {
        }

        public void onReceivedRTPPacket(long sessionId, bool isAudio, byte[] RTPPacket, int packetSize)
        {
        }

        public void onReceivedSignaling(long sessionId, string signaling)
        {
        }

        public void onRecvDtmfTone(long sessionId, int tone)
        {
        }

        public void onRecvInfo(string infoMessage)
        {

        }

        public void onRecvMessage(long sessionId, string mimeType, string subMimeType, byte[] messageData, int messageDataLength)
        {
        }

        public void onRecvNotifyOfSubscription(long sessionId, string notifyMessage, byte[] messageData, int messageDataLength)
        {
        }

        public void onRecvOptions(string optionsMessage)
        {
        }

        public void onRecvOutOfDialogMessage(string fromDisplayName, string from, string toDisplayName, string to, string mimeType, string subMimeType, byte[] messageData, int messageDataLength, string sipMessage)
        {
        }

        public void onReferAccepted(long sessionId)
        {
        }

        public void onReferRejected(long sessionId, string reason, int code)
        {
        }

        /// <summary>
        /// Called by the SDK and also directly by Register for local failures, where statusCode is
        /// the SDK result or -1. Any call is ended first, then the SDK is torn down if it was
        /// initialized. The state goes back to Disconnected, and that event carries the failure
        /// code.
        /// </summary>
        public void onRegisterFailure(string statusText, int statusCode, string sipMessage)
        {
            Logger.Debug($"SipManager onRegisterFailure: status = {statusCode} {statusText}", DebugOptions.Sip);

            LogGui("CONNECTING", "Error", $"status = {statusCode} {statusText}");

            // With no id, CloseCall falls back to the incoming call or the current session.
            CloseCall();
            Unregister(statusCode);
        }

        /// <summary>
        /// The only place the state becomes Connected, reached after a successful registerServer
        /// round trip. It also sets CallManager's flag, which Unregister clears.
        /// </summary>
        public void onRegisterSuccess(string statusText, int statusCode, string sipMessage)
        {
            Logger.Debug($"SipManager onRegisterSuccess: status = {statusCode} {statusText}", DebugOptions.Sip);

            LogGui("CONNECTED", "OK", null);
            
            CallManager.Instance.regist = true;
            ChangeRegistrationState(SipRegistrationState.Connected, statusCode);
        }

        public void onRemoteHold(long sessionId)
        {
        }

        public void onRemoteUnHold(long sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo)
        {
        }

        public void onSendingRtpPacket(long sessionId, bool isAudio, byte[] RTPPacket, int packetSize)
        {
        }

        public void onSendingSignaling(long sessionId, string signaling)
        {
        }

        public void onSendMessageFailure(long sessionId, long messageId, string reason, int code)
        {
        }

        public void onSendMessageSuccess(long sessionId, long messageId)
        {
        }

        public void onSendOutOfDialogMessageFailure(long messageId, string fromDisplayName, string from, string toDisplayName, string to, string reason, int code)
        {
        }

        public void onSendOutOfDialogMessageSuccess(long messageId, string fromDisplayName, string from, string toDisplayName, string to)
        {
        }

        public void onSubscriptionFailure(long subscribeId, int statusCode)
        {
        }

        public void onSubscriptionTerminated(long subscribeId)
        {
        }

        public void onTransferRinging(long sessionId)
        {
        }

        public void onTransferTrying(long sessionId)
        {
        }

        /// <summary>
        /// Returns 0 without touching the frame data.
        /// </summary>
        public int onVideoRawCallback(long sessionId, int callbackType, int width, int height, byte[] data, int dataLength)
        {
            return 0;
        }

        public void onWaitingFaxMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
        }

        public void onWaitingVoiceMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
        }

        #endregion
    }
}
