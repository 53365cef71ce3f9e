/*
 * Delegate type for handlers told that rehashing failed.
 */
namespace Veltelio
{
    public delegate void RehashingFailedEventHandler(object sender, RehashingFailedEventArgs e);
}
