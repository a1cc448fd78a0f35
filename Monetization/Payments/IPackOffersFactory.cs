/*
 * Declares a factory contract that turns price providers into purchasable pack offers. The methods
 * fall into three groups by the provider they take: subscription price providers give offer
 * sequences per pack, unlimited price providers give single exit or super-sale offers, and
 * discount price providers give one discounted offer per pack.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public interface IPackOffersFactory
    {
        /// <summary>
        /// Each subscription-priced method returns a sequence, so one pack can yield several
        /// offers; the count depends on the implementation and the provider.
        /// </summary>
        IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetMegaPackEverywhereOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        /// <summary>
        /// Exit-offer and super-sale methods take an unlimited price provider and return one offer
        /// rather than a sequence.
        /// </summary>
        IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider);

        IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider);

        /// <summary>
        /// Each discount method returns a single offer priced by the discount provider, even where
        /// its name is plural.
        /// </summary>
        IOffer GetDiscountWebPackOffer(IDiscountPriceProvider discountPriceProvider);

        IOffer GetDiscountGoldPackOffers(IDiscountPriceProvider discountPriceProvider);

        IOffer GetDiscountMp3PackOffers(IDiscountPriceProvider discountPriceProvider);

        IOffer GetDiscountSubtitlesPackOffers(IDiscountPriceProvider discountPriceProvider);

        IOffer GetDiscountSuperSpeedPackOffers(IDiscountPriceProvider discountPriceProvider);

        IOffer GetDiscountRemoveBrandingPackOffers(IDiscountPriceProvider discountPriceProvider);
    }
}
