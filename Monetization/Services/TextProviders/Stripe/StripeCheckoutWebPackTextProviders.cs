/*
 * Holds the shared web pack checkout text providers for weekly, monthly, unlimited and sale
 * offers. Each is created once as a static property value and returned directly by the checkout
 * factory. All four share the web pack feature description, and only the two timed subscriptions
 * show a renewal footer.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutWebPackTextProviders
	{
		/// <summary>
		/// Each read yields the same instance, so the providers must not carry per-checkout data.
		/// </summary>
		public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

		public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutWebPackOneWeekTitle;

			public override string Description => Monetization.StripeCheckoutWebPackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
		}

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutWebPackOneMonthTitle;

			public override string Description => Monetization.StripeCheckoutWebPackFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutWebPackUnlimitedTitle;

			public override string Description => Monetization.StripeCheckoutWebPackFeatures;

			public override string CheckoutFooter => string.Empty;
		}

		/// <summary>
		/// The sale offer shows its own title with the shared features and no renewal footer.
		/// </summary>
		public class SaleTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutWebPackSaleTitle;

			public override string Description => Monetization.StripeCheckoutWebPackFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
