/*
 * Memberless interface; any class can implement it without code.
 */
namespace Monetization.ResultHandlers
{
    public interface IOfferResultHandler
    {
    }
}
