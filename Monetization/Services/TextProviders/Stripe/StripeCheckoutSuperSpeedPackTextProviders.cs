/*
 * Holds the shared super speed pack checkout text providers for weekly, monthly, unlimited and
 * sale offers. Each is created once as a static property value and returned directly by the
 * checkout factory. All four share the super speed feature description, and only the two timed
 * subscriptions carry a renewal footer.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutSuperSpeedPackTextProviders
	{
		/// <summary>
		/// The same instance is returned on every read, so all checkouts for this product share one
		/// provider.
		/// </summary>
		public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

		public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSuperSpeedOneWeekTitle;

			public override string Description => Monetization.StripeCheckoutSuperSpeedFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
		}

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSuperSpeedOneMonthTitle;

			public override string Description => Monetization.StripeCheckoutSuperSpeedFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSuperSpeedUnlimitedTitle;

			public override string Description => Monetization.StripeCheckoutSuperSpeedFeatures;

			public override string CheckoutFooter => string.Empty;
		}

		/// <summary>
		/// The sale offer is not renewed, so its footer is empty, like the unlimited one.
		/// </summary>
		public class SaleTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSuperSpeedSaleTitle;

			public override string Description => Monetization.StripeCheckoutSuperSpeedFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
