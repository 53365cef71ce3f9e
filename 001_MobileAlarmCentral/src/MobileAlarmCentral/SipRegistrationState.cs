/*
 * SIP registration states returned by ISip.RegistrationState, numbered from zero.
 */
namespace MobileAlarmCentral
{
    public enum SipRegistrationState
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
    }
}
