/*
 * Pairs an offer with a fresh random session id, made once per instance.
 */
using System;
using Monetization.Payments;

namespace Example
{
    public class PaymentInfo : IPaymentInfo
    {
        public PaymentInfo(IOffer offer) => Offer = offer;

        public IOffer Offer { get; }

        public Guid PaymentSessionId { get; } = Guid.NewGuid();
    }
}
