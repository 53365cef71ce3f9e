/*
 * Feature flags for a controller client; only Headers, at 0x010, is defined.
 */
namespace Veltelio
{
    [System.Flags]
    public enum ControllerClientFeature
    {
        Headers = 0x010,
    }
}
