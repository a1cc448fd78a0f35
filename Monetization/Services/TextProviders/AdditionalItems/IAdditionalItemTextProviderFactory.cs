/*
 * Picks the text provider for an extra item by its product.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public interface IAdditionalItemTextProviderFactory
    {
        IAdditionalItemTextProvider GetTextProvider(Products product);
    }
}
