/*
 * Event data holding the payment info of a pay-button click, set once.
 */
using System;
using Monetization.Payments;

namespace Monetization.Model
{
	public class PayButtonClickedEventArgs : EventArgs
	{
		public PayButtonClickedEventArgs(IPaymentInfo paymentInfo)
		{
			PaymentInfo = paymentInfo;
		}

		public IPaymentInfo PaymentInfo { get; }
	}
}
