using System.Linq;
using Com.Valterel;

namespace EvneRex.PortSip
{
    /// <summary>
    /// Holds the call lines of the SIP manager. Lookups skip idle lines, so an ended call is
    /// never found by its old session ID.
    /// </summary>
    public class CallManager
    {
        private const int MaxLines = 8;

        private readonly Session[] _sessions = Enumerable.Range(0, MaxLines).Select(i => new Session()).ToArray();

        public static CallManager Instance { get; } = new CallManager();

        /// <summary>
        /// True while the device is registered with the SIP server.
        /// </summary>
        public bool regist { get; set; }

        public Session FindSessionBySessionID(long sessionId)
        {
            return _sessions.FirstOrDefault(s => !s.IsIdle && s.SessionID == sessionId);
        }

        public Session FindIncomingCall()
        {
            return _sessions.FirstOrDefault(s => s.State == CALL_STATE_FLAG.INCOMING);
        }

        /// <summary>
        /// Null when every line is busy.
        /// </summary>
        public Session FindIdleSession()
        {
            return _sessions.FirstOrDefault(s => s.IsIdle);
        }

        /// <summary>
        /// The connected call, else any other call in progress, else null.
        /// </summary>
        public Session GetCurrentSession()
        {
            return _sessions.FirstOrDefault(s => s.State == CALL_STATE_FLAG.CONNECTED) ?? _sessions.FirstOrDefault(s => !s.IsIdle);
        }

        public void ResetAll()
        {
            foreach (Session session in _sessions)
            {
                session.Reset();
            }
        }

        /// <summary>
        /// A session ID of -1 with a null renderer unbinds the remote video.
        /// </summary>
        public void setRemoteVideoWindow(global::PortSip.Droid.PortSipLib portSipLib, long sessionId, PortSIPVideoRenderer renderer)
        {
            portSipLib.setRemoteVideoWindow(sessionId, renderer);
        }
    }
}
