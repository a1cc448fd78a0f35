/*
 * Base analytics event carrying the product name fixed at construction.
 */
namespace Analytics
{
    public abstract class AnalyticsEvent
    {
        protected AnalyticsEvent(string productName)
        {
            ProductName = productName;
        }

        public string ProductName { get; }
    }
}
