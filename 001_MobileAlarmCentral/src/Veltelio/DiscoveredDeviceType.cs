/*
 * Kinds of discovered device, Sonos or Hue gateway, numbered from zero.
 */
namespace Veltelio
{
    public enum DiscoveredDeviceType
    {
        Sonos,
        HueGateway
    }
}
