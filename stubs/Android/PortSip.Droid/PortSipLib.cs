// Stands in for PortSip.Droid.PortSipLib, the C# wrapper of the SIP SDK. No SIP network here:
// settings are kept; registerServer answers through onRegisterSuccess; call() answers through onInviteTrying,
// onInviteRinging, onInviteAnswered and onInviteConnected as the called party picks up; answerCall() through
// onInviteConnected. The network's side (an INVITE or BYE from the server) is ReceiveInvite/ReceiveBye on
// PortSipLib.Current, the instance that is initialised. The stand-in holds no licence: setLicenseKey answers
// -60087 (trial) for every key. Callbacks come on a pool thread, as the SDK's come on its own thread.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Com.Valterel;
using PortSIP;

namespace PortSip.Droid
{
    public class PortSipLib : Java.Lang.Object
    {
        private const int ErrorNotInitialized = -60001;
        private const int ErrorNotRegistered = -60002;
        private const int ErrorUnknownSession = -60003;
        private const int TrialLicence = -60087;

        private static long _lastSessionId;

        private readonly object _sync = new object();
        private readonly HashSet<long> _sessions = new HashSet<long>();
        private readonly List<AUDIOCODEC_TYPE> _audioCodecs = new List<AUDIOCODEC_TYPE>();
        private readonly List<VIDEOCODEC_TYPE> _videoCodecs = new List<VIDEOCODEC_TYPE>();
        private IPortSIPEvents _events;

        public PortSipLib(Context context)
        {
        }

        /// <summary>The instance that is initialised, to which the network side delivers calls.</summary>
        public static PortSipLib Current { get; private set; }

        public bool IsInitialized { get; private set; }
        public bool IsRegistered { get; private set; }
        public TRANSPORT_TYPE Transport { get; private set; }
        public int LocalSipPort { get; private set; }
        public string UserName { get; private set; }
        public string DisplayName { get; private set; }
        public string SipServer { get; private set; }
        public int SipServerPort { get; private set; }
        public string InstanceId { get; private set; }
        public PortSipEnumDefine.AudioDevice AudioDevice { get; private set; } = PortSipEnumDefine.AudioDevice.Earpiece;

        public void SetPortSIPEventsCallback(IPortSIPEvents events)
        {
            _events = events;
        }

        /// <summary>
        /// Only the transport and local port are kept; the log, TLS and device arguments are
        /// ignored, and 0 is always returned.
        /// </summary>
        public int initialize(TRANSPORT_TYPE transport, string localIp, int localSipPort, PORTSIP_LOG_LEVEL logLevel, string logFilePath, int maxLines, string agent, int audioDeviceLayer, int videoDeviceLayer, string tlsCertificatesRootPath, string tlsCipherList, bool verifyTLSCertificate)
        {
            lock (_sync)
            {
                Transport = transport;
                LocalSipPort = localSipPort;
                IsInitialized = true;
                Current = this;
            }
            return 0;
        }

        public void unInitialize()
        {
            lock (_sync)
            {
                IsInitialized = false;
                IsRegistered = false;
                _sessions.Clear();
                _audioCodecs.Clear();
                _videoCodecs.Clear();
                if (Current == this) Current = null;
            }
        }

        public int setLicenseKey(string key) => IsInitialized ? TrialLicence : ErrorNotInitialized;

        public int addAudioCodec(AUDIOCODEC_TYPE codecType)
        {
            lock (_sync) _audioCodecs.Add(codecType);
            return 0;
        }

        public int addVideoCodec(VIDEOCODEC_TYPE codecType)
        {
            lock (_sync) _videoCodecs.Add(codecType);
            return 0;
        }

        /// <summary>
        /// These media settings are accepted and ignored; each always returns 0.
        /// </summary>
        public int setVideoBitrate(long sessionId, int bitrateKbps) => 0;

        public int setVideoFrameRate(long sessionId, int frameRate) => 0;

        public int setVideoResolution(int width, int height) => 0;

        public int setAudioSamples(int ptime, int maxPtime) => 0;

        public int setVideoNackStatus(bool state) => 0;

        public int setVideoDeviceId(int deviceId) => 0;

        public int enable3GppTags(bool enable) => 0;

        public int enableRport(bool enable) => 0;

        public int enableAEC(bool enable) => 0;

        /// <summary>
        /// Only the names, server and port are kept; password, STUN and outbound settings are
        /// ignored, and no credential is ever checked.
        /// </summary>
        public int setUser(string userName, string displayName, string authName, string password, string userDomain, string sipServer, int sipServerPort, string stunServer, int stunServerPort, string outboundServer, int outboundServerPort)
        {
            if (!IsInitialized) return ErrorNotInitialized;
            UserName = userName;
            DisplayName = displayName;
            SipServer = sipServer;
            SipServerPort = sipServerPort;
            return 0;
        }

