/*
 * User site zone types; only AlarmCentralPrimaryZone, with value 2, is defined.
 */
namespace Veltelio
{
    public enum UserSiteZoneType
    {
        AlarmCentralPrimaryZone = 2
    }
}
