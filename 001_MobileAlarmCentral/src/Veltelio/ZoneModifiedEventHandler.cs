/*
 * Delegate type for handlers of zone-modified events.
 */
namespace Veltelio
{
    public delegate void ZoneModifiedEventHandler(object sender, ZoneModifiedEventArgs e);
}
