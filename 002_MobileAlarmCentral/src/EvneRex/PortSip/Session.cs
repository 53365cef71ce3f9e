namespace EvneRex.PortSip
{
    /// <summary>
    /// The stage of a call line. Values start at 1, so a default 0 matches no stage.
    /// </summary>
    public enum CALL_STATE_FLAG
    {
        INCOMING = 1,
        TRYING = 2,
        CONNECTED = 3,
        FAILED = 4,
        CLOSED = 5
    }

    /// <summary>
    /// One call line: the SIP session on it and its stage. A line is idle when no call is
    /// incoming, trying or connected on it; Reset frees it.
    /// </summary>
    public class Session
    {
        public Session()
        {
            Reset();
        }

        public long SessionID { get; set; }

        public CALL_STATE_FLAG State { get; set; }

        public bool HasVideo { get; set; }

        public string Remote { get; set; }

        public string DisplayName { get; set; }

        public bool Mute { get; set; }

        public bool IsIdle => State != CALL_STATE_FLAG.INCOMING && State != CALL_STATE_FLAG.TRYING && State != CALL_STATE_FLAG.CONNECTED;

        public void Reset()
        {
            SessionID = -1;
            State = 0;
            HasVideo = false;
            Remote = null;
            DisplayName = null;
            Mute = false;
        }

        /// <summary>
        /// For the logs; a missing session gives null.
        /// </summary>
        public static string ToString(Session s)
        {
            if (s == null)
            {
                return null;
            }
            return $"[SessionID = {s.SessionID}, State = {s.State}, HasVideo = {s.HasVideo}, Remote = {s.Remote}, DisplayName = {s.DisplayName}, Mute = {s.Mute}]";
        }
    }
}
