/*
 * A further product-name-only event type, told apart by its type.
 */
namespace Analytics.Events.FVC
{
    public class StripeShoppingCartClickEvent : AnalyticsEvent
    {
        public StripeShoppingCartClickEvent(string productName) : base(productName)
        {
        }
    }
}
