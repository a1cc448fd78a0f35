/*
 * Charge outcomes: success, a rejected card field, bad parameters, a decline, or no server.
 */
namespace Monetization.Payments.Stripe
{
    public enum StripeOperationStatus
    {
        Successful,
        CardNumberFieldError,
        MonthFieldError,
        YearFieldError,
        CvcFieldError,
        InvalidParameters,
        CardDeclined,
        ServerUnreachable
    }
}
