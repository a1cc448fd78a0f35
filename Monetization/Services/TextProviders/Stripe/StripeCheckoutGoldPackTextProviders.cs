/*
 * Holds one shared checkout text provider for each gold pack offer kind. Each is built once when
 * the static class is initialized and is handed out by the checkout factory. Every provider
 * inherits the popup texts from the base class and supplies title, description and footer by
 * reading the resources class on each access. The timed subscriptions carry a renewal footer,
 * while the unlimited, sale and exit offers leave it empty.
 */
namespace Monetization.Services.TextProviders.Stripe
{
    using Monetization = global::Monetization.Resources.Monetization;

    public static class StripeCheckoutGoldPackTextProviders
    {
        /// <summary>
        /// Each property returns the same instance for the life of the process, so these providers
        /// hold no per-call state.
        /// </summary>
        public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

        public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

        public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

        public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

        public static IStripeCheckoutTextProvider Exit { get; } = new ExitTextProvider();

        public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            public override string Title => Monetization.StripeCheckoutGoldPackOneWeekTitle;

            public override string Description => Monetization.StripeCheckoutGoldPackFeatures;

            public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
        }

        public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            public override string Title => Monetization.StripeCheckoutGoldPackOneMonthTitle;

            public override string Description => Monetization.StripeCheckoutGoldPackFeatures;

            public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
        }

        public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
        {
            public override string Title => Monetization.StripeCheckoutGoldPackUnlimitedTitle;

            public override string Description => Monetization.StripeCheckoutGoldPackFeatures;

            /// <summary>
            /// Empty rather than null, so a caller always gets a string even when there is nothing
            /// to show.
            /// </summary>
            public override string CheckoutFooter => string.Empty;
        }

        public class SaleTextProvider : StripeCheckoutTextProviderBase
        {
            public override string Title => Monetization.StripeCheckoutGoldPackSaleTitle;

            public override string Description => Monetization.StripeCheckoutGoldPackFeatures;

            public override string CheckoutFooter => string.Empty;
        }

        /// <summary>
        /// The only gold pack provider with its own description resource; the other four share the
        /// common feature list.
        /// </summary>
        public class ExitTextProvider : StripeCheckoutTextProviderBase
        {
            public override string Title => Monetization.StripeCheckoutGoldPackExitOfferTitle;

            public override string Description => Monetization.StripeCheckoutGoldPackExitOfferFeatures;

            public override string CheckoutFooter => string.Empty;
        }
    }
}
