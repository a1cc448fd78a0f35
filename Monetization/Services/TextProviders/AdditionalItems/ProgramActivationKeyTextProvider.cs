/*
 * Supplies the program activation key cart title and description, read afresh from the resources
 * class each time a property is read.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
	using Monetization = global::Monetization.Resources.Monetization;

	public class ProgramActivationKeyTextProvider : IAdditionalItemTextProvider
    {
		public string Title => Monetization.ProgramActivationKeyStripeShoppingCartTitle;
		public string Description => Monetization.ProgramActivationKeyStripeShoppingCartDescription;
	}
}
