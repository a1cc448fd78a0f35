/*
 * Billing kinds of an offer; IsSubscription treats every kind but OneTime as recurring.
 */
namespace Monetization.Payments
{
    public enum OfferType
    {
        Subscribe,
        Recurrent,
        RecurrentYearly,
        OneTime,
        Weekly,
        Monthly,
        Semiyearly,
        Yearly
    }
}
