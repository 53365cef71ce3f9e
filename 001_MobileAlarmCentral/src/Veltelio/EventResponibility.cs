/*
 * Whom an event falls to: the default, the user attached to the device, or the zone's resident.
 */
namespace Veltelio
{
    public enum EventResponibility
    {
        Default,
        DeviceAttachedUser,
        ZoneResident
    }
}
