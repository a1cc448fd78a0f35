/*
 * Creates StripeShoppingCartViewModel instances. It holds the shared services given to its
 * constructor and passes the same instances into every view model it builds. For each payment it
 * adds a text provider chosen for that offer and the GeoIpDataGetter singleton.
 */
using Analytics;
using Common.Services;
using Common.Tools;
using Common.Tools.Utils;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Payments.Stripe;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;

namespace Monetization.ViewModels
{
	public class StripeShoppingCartViewModelFactory : IStripeShoppingCartViewModelFactory
	{
		private readonly INavigator                                 _navigator;
		private readonly IStripeCheckoutTextProviderFactory         _stripeCheckoutTextProviderFactory;
		/// <summary>
		/// Held as the concrete StripePayments type and handed to the view model, which depends on
		/// it only through IStripePayments.
		/// </summary>
		private readonly StripePayments                             _stripePayments;
		private readonly StripeLegalDocumentsOpener                 _stripeLegalDocumentsOpener;
		private readonly IAnalytics                                 _analytics;
		private readonly IEmailValidator                            _emailValidator;
		private readonly IAdditionalItemTextProviderFactory         _additionalItemTextProviderFactory;

		public StripeShoppingCartViewModelFactory(INavigator navigator,
		    IStripeCheckoutTextProviderFactory stripeCheckoutTextProviderFactory, 
		    StripePayments stripePayments, 
		    StripeLegalDocumentsOpener stripeLegalDocumentsOpener, 
		    IAnalytics analytics, 
		    IEmailValidator emailValidator,
		    IAdditionalItemTextProviderFactory additionalItemTextProviderFactory)
		{
			_navigator = navigator;
			_stripeCheckoutTextProviderFactory = stripeCheckoutTextProviderFactory;
			_stripePayments = stripePayments;
			_stripeLegalDocumentsOpener = stripeLegalDocumentsOpener;
			_analytics = analytics;
			_emailValidator = emailValidator;
			_additionalItemTextProviderFactory = additionalItemTextProviderFactory;
		}

		/// <summary>
		/// A new view model is built on every call. Only the payment info and its offer's text
		/// provider differ between calls; all other dependencies are shared.
		/// </summary>
		public IStripeShoppingCartViewModel CreateViewModel(IPaymentInfo paymentInfo)
		{
			return new StripeShoppingCartViewModel(_navigator, _stripeLegalDocumentsOpener, _stripePayments,
			    _stripeCheckoutTextProviderFactory.GetTextProvider(paymentInfo.Offer), paymentInfo, 
			    GeoIpDataGetter.Instance, _analytics, _emailValidator, _additionalItemTextProviderFactory);
		}
	}
}
