/*
 * Holds the single shared checkout text provider for the super sale pack, which offers only an
 * unlimited term, with its own title and features and no renewal footer.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public static class StripeCheckoutSuperSalePackTextProviders
	{
		public static IStripeCheckoutTextProvider Unlimited { get; } = new UnlimitedTextProvider();

		public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
		{
			public override string Title => Monetization.StripeCheckoutSuperSalePackUnlimitedTitle;

			public override string Description => Monetization.StripeCheckoutSuperSalePackFeatures;

			public override string CheckoutFooter => string.Empty;
		}
	}
}
