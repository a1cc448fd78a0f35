/*
 * Every offer type except OneTime counts as a subscription.
 */
namespace Monetization.Payments
{
    public static class OfferTypeExtensions
    {
        public static bool IsSubscription(this OfferType offerType)
        {
            return offerType != OfferType.OneTime;
        }
    }
}
