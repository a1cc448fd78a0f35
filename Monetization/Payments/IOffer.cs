/*
 * Read-only terms of an offer: product, pack, billing type, currency, own and total price,
 * crossed-out price and extra items.
 */
using System.Collections.Generic;

namespace Monetization.Payments
{
    public interface IOffer
    {
        decimal Price { get; }

        decimal TotalPrice { get; }

        Products Product { get; }

        PackType Pack { get; }

        OfferType Type { get; }

        Currency Currency { get; }

        decimal CrossedOutPrice { get; }

        IEnumerable<IAdditionalOfferItem> AdditionalItems { get; }
    }
}
