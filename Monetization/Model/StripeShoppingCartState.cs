/*
 * Checkout stages: entering details, loading, then success or failure.
 */
namespace Monetization.Model
{
	public enum StripeShoppingCartState
	{
		Enter,
		Loading,
		Success,
		Fail
	}
}
