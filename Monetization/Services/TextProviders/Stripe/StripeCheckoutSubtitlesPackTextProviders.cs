/*
 * Holds the shared subtitles pack checkout text providers for weekly, monthly, unlimited and sale
 * offers. Each is created once as a static property value and returned directly by the checkout
 * factory. All four share the subtitles feature description, and only the weekly and monthly
 * subscriptions show a renewal footer.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutSubtitlesPackTextProviders
	{
		public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

		/// <summary>
		/// Renewal footers come from shared resources, so editing
		/// StripeCheckoutOneWeekSubscriptionRenewLabel changes every weekly provider at once.
		/// </summary>
		public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSubtitlesPackOneWeekTitle;

			public override string Description => Monetization.StripeCheckoutSubtitlesPackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
		}

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSubtitlesPackOneMonthTitle;

			public override string Description => Monetization.StripeCheckoutSubtitlesPackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSubtitlesPackUnlimitedTitle;

			public override string Description => Monetization.StripeCheckoutSubtitlesPackFeatures;

			public override string CheckoutFooter => string.Empty;
		}

		/// <summary>
		/// Sale and unlimited both end with an empty footer; only the title tells them apart.
		/// </summary>
		public class SaleTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSubtitlesPackSaleTitle;

			public override string Description => Monetization.StripeCheckoutSubtitlesPackFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
