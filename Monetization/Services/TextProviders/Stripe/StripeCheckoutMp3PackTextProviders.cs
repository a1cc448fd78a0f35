/*
 * Holds the shared mp3 pack checkout text providers for weekly, monthly, unlimited and sale
 * offers. Each is created once as a static property value and returned directly by the checkout
 * factory. All four share the mp3 feature description, and only the two timed subscriptions show a
 * renewal footer.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutMp3PackTextProviders
	{
		/// <summary>
		/// The same object comes back on every read, so a single instance serves all checkouts.
		/// </summary>
		public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

		public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutMp3PackOneWeekTitle;

			public override string Description => Monetization.StripeCheckoutMp3PackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
		}

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutMp3PackOneMonthTitle;

			public override string Description => Monetization.StripeCheckoutMp3PackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutMp3PackUnlimitedTitle;

			public override string Description => Monetization.StripeCheckoutMp3PackFeatures;

			public override string CheckoutFooter => string.Empty;
		}

		/// <summary>
		/// The sale text follows the unlimited layout: its own title, the shared features and an
		/// empty footer.
		/// </summary>
		public class SaleTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutMp3PackSaleTitle;

			public override string Description => Monetization.StripeCheckoutMp3PackFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
