/*
 * Delegate type for handlers of alarm-received events that carry AlarmReceivedEventArgs.
 */
namespace Veltelio
{
    public delegate void AlarmReceivedEventHandler(object sender, AlarmReceivedEventArgs e);
}
