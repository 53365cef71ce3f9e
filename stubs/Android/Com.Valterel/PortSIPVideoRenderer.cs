// Stands in for Com.Valterel.PortSIPVideoRenderer and Com.Valterel.PortSipEnumDefine (the binding of the SIP SDK):
// the view that shows a session's remote video (it keeps the session it shows), and the SDK's audio devices.
using Android.Content;

namespace Com.Valterel
{
    public class PortSIPVideoRenderer : Android.Views.View
    {
        public PortSIPVideoRenderer(Context context) : base(context)
        {
        }

        /// <summary>The session whose remote video this view shows, or -1.</summary>
        public long SessionId { get; internal set; } = -1;
    }

    public static class PortSipEnumDefine
    {
        public enum AudioDevice
        {
            SpeakerPhone = 0,
            WiredHeadset = 1,
            Earpiece = 2,
            Bluetooth = 3,
            None = 4,
        }
    }
}
