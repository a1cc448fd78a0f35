/*
 * Holds the shared remove-branding checkout text providers for weekly, monthly, unlimited and sale
 * offers, each created once and returned by the checkout factory. All four share one feature
 * description, and the timed subscriptions reuse the common renewal labels that the other packs
 * also use.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutRemoveBrandingTextProviders
	{
		public static IStripeCheckoutTextProvider OneWeek { get; } = new OneWeekSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider OneMonth { get; } = new OneMonthSubscriptionTextProvider();

		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public static IStripeCheckoutTextProvider Sale { get; } = new SaleTextProvider();

		/// <summary>
		/// The footer is the shared one-week renewal label, the same string used by the gold, mp3,
		/// web, subtitles and super speed weekly providers.
		/// </summary>
		public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.RemoveBrandingStripeShoppingCartWeekTitle;

			public override string Description => Monetization.RemoveBrandingStripeShoppingCartFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel;
		}

		public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.RemoveBrandingStripeShoppingCartMonthTitle;

			public override string Description => Monetization.RemoveBrandingStripeShoppingCartFeatures;

			public override string CheckoutFooter => Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel;
		}

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.RemoveBrandingStripeShoppingCartUnlimitedTitle;

			public override string Description => Monetization.RemoveBrandingStripeShoppingCartFeatures;

			public override string CheckoutFooter => string.Empty;
		}

		/// <summary>
		/// The sale provider takes its title from the exit-offer resource, so editing that string
		/// changes this sale checkout; this pack has no separate Exit provider.
		/// </summary>
		public class SaleTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.RemoveBrandingStripeShoppingCartExitOfferTitle;

			public override string Description => Monetization.RemoveBrandingStripeShoppingCartFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
