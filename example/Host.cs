using System;
using Analytics;
using Common.Services;

namespace Example
{
    /// <summary>
    /// The host program's window manager and analytics service: both print what they are asked.
    /// </summary>
    public class Host : INavigator, IAnalytics
    {
        public void CloseByInstance(object instance) => Console.WriteLine("navigator: close window " + instance.GetType().Name);

        public void HandleEvent(AnalyticsEvent analyticsEvent) => Console.WriteLine($"analytics: {analyticsEvent.GetType().Name} {analyticsEvent.ProductName}");
    }
}
