/*
 * Receives analytics events; Host prints each event's type name and product.
 */
namespace Analytics
{
    public interface IAnalytics
    {
        void HandleEvent(AnalyticsEvent analyticsEvent);
    }
}
