/*
 * Charges an offer to a customer asynchronously, giving a status and diagnostics.
 */
using System.Threading.Tasks;

namespace Monetization.Payments.Stripe
{
    public interface IStripePayments
    {
        Task<PaymentResult> Pay(IOffer offer, Customer customer);
    }
}
