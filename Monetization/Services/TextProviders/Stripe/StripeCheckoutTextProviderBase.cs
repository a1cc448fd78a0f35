/*
 * Shares the three checkout popup texts across all offers and leaves title, description and footer
 * to the subclasses.
 */
namespace Monetization.Services.TextProviders.Stripe
{
	using Monetization = global::Monetization.Resources.Monetization;

	public abstract class StripeCheckoutTextProviderBase : IStripeCheckoutTextProvider
	{
		/// <summary>
		/// Captured once at construction, unlike the abstract members, so the shared static
		/// providers keep the value read at that moment.
		/// </summary>
		public string ErrorPopupText { get; } = Monetization.StripeCheckoutFailMessageBox;

		public string SuccessPopupText { get; } = Monetization.StripeCheckoutSuccessMessageBox;

		public string LoadingPopupText { get; } = Monetization.StripeCheckoutLoadingMessageBox;

		public abstract string Title { get; }

		public abstract string Description { get; }

		public abstract string CheckoutFooter { get; }
	}
}
