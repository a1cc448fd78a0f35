/*
 * Currencies an offer can be priced in; ToCurrencyCode returns the member name.
 */
namespace Monetization.Payments
{
    public enum Currency
    {
        USD,
        EUR
    }
}
