/*
 * Event data with an expiry flag and a MAC address string, both stored as passed and read-only
 * outside subclasses.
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
