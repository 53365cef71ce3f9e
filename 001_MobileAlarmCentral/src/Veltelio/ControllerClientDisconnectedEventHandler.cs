/*
 * Delegate type for handlers told that a controller client has disconnected.
 */
namespace Veltelio
{
    public delegate void ControllerClientDisconnectedEventHandler(object sender, ControllerClientDisconnectedEventArgs e);
}
