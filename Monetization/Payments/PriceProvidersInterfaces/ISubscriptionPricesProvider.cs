/*
 * Initial and regular short- and long-period prices plus an unlimited one, answered by CommandLine
 * from arguments.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISubscriptionPricesProvider
    {
        decimal GetInitialShortPeriodPrice();

        decimal GetShortPeriodPrice();

        decimal GetInitialLongPeriodPrice();

        decimal GetLongPeriodPrice();

        decimal GetUnlimitedPeriodPrice();
    }
}
