/*
 * Carries a subscription product's id, description, duration in months and price text.
 */
namespace Veltelio
{
    public class SubscriptionProduct
    {
        public string ProductId { get; set; }

        public string Description { get; set; }

        public int DurationMonths { get; set; }

        public string Price { get; set; }
    }
}
