/*
 * View model for a card-payment checkout screen. It exposes the card and email fields, price
 * labels, a price breakdown and the commands a view binds to. The pay command checks the fields
 * locally, calls IStripePayments.Pay, moves State from Enter to Loading and then to Success or
 * Fail, and raises events for outside listeners along the way. A successful purchase is recorded
 * in Settings.Default.Offers, and any later pay attempt for that product just closes the screen.
 * The Is*Valid flags are shared by the local pre-check, the mapping of failed payment results, and
 * the focus command that resets them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Analytics;
using Analytics.Events.FVC;
using Common.Commands;
using Common.Services;
using Common.Tools;
using Common.Tools.Utils;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.Stripe;
using Monetization.Properties;
using Monetization.Resources;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.ViewModels
{
	public class StripeShoppingCartViewModel : ViewModelBase, IStripeShoppingCartViewModel
	{
		#region const
		/// <summary>
		/// Subtracted as a flat amount from exit-offer prices in labels and the breakdown, e.g.
		/// 29.99 becomes 19.99.
		/// </summary>
		private const int    ExitOfferDiscountAmount            = 10;
		/// <summary>
		/// Both tags are placeholders in the text provider's CheckoutFooter, replaced once in the
		/// constructor.
		/// </summary>
		private const string RenewalPriceTag                    = "%price%";
		private const string RenewalDateTag                     = "%date%";
		#endregion

		#region Private fields

		private readonly INavigator                                     _navigator;
		private readonly StripeLegalDocumentsOpener                     _legalDocumentsOpener;
		private readonly IStripePayments                                _stripePayments;
		private readonly IPaymentInfo                                   _paymentInfo;
		private readonly GeoIpDataGetter                                _geoIpDataGetter;
		private readonly IAnalytics                                     _analytics;
		private readonly IEmailValidator                                _emailValidator;
		private readonly IAdditionalItemTextProviderFactory             _additionalItemTextProviderFactory;

		private StripeShoppingCartState         _state;
		private ICommand                        _closeCommand;
		private ICommand                        _payWithStripeSyncCommand;
		private ICommand                        _payWithStripeCommand;
		private ICommand                        _payWithPayPalCommand;
		private ICommand                        _closePopupCommand;
		private ICommand                        _inputFieldGotFocusCommand;
		private ICommand                        _termsOfUseClickCommand;
		private string                          _month;
		private string                          _cardNumber;
		private string                          _year;
		private string                          _cvc;
		private string                          _email;
		private string                          _stripeErrorMessage;
		private bool                            _isCardNumberValid;
		private bool                            _isMonthValid;
		private bool                            _isYearValid;
		private bool                            _isCvcValid;
		private bool                            _isEmailValid;
		private bool                            _wasPayPalTabOpened;
		private bool                            _isSubscriptionInfoVisible;
		private string                          _price;
		private string                          _totalPrice;
		private IStripeCheckoutTextProvider     _textProvider;
		/// <summary>
		/// Read by CanExecutePayWithStripeCommand for both pay commands; cleared while a payment
		/// attempt runs so a second attempt cannot start.
		/// </summary>
		private bool                            _canExecutePayWithStripeCommand = true;
		#endregion

		#region Events

		public event EventHandler<PayButtonClickedEventArgs>              OnPayButtonClicked;
		public event EventHandler<PayWithPayPalButtonClickedEventArgs>    OnPayWithPayPalButtonClicked;
		public event Action                                               ClosePressed;
		public event Action                                               CardPreCheckFail;
		public event EventHandler<SuccessfulPaymentEventArgs>             PaymentProcessSuccessful;
		public event EventHandler<PayPalOpenedEventArgs>                  PayPalTabOpened;
		public event Action                                               PayPalTabClosed;
		public event Action                                               PaymentProcessFail;


		#endregion

		#region Commands

		public ICommand CloseCommand
		{
			// Every command is created lazily on first read and the same instance is returned
			// afterwards.
			get { return _closeCommand                         ?? (_closeCommand = new DelegateCommand(ExecuteCloseCommand)); }
		}

		public ICommand ClosePopupCommand
		{
			// Only resets State to Enter, leaving the entered card data and validity flags as they
			// are.
			get { return _closePopupCommand                    ?? (_closePopupCommand = new DelegateCommand(ClosePopupCommandExecute)); }
		}

		public ICommand PayWithStripeCommand
		{
			get { return _payWithStripeCommand                 ?? (_payWithStripeCommand = new DelegateCommand(() => ExecutePayWithStripeCommand(), CanExecutePayWithStripeCommand)); }
		}

		public ICommand PayWithStripeSyncCommand
		{
			// Same handler as PayWithStripeCommand, but it blocks on the payment task and on the
			// post-success delay instead of awaiting them.
			get { return _payWithStripeSyncCommand             ?? (_payWithStripeSyncCommand = new DelegateCommand(() => ExecutePayWithStripeCommand(true), CanExecutePayWithStripeCommand)); }
		}

		public ICommand PayWithPayPalCommand
		{
			get { return _payWithPayPalCommand                 ?? (_payWithPayPalCommand = new DelegateCommand(ExecutePayWithPayPalCommand)); }
		}

		public ICommand InputFieldGotFocusCommand
		{
			// Focusing any input clears the invalid marks on all five fields, not just the focused
			// one.
			get { return _inputFieldGotFocusCommand            ?? (_inputFieldGotFocusCommand = new DelegateCommand(RemoveInvalidFieldsHighlighting)); }
		}

		public ICommand TermsOfUseClickCommand
		{
            get { return _termsOfUseClickCommand                ?? (_termsOfUseClickCommand = new DelegateCommand(_legalDocumentsOpener.OpenTermsOfUse)); }
		}

		#endregion

		#region Public properties

		public string PackImagePath
		{
			get
			{
				// Packs without a case of their own, including ExitOffer, fall through to the
				// default image.
				switch (_paymentInfo.Offer.Pack)
				{
					case PackType.SpeedBooster:
						return "../../Images/Offers/gold.png";
					case PackType.Superspeed:
						return "../../Images/Offers/superspeed.png";
					case PackType.Mega:
						return "../../Images/Offers/mega.png";
					case PackType.Subtitles:
						return "../../Images/Offers/subtitles.png";
					case PackType.Web:
						return "../../Images/Offers/web.png";
					case PackType.Supersale:
						return "../../Images/Offers/supersale.png";
					default:
						return "../../Images/Offers/default.png";
				}
			}
		}

		public string CardNumber
		{
			get { return _cardNumber; }
			set
			{
				_cardNumber = value;
				OnPropertyChanged("CardNumber");
			}
		}

		public string Month
		{
			get { return _month; }
			set
			{
				_month = value;
				OnPropertyChanged("Month");
			}
		}

		public string Year
		{
			get { return _year; }
			set
			{
				_year = value;
				OnPropertyChanged("Year");
			}
		}

		public string CVC
		{
			get { return _cvc; }
			set
			{
				_cvc = value;
				OnPropertyChanged("CVC");
			}
		}

		public string Email
		{
			get { return _email; }
			set
			{
				// Surrounding whitespace is removed before storing; a null value stays null.
				_email = value?.Trim();
				OnPropertyChanged("Email");
			}
		}

	    public bool IsCardNumberValid
		{
			get { return _isCardNumberValid; }
			set
			{
				_isCardNumberValid = value;
				OnPropertyChanged("IsCardNumberValid");
			}
		}

		public bool IsMonthValid
		{
			get { return _isMonthValid; }
			set
			{
				_isMonthValid = value;
				OnPropertyChanged("IsMonthValid");
			}
		}

		public bool IsYearValid
		{
			get { return _isYearValid; }
			set
			{
				_isYearValid = value;
				OnPropertyChanged("IsYearValid");
			}
		}

		public bool IsCvcValid
		{
			get { return _isCvcValid; }
			set
			{
				_isCvcValid = value;
				OnPropertyChanged("IsCvcValid");
			}
		}

		public bool IsEmailValid
		{
			get { return _isEmailValid; }
			set
			{
				_isEmailValid = value;
				OnPropertyChanged("IsEmailValid");
			}
		}

		public string Price
		{
			get { return _price; }
			set
			{
				_price = value;
				OnPropertyChanged("Price");
			}
		}

		public string TotalPrice
		{
			get { return _totalPrice; }
			set
			{
				_totalPrice = value;
				OnPropertyChanged("TotalPrice");
			}
		}

		/// <summary>
		/// Set only in the constructor, and stays null unless the offer is a SubscriptionOffer and
		/// the text provider has a footer.
		/// </summary>
		public string SubscriptionRenewInformation { get; }

		public IStripeCheckoutTextProvider TextProvider
		{
			get { return _textProvider; }
			set
			{
				_textProvider = value;
				OnPropertyChanged("TextProvider");
			}
		}

		public string StripeErrorMessage
		{
			get { return _stripeErrorMessage; }
			set
			{
				// Notification is skipped when the value is unchanged; State below works the same
				// way.
				if (_stripeErrorMessage == value)
					return;
				_stripeErrorMessage = value;
				OnPropertyChanged("StripeErrorMessage");
			}
		}

		public StripeShoppingCartState State
		{
			get { return _state; }
			set
			{
				if (_state == value)
					return;
				_state = value;
				OnPropertyChanged("State");
			}
		}

		/// <summary>
		/// Write-only. Checking raises PayPalTabOpened. Unchecking raises PayPalTabClosed only if
		/// the tab was checked at least once before, because _wasPayPalTabOpened is never reset.
		/// </summary>
		public bool PayPalPaymentOptionButtonChecked
		{
			set
			{
				if (value)
				{
					_wasPayPalTabOpened = true;
					PayPalTabOpened?.Invoke(this, new PayPalOpenedEventArgs(_paymentInfo));
				}
				else
				{
					if (_wasPayPalTabOpened)
						PayPalTabClosed?.Invoke();
				}
				OnPropertyChanged("PayPalPaymentOptionButtonChecked");
			}
		}

        private bool _isTabsVisible = true;

        public bool IsTabsVisible
        {
            get
            {
                return _isTabsVisible;
            }
            set
            {
                _isTabsVisible = value;
                OnPropertyChanged(nameof(IsTabsVisible));
            }
        }

        public bool IsSubscriptionInfoVisible
		{
			get { return _isSubscriptionInfoVisible; }
			set
			{
				_isSubscriptionInfoVisible = value;
				OnPropertyChanged("IsSubscriptionInfoVisible");
			}
		}

		public string TermsOfUseButtonLabel
		{
			get {
				// Subscription offers get their own terms label; every other offer type gets the
				// general one.
				if(_paymentInfo.Offer.Type.IsSubscription())
			        return Resources.Monetization.StripeCheckoutSubscriptionTermsLabel;
			    return Resources.Monetization.StripeCheckoutTermsLabel;
			}
		}

		#region Price breakdown display

        public bool HavePriceDetails
        {
            get
            {
                // Builds the whole PriceDetails array on each read just to test whether it is
                // empty.
                return PriceDetails.Any();
            }
        }

        public PriceDetail[] PriceDetails
        {
            get
            {
                // With no additional items the breakdown is empty, so HavePriceDetails is false
                // even though the offer itself has a price.
                if (!_paymentInfo.Offer.AdditionalItems.Any())
                    return new PriceDetail[0]; // empty array

                // One slot for the main offer plus one per additional item, e.g. two extras give a
                // three-element array.
                var result = new PriceDetail[_paymentInfo.Offer.AdditionalItems.Count() + 1];

				// add the main sale item
                var offerPrice = IsExitOffer(_paymentInfo) ? ApplyDiscountToExitOffer(_paymentInfo.Offer.Price) : _paymentInfo.Offer.Price;
				// Only the main item's price gets the exit-offer discount; additional item prices
				// are shown as they are.
				result[0] = new PriceDetail
                {
                    Title = TextProvider.Title,
                    Price = $"{_paymentInfo.Offer.Currency.ToCurrencyCode()} {offerPrice.ToString("0.00", CultureInfo.InvariantCulture)}",
                };

                // add all additional items
                var i = 1;
                foreach (var additionalItem in _paymentInfo.Offer.AdditionalItems)
                {
                    // Each additional item's title and description come from a text provider
                    // chosen by its product.
                    var additionalItemTextProvider = _additionalItemTextProviderFactory.GetTextProvider(additionalItem.Product);
                    result[i] = new PriceDetail
                    {
                        Title = additionalItemTextProvider.Title,
                        Description = additionalItemTextProvider.Description,
                        Price = $"{_paymentInfo.Offer.Currency.ToCurrencyCode()} {additionalItem.Price.ToString("0.00", CultureInfo.InvariantCulture)}",
                    };
                    i++;
                }

                return result;
            }
        }
		public string PriceDetailTitleText => Resources.Monetization.PriceDetailsStripeShopppingCartTitle;

		#endregion

		#endregion

        #region Constructor


		public StripeShoppingCartViewModel(
		    INavigator navigator,
		    StripeLegalDocumentsOpener legalDocumentsOpener,
		    IStripePayments stripePayments,
		    IStripeCheckoutTextProvider stripeCheckoutTextProvider,
		    IPaymentInfo paymentInfo,
		    GeoIpDataGetter geoIpDataGetter,
		    IAnalytics analytics,
		    IEmailValidator emailValidator,
		    IAdditionalItemTextProviderFactory additionalItemTextProviderFactory)
		{
			_navigator = navigator;
			_legalDocumentsOpener = legalDocumentsOpener;
			_stripePayments = stripePayments;
			_paymentInfo = paymentInfo;
			_geoIpDataGetter = geoIpDataGetter;
			_analytics = analytics;
			_emailValidator = emailValidator;
			_additionalItemTextProviderFactory = additionalItemTextProviderFactory;

			// Tabs are hidden only when all three hold: the split test was added, this client is
			// in its Enabled group, and the offer is a subscription.
			if (SplitTests.WasAdded<SubscriptionWithoutPayPalSplitTest>() && 
				SplitTests.GetSplitTestGroupFor<SubscriptionWithoutPayPalSplitTest>() == SubscriptionWithoutPayPalSplitTest.Groups.Enabled &&
				_paymentInfo.Offer.Type.IsSubscription())
			{
				IsTabsVisible = false;
			}
			else
			{
				IsTabsVisible = true;
			}

			State = StripeShoppingCartState.Enter;
			// TextProvider must be set before PriceDetails is read, because the first breakdown
			// row takes its title from it.
			TextProvider = stripeCheckoutTextProvider;
			Price = BuildPriceLabel(paymentInfo, info => info.Offer.Price);
			// Price and TotalPrice go through the same formatting and exit-offer discount; they
			// differ only in which offer amount is selected.
			TotalPrice = BuildPriceLabel(paymentInfo, info => info.Offer.TotalPrice);
			IsSubscriptionInfoVisible = _paymentInfo.Offer.Type.IsSubscription();
			if (paymentInfo.Offer is SubscriptionOffer subscriptionOffer)
			{
				// Renewal price is formatted like the other labels but never gets the exit-offer
				// discount.
				var renewalPrice = $"{subscriptionOffer.Currency.ToCurrencyCode()} {subscriptionOffer.RenewalPrice.ToString("0.00",CultureInfo.InvariantCulture)}";
				var footer = stripeCheckoutTextProvider.CheckoutFooter;
				if (footer !=null)
					SubscriptionRenewInformation = footer.Replace(RenewalPriceTag, renewalPrice)
														  .Replace(RenewalDateTag, GetSubscriptionRenewDate(subscriptionOffer).ToString("d", CultureInfo.CurrentUICulture));
			}
			// The bool validity flags default to false, so they are set to true here to start the
			// form with no field marked invalid.
			RemoveInvalidFieldsHighlighting();
		}

		/// <summary>
		/// The "0.00" pattern with the invariant culture always gives two decimals and a dot
		/// separator, e.g. 9.5 becomes "9.50", placed after the offer's currency code and a space.
		/// </summary>
		private static string BuildPriceLabel(IPaymentInfo paymentInfo, Func<IPaymentInfo, decimal> priceSelector)
		{
			var offerPrice = priceSelector(paymentInfo);
			if (IsExitOffer(paymentInfo))
				offerPrice = ApplyDiscountToExitOffer(offerPrice);
			return $"{paymentInfo.Offer.Currency.ToCurrencyCode()} {offerPrice.ToString("0.00", CultureInfo.InvariantCulture)}";
		}

		private static bool IsExitOffer(IPaymentInfo paymentInfo)
		{
			return paymentInfo.Offer.Pack == PackType.ExitOffer;
		}

		private static decimal ApplyDiscountToExitOffer(decimal exitOfferPrice)
		{
			return exitOfferPrice - ExitOfferDiscountAmount;
		}

		/// <summary>
		/// Counts from the local current time; offer types without a case get today's date.
		/// </summary>
		private DateTime GetSubscriptionRenewDate(SubscriptionOffer subscriptionOffer)
		{
			switch (subscriptionOffer.Type)
			{
				case OfferType.Yearly:
					return DateTime.Now.AddYears(1);
				case OfferType.Monthly:
					return DateTime.Now.AddMonths(1);
				case OfferType.Semiyearly:
					return DateTime.Now.AddMonths(6);
				case OfferType.Weekly:
					return DateTime.Now.AddDays(7);
				default:
					return DateTime.Now;
			}
		}

		#endregion

		#region Command Execution

		/// <summary>
		/// ClosePressed is raised before the navigator closes the screen, so it also fires after a
		/// successful payment and on the already-purchased path.
		/// </summary>
		private void ExecuteCloseCommand()
		{
			if (ClosePressed != null) ClosePressed();
			_navigator.CloseByInstance(this);
		}

		private void ClosePopupCommandExecute()
		{
			State = StripeShoppingCartState.Enter;
		}

		/// <summary>
		/// async void, so callers cannot await it. Any exception thrown after an await is not
		/// returned to the command.
		/// </summary>
		private async void ExecutePayWithStripeCommand(bool runSynchronously = false)
		{
			// The click event and its listeners run before any check, so they fire even when the
			// product was already bought or the pre-check fails.
			if (OnPayButtonClicked != null)
                OnPayButtonClicked(this, new PayButtonClickedEventArgs(_paymentInfo));
			// A product already stored in Settings.Default.Offers closes the screen without
			// charging again.
			if (Settings.Default.Offers.Cast<string>().Any(o => o == _paymentInfo.Offer.Product.ToString()))
			{
                ExecuteCloseCommand();
				return;
			}
			_canExecutePayWithStripeCommand = false;
			// Marks from an earlier attempt are cleared first, so only the current pre-check or
			// payment result can mark fields.
			RemoveInvalidFieldsHighlighting();
			if (!CardPreCheckPassed())
			{
				// On a failed pre-check the command is re-enabled, State stays unchanged and no
				// payment call is made.
				if (CardPreCheckFail != null) CardPreCheckFail();
				_canExecutePayWithStripeCommand = true;
                return;
			}
			State = StripeShoppingCartState.Loading;
			var cardInfo = new CardInfo
			{
				CVC = CVC,
				Month = Month,
				Year = Year,
				Number = CardNumber
			};
			// The payment session id is sent as ParamId, and the country comes from the geo-IP
			// lookup rather than from user input.
			var stripeCustomer = new Customer { ParamId = _paymentInfo.PaymentSessionId.ToString(), Card = cardInfo, Country = _geoIpDataGetter.CurrentCountry, Email = Email };
			_analytics.HandleEvent(new StripeShoppingCartClickEvent(_paymentInfo.Offer.Product.ToString()));
			PaymentResult result;
			// The sync variant waits on Result on the calling thread; the default variant awaits
			// the task.
			if (runSynchronously)
			{
				result =
		            _stripePayments.Pay(_paymentInfo.Offer, stripeCustomer).Result;
			}
			else
			{
				result =
		            await _stripePayments.Pay(_paymentInfo.Offer, stripeCustomer);
			}
			// Any status other than Successful, including the field-error statuses, goes to the
			// Fail branch.
			if (result.Status == StripeOperationStatus.Successful)
			{
				State = StripeShoppingCartState.Success;
				if (PaymentProcessSuccessful != null)
					PaymentProcessSuccessful(this, new SuccessfulPaymentEventArgs(_paymentInfo));
                
                if (runSynchronously)
				{
					// The 3-second pause keeps the Success state visible before closing; the async
					// path sleeps on a background task instead of blocking the caller.
					Thread.Sleep(3000);
				}
				else
				{
					await Task.Factory.StartNew(() => Thread.Sleep(3000));
				}

                // Recording the product here makes the check at the top of this method close the
                // screen on any later attempt.
                Settings.Default.Offers.Add(_paymentInfo.Offer.Product.ToString());
                ExecuteCloseCommand();
			}
			else
			{
				State = StripeShoppingCartState.Fail;
				HighlightInvalidFields(result.Status);
				// The server message is shown only for InvalidParameters. Every other failure sets
				// it to null, which clears a message left from an earlier attempt.
				StripeErrorMessage = result.Status == StripeOperationStatus.InvalidParameters ? result.Diagnostics : null;
				if (PaymentProcessFail != null) PaymentProcessFail();
			}
			// Runs on both outcomes; on success it runs after the screen has already been asked to
			// close.
			_canExecutePayWithStripeCommand = true;
		}

		private bool CanExecutePayWithStripeCommand()
		{
			return _canExecutePayWithStripeCommand;
		}

		private void ExecutePayWithPayPalCommand()
		{
			if (OnPayWithPayPalButtonClicked != null)
                OnPayWithPayPalButtonClicked(this, new PayWithPayPalButtonClickedEventArgs(_paymentInfo.Offer));
            // No pre-check or state change happens for PayPal; it only notifies listeners and logs
            // the click.
            _analytics.HandleEvent(new ClickBuyButtonEvent(_paymentInfo.Offer.Product.ToString()));
        }

		#endregion

		#region Validation

		private bool CardPreCheckPassed()
		{
			// Every check runs without stopping early, so all empty fields are marked at once.
			// Each check only sets a flag to false and never sets it back to true.
			var result = true;
			if (string.IsNullOrEmpty(CardNumber))
				result = IsCardNumberValid = false;
			if (string.IsNullOrEmpty(Month))
				result = IsMonthValid = false;
			if (string.IsNullOrEmpty(Year))
				result = IsYearValid = false;
			if (string.IsNullOrEmpty(CVC))
				result = IsCvcValid = false;
			// Email validity is left to the injected validator. The others only test for empty
			// text, e.g. a Month of "13" passes here and is left to the payment call.
			if (!_emailValidator.IsEmailValid(Email))
				result = IsEmailValid = false;
			return result;
		}

		private void HighlightInvalidFields(StripeOperationStatus resultStatus)
		{
			// Only the four field-error statuses mark a field. Other failures leave every field
			// valid, and email is never marked from a payment result.
			switch(resultStatus)
			{
				case StripeOperationStatus.CardNumberFieldError:
					IsCardNumberValid = false;
					break;
				case StripeOperationStatus.MonthFieldError:
					IsMonthValid = false;
					break;
				case StripeOperationStatus.YearFieldError:
					IsYearValid = false;
					break;
				case StripeOperationStatus.CvcFieldError:
					IsCvcValid = false;
					break;
			}
		}

		private void RemoveInvalidFieldsHighlighting()
		{
			IsCardNumberValid = true;
			IsMonthValid = true;
			IsYearValid = true;
			IsCvcValid = true;
			IsEmailValid = true;
		}

		#endregion

	}
}
