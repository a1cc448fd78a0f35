/*
 * Gives the test suites fixed prices, payment info, and a Host that records closed windows and
 * analytics events while building carts through the real factory. StandIn starts the payment
 * server once per process and points the settings at it. Because SplitTests and these settings are
 * process-wide, test parallelization is turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using Common.Services;
using Common.Tools.Utils;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Payments.Stripe;
using Monetization.Properties;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;
using Monetization.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Monetization.Tests
{
    /// <summary>
    /// Every price is fixed, so the expected amounts in the tests can be traced to one of these
    /// methods.
    /// </summary>
    public class PricesWithoutAddOns : ISubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IUnlimitedPriceProvider, IDiscountPriceProvider
    {
        public decimal GetInitialShortPeriodPrice() => 1.99m;
        public decimal GetShortPeriodPrice() => 4.99m;
        public decimal GetInitialLongPeriodPrice() => 9.99m;
        public decimal GetLongPeriodPrice() => 14.99m;
        public decimal GetUnlimitedPeriodPrice() => 49.99m;
        public decimal GetCrossedOutShortPeriodPrice() => 7.99m;
        public decimal GetCrossedOutLongPeriodPrice() => 19.99m;
        public decimal GetCrossedOutUnlimitedPeriodPrice() => 99.99m;
        /// <summary>
        /// GetUnlimitedPrice (29.99) is separate from GetUnlimitedPeriodPrice (49.99); the sale and
        /// exit offers use the first one.
        /// </summary>
        public decimal GetUnlimitedPrice() => 29.99m;
        public decimal GetDiscountPrice() => 24.99m;
    }

    /// <summary>
    /// Adds the add-on price interface; the factory needs it whenever PriceSplit is enabled.
    /// </summary>
    public class Prices : PricesWithoutAddOns, IAdditionalItemPriceProvider
    {
        public decimal GetAdditionalItemPrice() => 3.50m;
    }

    public class EuroProvider : IOfferCurrencyProvider
    {
        public Currency GetCurrency() => Currency.EUR;
    }

    public class PaymentInfo : IPaymentInfo
    {
        public PaymentInfo(IOffer offer) => Offer = offer;
        public IOffer Offer { get; }
        /// <summary>
        /// Each instance gets a new session id.
        /// </summary>
        public Guid PaymentSessionId { get; } = Guid.NewGuid();
    }

    public class Host : INavigator, IAnalytics
    {
        /// <summary>
        /// Every object the cart asked to close, in order; the tests check its count and identity.
        /// </summary>
        public List<object> Closed { get; } = new List<object>();
        public List<AnalyticsEvent> Events { get; } = new List<AnalyticsEvent>();
        public void CloseByInstance(object instance) => Closed.Add(instance);
        public void HandleEvent(AnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);

        /// <summary>
        /// Builds the cart through the real view-model factory, passing this host as both the
        /// navigator and the analytics sink.
        /// </summary>
        public IStripeShoppingCartViewModel OpenCart(IOffer offer) =>
            new StripeShoppingCartViewModelFactory(this, new StripeCheckoutTextProviderFactory(), new StripePayments(),
                new StripeLegalDocumentsOpener(), this, new EmailValidator(), new AdditionalItemTextProviderFactory())
                .CreateViewModel(new PaymentInfo(offer));
    }

    /// <summary>
    /// The payment server's stand-in, started once in this process on a free port; every address
    /// setting points at it.
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// The server starts on port 0, so the system picks a free port; the actual address is then
        /// read back from app.Urls.
        /// </summary>
        private static readonly Lazy<string> _url = new Lazy<string>(() =>
        {
            // "DE" is the country the server's geoip endpoint will report.
            var app = Stubs.PaymentServer.Create("http://127.0.0.1:0", "DE");
            // Blocks until the server is listening, so the first use of Url can send requests at
            // once.
            app.StartAsync().GetAwaiter().GetResult();
            return app.Urls.First();
        });

        public static string Url => _url.Value;

        /// <summary>
        /// Resets all shared settings to point at the server, clears the recorded offers, and makes
        /// the server decline cards, so state left by an earlier test doesn't carry over.
        /// </summary>
        public static void Use()
        {
            Settings.Default.PaymentServerUrl = Url + "/payments";
            Settings.Default.TermsOfUseUrl = Url + "/terms";
            GeoIpDataGetter.Instance.Address = Url + "/geoip";
            Settings.Default.Offers.Clear();
            Stubs.PaymentServer.AcceptCards = false;
        }

        /// <summary>
        /// Walks up from the test binaries' folder until a parent contains a "stubs" directory, and
        /// returns that directory's path.
        /// </summary>
        public static string StubsFolder()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }
    }
}