        public void setInstanceId(string instanceId)
        {
            InstanceId = instanceId;
        }

        /// <summary>Accepts the registration and answers it with onRegisterSuccess.</summary>
        public int registerServer(int expires, int retryTimes)
        {
            if (!IsInitialized) return ErrorNotInitialized;
            Task.Run(() =>
            {
                lock (_sync)
                {
                    if (!IsInitialized) return;
                    IsRegistered = true;
                }
                _events?.onRegisterSuccess("OK", 200, $"SIP/2.0 200 OK\r\nTo: <sip:{UserName}@{SipServer}>\r\nExpires: {expires}\r\n");
            });
            return 0;
        }

        /// <summary>
        /// Clears the flag at once and sends nothing; no callback follows.
        /// </summary>
        public int unRegisterServer()
        {
            lock (_sync) IsRegistered = false;
            return 0;
        }

        /// <summary>Places a call: the new session id, or a negative error; the called party then rings and answers.</summary>
        public long call(string callee, bool sendSdp, bool videoCall)
        {
            long sessionId;
            lock (_sync)
            {
                if (!IsInitialized) return ErrorNotInitialized;
                if (!IsRegistered) return ErrorNotRegistered;
                sessionId = Interlocked.Increment(ref _lastSessionId);
                _sessions.Add(sessionId);
            }
            string caller = $"sip:{UserName}@{SipServer}";
            Task.Run(async () =>
            {
                if (!IsActive(sessionId)) return;
                _events?.onInviteTrying(sessionId);
                await Task.Delay(100).ConfigureAwait(false);
                if (!IsActive(sessionId)) return;
                _events?.onInviteRinging(sessionId, "Ringing", 180, "SIP/2.0 180 Ringing\r\n");
                await Task.Delay(500).ConfigureAwait(false);
                if (!IsActive(sessionId)) return;
                // The codecs in the answer are fixed, PCMA and H264 for video, whatever
                // addAudioCodec and addVideoCodec were given.
                _events?.onInviteAnswered(sessionId, DisplayName, caller, callee, callee, "PCMA", videoCall ? "H264" : string.Empty, true, videoCall, "SIP/2.0 200 OK\r\n");
                if (!IsActive(sessionId)) return;
                _events?.onInviteConnected(sessionId);
            });
            return sessionId;
        }

        public int answerCall(long sessionId, bool videoCall)
        {
            if (!IsActive(sessionId)) return ErrorUnknownSession;
            Task.Run(() =>
            {
                if (IsActive(sessionId)) _events?.onInviteConnected(sessionId);
            });
            return 0;
        }

        /// <summary>
        /// Only forgets the session: the code is ignored and no callback is raised.
        /// </summary>
        public int rejectCall(long sessionId, int code) => End(sessionId);

        public int hangUp(long sessionId) => End(sessionId);

        public int muteSession(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo) => IsActive(sessionId) ? 0 : ErrorUnknownSession;

        public int setAudioDevice(PortSipEnumDefine.AudioDevice audioDevice)
        {
            AudioDevice = audioDevice;
            return 0;
        }

        public int sendVideo(long sessionId, bool send) => IsActive(sessionId) ? 0 : ErrorUnknownSession;

        /// <summary>
        /// Only tags the renderer with the session id; no video is drawn, and the session is not
        /// checked.
        /// </summary>
        public int setRemoteVideoWindow(long sessionId, PortSIPVideoRenderer renderer)
        {
            if (renderer != null) renderer.SessionId = sessionId;
            return 0;
        }

        /// <summary>The network side: an INVITE from the server reaches this device; returns the new session id, or a negative error.</summary>
        public long ReceiveInvite(string caller, string callerDisplayName, bool existsVideo)
        {
            long sessionId;
            lock (_sync)
            {
                if (!IsRegistered) return ErrorNotRegistered;
                sessionId = Interlocked.Increment(ref _lastSessionId);
                _sessions.Add(sessionId);
            }
            string callee = $"sip:{UserName}@{SipServer}";
            Task.Run(() => _events?.onInviteIncoming(sessionId, callerDisplayName, caller, DisplayName, callee, "PCMA", existsVideo ? "H264" : string.Empty, true, existsVideo, $"INVITE {callee} SIP/2.0\r\nFrom: \"{callerDisplayName}\" <{caller}>\r\n"));
            return sessionId;
        }

        /// <summary>The network side: the other party ends the call (a BYE, or a CANCEL while ringing).</summary>
        public void ReceiveBye(long sessionId)
        {
            if (End(sessionId) != 0) return;
            Task.Run(() => _events?.onInviteClosed(sessionId));
        }

        private bool IsActive(long sessionId)
        {
            lock (_sync) return _sessions.Contains(sessionId);
        }

        private int End(long sessionId)
        {
            lock (_sync) return _sessions.Remove(sessionId) ? 0 : ErrorUnknownSession;
        }
    }
}
