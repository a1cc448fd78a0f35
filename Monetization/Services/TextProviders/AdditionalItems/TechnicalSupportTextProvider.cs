/*
 * Supplies the technical support cart title and description; each property read goes straight to
 * the resources class, with nothing cached.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
	using Monetization = global::Monetization.Resources.Monetization;

	public class TechnicalSupportTextProvider : IAdditionalItemTextProvider
    {
		public string Title => Monetization.TechnicalSupportStripeShoppingCartTitle;
		public string Description => Monetization.TechnicalSupportStripeShoppingCartDescription;
	}
}
