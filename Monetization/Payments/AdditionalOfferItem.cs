/*
 * An extra product sold with an offer, fixed at construction; Offer.TotalPrice adds its Price to
 * the offer's.
 */
namespace Monetization.Payments
{
    public class AdditionalOfferItem : IAdditionalOfferItem
    {
        public AdditionalOfferItem(Products product, OfferType type, decimal price)
        {
            Product = product;
            Type = type;
            Price = price;
        }

        public Products Product { get; }

        public OfferType Type { get; }

        public decimal Price { get; }
    }
}
