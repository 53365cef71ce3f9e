/*
 * Delegate type for handlers that receive EventReceivedEventArgs.
 */
namespace Veltelio
{
    public delegate void EventReceivedEventHandler(object sender, EventReceivedEventArgs e);
}
