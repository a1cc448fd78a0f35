/*
 * Pairs an offer with the id of its payment session.
 */
using System;

namespace Monetization.Payments
{
    public interface IPaymentInfo
    {
        IOffer Offer { get; }

        Guid PaymentSessionId { get; }
    }
}
