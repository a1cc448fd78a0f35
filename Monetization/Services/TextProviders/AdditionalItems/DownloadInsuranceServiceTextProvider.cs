/*
 * Supplies the download insurance cart title and description; the alias makes Monetization name
 * the resources class rather than the namespace.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
	using Monetization = global::Monetization.Resources.Monetization;

	public class DownloadInsuranceServiceTextProvider : IAdditionalItemTextProvider
    {
		public string Title => Monetization.DownloadInsuranceServiceStripeShoppingCartTitle;
		public string Description => Monetization.DownloadInsuranceServiceStripeShoppingCartDescription;
	}
}
