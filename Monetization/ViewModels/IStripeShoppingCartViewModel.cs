/*
 * Contract of the checkout cart a view binds to: the user fills card and e-mail fields, commands
 * pay by card or PayPal, close or open the terms, and events report each step. Program drives one
 * and prints its read-only state.
 */
using System;
using System.Windows.Input;
using Monetization.Model;
using Monetization.Services.TextProviders.Stripe;

namespace Monetization.ViewModels
{
	public interface IStripeShoppingCartViewModel
	{
		event EventHandler<PayButtonClickedEventArgs> OnPayButtonClicked;
		event EventHandler<PayWithPayPalButtonClickedEventArgs> OnPayWithPayPalButtonClicked;
		event Action ClosePressed;
		event Action CardPreCheckFail;
		event EventHandler<SuccessfulPaymentEventArgs> PaymentProcessSuccessful;
		event EventHandler<PayPalOpenedEventArgs> PayPalTabOpened;
		event Action PayPalTabClosed;
		event Action PaymentProcessFail;

		ICommand CloseCommand { get; }
		ICommand ClosePopupCommand { get; }
		ICommand PayWithStripeCommand { get; }
		/// <summary>
		/// Program executes PayWithStripeCommand and then polls its CanExecute until true, but runs
		/// this one without waiting.
		/// </summary>
		ICommand PayWithStripeSyncCommand { get; }
		ICommand PayWithPayPalCommand { get; }
		ICommand InputFieldGotFocusCommand { get; }
		ICommand TermsOfUseClickCommand { get; }

		string PackImagePath { get; }
		string CardNumber { get; set; }
		string Month { get; set; }
		string Year { get; set; }
		string CVC { get; set; }
		string Email { get; set; }
		/// <summary>
		/// Per-field validity flags, printed by Program after the chosen action.
		/// </summary>
		bool IsCardNumberValid { get; }
		bool IsMonthValid { get; }
		bool IsYearValid { get; }
		bool IsCvcValid { get; }
		bool IsEmailValid { get; }
		string Price { get; }
		string TotalPrice { get; }
		string SubscriptionRenewInformation { get; }
		IStripeCheckoutTextProvider TextProvider { get; }
		string StripeErrorMessage { get; }
		StripeShoppingCartState State { get; }
		/// <summary>
		/// Set-only: the view writes the PayPal option's checked state, and nothing reads it back
		/// through this contract.
		/// </summary>
		bool PayPalPaymentOptionButtonChecked { set; }
		bool IsTabsVisible { get; }
		bool IsSubscriptionInfoVisible { get; }
		string TermsOfUseButtonLabel { get; }
		bool HavePriceDetails { get; }
		PriceDetail[] PriceDetails { get; }
		string PriceDetailTitleText { get; }
	}
}
