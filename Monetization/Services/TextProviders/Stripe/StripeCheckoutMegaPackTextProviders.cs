/*
 * Holds the shared checkout text providers for the mega pack, which has monthly, six-month and
 * unlimited terms but no weekly or sale option. All three use the same feature description, and
 * each reads its strings from the resources class on every access.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutMegaPackTextProviders
	{
		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider SixMonths { get; } = new SixMonthsSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.MegaPackStripeShoppingCartMonthTitle;

			public override string Description => Monetization.MegaPackStripeShoppingCartFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class SixMonthsSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.MegaPackStripeShoppingCartSixMonthsTitle;

			public override string Description => Monetization.MegaPackStripeShoppingCartFeatures;

			/// <summary>
			/// The six-month renewal label appears nowhere else among these checkout providers.
			/// </summary>
			public override string CheckoutFooter => Monetization.StripeCheckoutSixMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.MegaPackStripeShoppingCartUnlimitedTitle;

			public override string Description => Monetization.MegaPackStripeShoppingCartFeatures;

			/// <summary>
			/// Unlimited is not renewed, so it shows an empty footer, as in the other packs.
			/// </summary>
			public override string CheckoutFooter => string.Empty;
		}
	}
}
