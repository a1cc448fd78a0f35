/*
 * Event data holding the payment info of a completed payment.
 */
using System;
using Monetization.Payments;

namespace Monetization.Model
{
	public class SuccessfulPaymentEventArgs : EventArgs
	{
		public SuccessfulPaymentEventArgs(IPaymentInfo paymentInfo)
		{
			PaymentInfo = paymentInfo;
		}

		public IPaymentInfo PaymentInfo { get; }
	}
}
