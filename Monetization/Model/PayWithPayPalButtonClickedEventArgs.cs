/*
 * Event data for a PayPal pay click, holding only the offer.
 */
using System;
using Monetization.Payments;

namespace Monetization.Model
{
	public class PayWithPayPalButtonClickedEventArgs : EventArgs
	{
		public PayWithPayPalButtonClickedEventArgs(IOffer offer)
		{
			Offer = offer;
		}

		public IOffer Offer { get; }
	}
}
