/*
 * Texts the checkout shows: heading, description, footer, and error, success and loading pop-ups.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	public interface IStripeCheckoutTextProvider
	{
		string Title { get; }

		string Description { get; }

		string CheckoutFooter { get; }

		string ErrorPopupText { get; }

		string SuccessPopupText { get; }

		string LoadingPopupText { get; }
	}
}
