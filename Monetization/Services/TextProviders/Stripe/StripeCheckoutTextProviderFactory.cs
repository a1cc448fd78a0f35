/*
 * Picks the checkout text provider for an offer by switching on its product and returns one of the
 * shared static instances from the per-pack holder classes. The same object comes back on every
 * call for a given product, so nothing is built per checkout. Products not listed here, including
 * the one-time additional items handled by the other factory, get null instead of an exception.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.Stripe
{
    public class StripeCheckoutTextProviderFactory : IStripeCheckoutTextProviderFactory
    {
        /// <summary>
        /// A null offer throws NullReferenceException when Product is read; only the product is
        /// used, not any other offer data.
        /// </summary>
        public IStripeCheckoutTextProvider GetTextProvider(IOffer offer)
        {
            switch (offer.Product)
            {
                // Gold pack is the only one with an Exit entry; the case order within each group
                // is free, since a switch picks by value, not by position.
                case Products.StripeGoldPackOneWeek:
                    return StripeCheckoutGoldPackTextProviders.OneWeek;
                case Products.StripeGoldPackOneMonth:
                    return StripeCheckoutGoldPackTextProviders.OneMonth;
                case Products.StripeGoldPackUnlimited:
                    return StripeCheckoutGoldPackTextProviders.Unlimited;
                case Products.StripeGoldPackSale:
                    return StripeCheckoutGoldPackTextProviders.Sale;
                case Products.StripeGoldPackExit:
                    return StripeCheckoutGoldPackTextProviders.Exit;

                // Super speed lists sale before unlimited; the mapping itself matches the other
                // four-offer packs.
                case Products.StripeSuperSpeedPackOneWeek:
                    return StripeCheckoutSuperSpeedPackTextProviders.OneWeek;
                case Products.StripeSuperSpeedPackOneMonth:
                    return StripeCheckoutSuperSpeedPackTextProviders.OneMonth;
                case Products.StripeSuperSpeedPackSale:
                    return StripeCheckoutSuperSpeedPackTextProviders.Sale;
                case Products.StripeSuperSpeedPackUnlimited:
                    return StripeCheckoutSuperSpeedPackTextProviders.Unlimited;

                // The remove-branding sale product maps to the provider whose title is the
                // exit-offer resource.
                case Products.StripeRemoveBrandingPackOneMonth:
                    return StripeCheckoutRemoveBrandingTextProviders.OneMonth;
                case Products.StripeRemoveBrandingPackOneWeek:
                    return StripeCheckoutRemoveBrandingTextProviders.OneWeek;
                case Products.StripeRemoveBrandingPackSale:
                    return StripeCheckoutRemoveBrandingTextProviders.Sale;
                case Products.StripeRemoveBrandingPackUnlimited:
                    return StripeCheckoutRemoveBrandingTextProviders.Unlimited;

                // Mega pack has no weekly or sale products here; its six-month product maps to the
                // SixMonths provider.
                case Products.StripeMegaPackOneMonth:
                    return StripeCheckoutMegaPackTextProviders.OneMonth;
                case Products.StripeMegaPackSixMonths:
                    return StripeCheckoutMegaPackTextProviders.SixMonths;
                case Products.StripeMegaPackUnlimited:
                    return StripeCheckoutMegaPackTextProviders.Unlimited;

                case Products.StripeWebPackOneWeek:
                    return StripeCheckoutWebPackTextProviders.OneWeek;
                case Products.StripeWebPackOneMonth:
                    return StripeCheckoutWebPackTextProviders.OneMonth;
                case Products.StripeWebPackSale:
                    return StripeCheckoutWebPackTextProviders.Sale;
                case Products.StripeWebPackUnlimited:
                    return StripeCheckoutWebPackTextProviders.Unlimited;

                case Products.StripeSubtitlesPackOneWeek:
                    return StripeCheckoutSubtitlesPackTextProviders.OneWeek;
                case Products.StripeSubtitlesPackOneMonth:
                    return StripeCheckoutSubtitlesPackTextProviders.OneMonth;
                case Products.StripeSubtitlesPackSale:
                    return StripeCheckoutSubtitlesPackTextProviders.Sale;
                case Products.StripeSubtitlesPackUnlimited:
                    return StripeCheckoutSubtitlesPackTextProviders.Unlimited;

                case Products.StripeMp3PackOneWeek:
                    return StripeCheckoutMp3PackTextProviders.OneWeek;
                case Products.StripeMp3PackOneMonth:
                    return StripeCheckoutMp3PackTextProviders.OneMonth;
                case Products.StripeMp3PackSale:
                    return StripeCheckoutMp3PackTextProviders.Sale;
                case Products.StripeMp3PackUnlimited:
                    return StripeCheckoutMp3PackTextProviders.Unlimited;

                // Super sale pack exists only as unlimited.
                case Products.StripeSuperSalePackUnlimited:
                    return StripeCheckoutSuperSalePackTextProviders.Unlimited;

                // Null, not an exception: callers must check for it, unlike
                // AdditionalItemTextProviderFactory, which throws for unknown products.
                default:
                    return null;
            }
        }
    }
}
