using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The place on the page for the remote video of a SIP call. The platform renderer shows the
    /// video of the session SessionId names while it is positive, and unbinds it otherwise.
    /// </summary>
    public class PortSIPVideoView : View
    {
        public static readonly BindableProperty SessionIdProperty =
            BindableProperty.Create(nameof(SessionId), typeof(long), typeof(PortSIPVideoView), 0L);

        public long SessionId
        {
            get => (long)GetValue(SessionIdProperty);
            set => SetValue(SessionIdProperty, value);
        }
    }
}
