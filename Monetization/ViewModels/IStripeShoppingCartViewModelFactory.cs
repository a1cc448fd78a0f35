/*
 * Builds a cart for one payment session and its offer.
 */
using Monetization.Payments;

namespace Monetization.ViewModels
{
	public interface IStripeShoppingCartViewModelFactory
	{
		IStripeShoppingCartViewModel CreateViewModel(IPaymentInfo paymentInfo);
	}
}
