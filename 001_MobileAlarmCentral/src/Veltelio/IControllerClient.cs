/*
 * Contract for a controller client that can be disconnected, exposes its connection state, and
 * raises state-change and profile-error events; the using static lets ControllerClient's members
 * be named unqualified.
 */
using static Veltelio.ControllerClient;

namespace Veltelio
{
    public interface IControllerClient
    {
        void Disconnect();

        ControllerClientConnectionState ConnectionState { get; }

        event ControllerClientConnectionStateChangedEventHandler ConnectionStateChanged;

        event ProfileErrorEventHandler ProfileError;
    }
}
