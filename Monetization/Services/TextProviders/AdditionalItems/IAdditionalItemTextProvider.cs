/*
 * Display title and description for an extra item of an offer.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
	public interface IAdditionalItemTextProvider
	{
		string Title { get; }

		string Description { get; }
	}
}
