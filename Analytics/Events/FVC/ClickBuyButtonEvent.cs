/*
 * Distinct analytics event type holding only the base product name.
 */
namespace Analytics.Events.FVC
{
    public class ClickBuyButtonEvent : AnalyticsEvent
    {
        public ClickBuyButtonEvent(string productName) : base(productName)
        {
        }
    }
}
