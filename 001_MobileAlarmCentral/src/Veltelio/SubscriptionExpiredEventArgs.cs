/*
 * Event data telling whether the subscription expired, with a MAC address. Values are fixed at
 * construction, with setters open only to derived classes.
 */
namespace Veltelio
{
    public class SubscriptionExpiredEventArgs
    {
        public SubscriptionExpiredEventArgs(bool isSubscriptionExpired, string mac)
        {
            IsSubscriptionExpired = isSubscriptionExpired;
            MacAddress = mac;
        }

        public bool IsSubscriptionExpired { get; protected set; }
        public string MacAddress { get; protected set; }
    }
}
