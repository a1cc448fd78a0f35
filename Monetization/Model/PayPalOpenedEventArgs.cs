/*
 * Event data holding the payment info when the PayPal tab opens.
 */
using System;
using Monetization.Payments;

namespace Monetization.Model
{
	public class PayPalOpenedEventArgs : EventArgs
	{
		public PayPalOpenedEventArgs(IPaymentInfo paymentInfo)
		{
			PaymentInfo = paymentInfo;
		}

		public IPaymentInfo PaymentInfo { get; }
	}
}
