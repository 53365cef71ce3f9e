/*
 * Two enums give fixed integer codes for SIP registration states and call states.
 */
namespace EvneRex.PortSip
{
	public enum SipRegistrationState
    {
		Disconnected = 0,
		Connecting = 1,
		Connected = 2
    }

    public enum CALL_STATE_FLAG
    {
        /// <summary>
        /// Call states start at 1, so a default zero value matches no named member.
        /// </summary>
        INCOMING = 1,
        TRYING = 2,
        CONNECTED = 3,
        FAILED = 4,
        CLOSED = 5
    }

}
