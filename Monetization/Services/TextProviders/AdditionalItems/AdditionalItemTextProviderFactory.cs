/*
 * Maps each of three one-time products to a new provider of its cart title and description, built
 * fresh on every call; any other product is refused with an ArgumentException naming it.
 */
using System;
using Monetization.Payments;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public class AdditionalItemTextProviderFactory : IAdditionalItemTextProviderFactory
    {
        public IAdditionalItemTextProvider GetTextProvider(Products product)
        {
            switch (product)
            {
                case Products.StripeProgramActivationKeyOneTime: return new ProgramActivationKeyTextProvider();
                case Products.StripeDownloadInsuranceServiceOneTime: return new DownloadInsuranceServiceTextProvider();
                case Products.StripeTechnicalSupportOneTime: return new TechnicalSupportTextProvider();
                default:
                    throw new ArgumentException($"{nameof(product)} {product} is not additional item!");
            }
        }
    }
}
