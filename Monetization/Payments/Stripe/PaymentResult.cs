/*
 * Outcome of a charge: a status plus server or exception text.
 */
namespace Monetization.Payments.Stripe
{
    public class PaymentResult
    {
        public StripeOperationStatus Status { get; set; }

        public string Diagnostics { get; set; }
    }
}
