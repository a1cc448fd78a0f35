/*
 * Immutable offer whose total is its price plus its extra items' prices, summed again on every
 * read of TotalPrice.
 */
using System.Collections.Generic;
using System.Linq;

namespace Monetization.Payments
{
    public class Offer : IOffer
    {
        public Offer(decimal price, Products product, PackType pack, OfferType type, Currency currency,
            string description = null, decimal crossedOutPrice = 0, IEnumerable<IAdditionalOfferItem> additionalItems = null)
        {
            Price = price;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            Description = description;
            CrossedOutPrice = crossedOutPrice;
            // A null list becomes an empty sequence, so TotalPrice and Program's listing enumerate
            // without a null check and the total then equals Price; with items at 3.50 and 1.00, a
            // price of 9.99 gives TotalPrice 14.49.
            AdditionalItems = additionalItems ?? Enumerable.Empty<IAdditionalOfferItem>();
        }

        public decimal Price { get; }

        /// <summary>
        /// The offer price plus the prices of its additional items.
        /// </summary>
        public decimal TotalPrice => Price + AdditionalItems.Sum(item => item.Price);

        public Products Product { get; }

        public PackType Pack { get; }

        public OfferType Type { get; }

        public Currency Currency { get; }

        public string Description { get; }

        public decimal CrossedOutPrice { get; }

        public IEnumerable<IAdditionalOfferItem> AdditionalItems { get; }
    }
}
