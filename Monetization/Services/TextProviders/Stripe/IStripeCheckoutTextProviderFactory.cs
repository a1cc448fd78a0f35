/*
 * Picks checkout texts for an offer; Program treats null as an unsupported product.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.Stripe
{
    public interface IStripeCheckoutTextProviderFactory
    {
        IStripeCheckoutTextProvider GetTextProvider(IOffer offer);
    }
}
