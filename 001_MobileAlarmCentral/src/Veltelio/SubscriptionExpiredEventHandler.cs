/*
 * Delegate type for handlers of subscription-expired events.
 */
namespace Veltelio
{
    public delegate void SubscriptionExpiredEventHandler(object sender, SubscriptionExpiredEventArgs e);
}
