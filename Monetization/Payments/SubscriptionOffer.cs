/*
 * An offer with a separate renewal price, counted in neither Price nor TotalPrice; its base gets
 * no extra items, so TotalPrice equals Price.
 */
namespace Monetization.Payments
{
    public class SubscriptionOffer : Offer
    {
        public SubscriptionOffer(decimal price, Products product, PackType pack, OfferType type, Currency currency,
            string description, decimal crossedOutPrice, decimal renewalPrice)
            : base(price, product, pack, type, currency, description, crossedOutPrice)
        {
            RenewalPrice = renewalPrice;
        }

        public decimal RenewalPrice { get; }
    }
}
