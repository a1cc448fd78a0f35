/*
 * Drives the Stripe shopping-cart view model through the Host test double and the local payment
 * server started by StandIn. The tests cover the cart's labels and price breakdown, the
 * client-side field check, and results reported back by the server. They also cover PayPal events
 * and the window commands. Each test gets a fresh class instance, so the constructor resets the
 * server settings and the PayPal split before every test. The payment commands run asynchronously,
 * so tests wait on the cart's events or poll with SpinWait.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Analytics.Events.FVC;
using Common.Services;
using Common.Tools.Utils;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Payments.Stripe;
using Monetization.Properties;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;
using Monetization.ViewModels;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Monetization.Tests
{
    public class StripeShoppingCartTests
    {
        /// <summary>
        /// Host is both the navigator and the analytics sink, so it collects closed windows and
        /// logged events.
        /// </summary>
        private readonly Host _host = new Host();

        public StripeShoppingCartTests()
        {
            // Points every address setting at the local server, clears the recorded offers, and
            // makes the server decline cards again.
            StandIn.Use();
            SplitTests.Add(new SubscriptionWithoutPayPalSplitTest(), SubscriptionWithoutPayPalSplitTest.Groups.Disabled);
        }

        /// <summary>
        /// The default offer is a one-week Gold product at 9.99 USD with one technical-support
        /// add-on at 4.99, so the cart has a two-row breakdown.
        /// </summary>
        private static IOffer Offer(PackType pack = PackType.SpeedBooster, Products product = Products.StripeGoldPackOneWeek, OfferType type = OfferType.Weekly, decimal price = 9.99m) =>
            new Offer(price, product, pack, type, Currency.USD, null, 0,
                new[] { new AdditionalOfferItem(Products.StripeTechnicalSupportOneTime, OfferType.OneTime, 4.99m) });

        private IStripeShoppingCartViewModel FilledCart(IOffer offer = null)
        {
            // The null check lets callers pass their own offer while keeping the default
            // otherwise.
            var cart = _host.OpenCart(offer ?? Offer());
            cart.CardNumber = "4242424242424242";
            cart.Month = "12";
            // Next year keeps the expiry date in the future whenever the test runs.
            cart.Year = (DateTime.Today.Year + 1).ToString();
            cart.CVC = "123";
            // The surrounding spaces are left in on purpose; the tests below still expect this
            // email to pass the field check.
            cart.Email = " buyer@example.com ";
            return cart;
        }

        /// <summary>
        /// Returns once the payment has either failed or closed the cart; a successful payment
        /// closes the cart, so both outcomes end the wait.
        /// </summary>
        private static void PayAndWait(IStripeShoppingCartViewModel cart)
        {
            var done = new TaskCompletionSource<bool>();
            // TrySetResult lets whichever event comes first finish the wait, without throwing if
            // both fire.
            cart.PaymentProcessFail += () => done.TrySetResult(true);
            cart.ClosePressed += () => done.TrySetResult(true);
            cart.PayWithStripeCommand.Execute(null);
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)));
        }

        /// <summary>
        /// The order is card, month, year, CVC, then email; the theory's rejected index refers to
        /// this order.
        /// </summary>
        private static bool[] Marks(IStripeShoppingCartViewModel cart) =>
            new[] { cart.IsCardNumberValid, cart.IsMonthValid, cart.IsYearValid, cart.IsCvcValid, cart.IsEmailValid };

        [Fact]
        public void OpenCart_ShowsLabelsBreakdownTabsTermsAndImage()
        {
            var cart = _host.OpenCart(Offer());

            Assert.Equal("Gold Pack, 1 week", cart.TextProvider.Title);
            // The total adds the add-on: 9.99 + 4.99 = 14.98.
            Assert.Equal(("USD 9.99", "USD 14.98"), (cart.Price, cart.TotalPrice));
            Assert.True(cart.HavePriceDetails);
            // The main row has no description; the add-on row takes its title and description from
            // the add-on text provider.
            Assert.Equal(new[] { ("Gold Pack, 1 week", null, "USD 9.99"), ("Technical support", "Priority answers from our support team.", "USD 4.99") },
                cart.PriceDetails.Select(d => (d.Title, d.Description, d.Price)));
            Assert.Equal("Price details", cart.PriceDetailTitleText);
            Assert.True(cart.IsSubscriptionInfoVisible);
            // The renewal note is null here, because the default offer is a plain Offer and not a
            // SubscriptionOffer.
            Assert.Null(cart.SubscriptionRenewInformation);
            Assert.True(cart.IsTabsVisible);
            Assert.Equal("Subscription terms of use", cart.TermsOfUseButtonLabel);
            Assert.Equal("../../Images/Offers/gold.png", cart.PackImagePath);
            Assert.Equal(StripeShoppingCartState.Enter, cart.State);
            // All marks start valid, before anything has been checked.
            Assert.All(Marks(cart), Assert.True);
        }

        [Fact]
        public void OpenCart_ExitOffer_TakesTheFlatDiscountOffTheLabelsAndTheMainRowOnly()
        {
            var cart = _host.OpenCart(Offer(PackType.ExitOffer, Products.StripeGoldPackExit, OfferType.OneTime, 29.99m));

            // The displayed price drops from 29.99 to 19.99, and the total is 19.99 + 4.99 =
            // 24.98; the add-on row keeps its 4.99.
            Assert.Equal(("USD 19.99", "USD 24.98"), (cart.Price, cart.TotalPrice));
            Assert.Equal(new[] { "USD 19.99", "USD 4.99" }, cart.PriceDetails.Select(d => d.Price));
            Assert.Equal("Terms of use", cart.TermsOfUseButtonLabel);
            // The exit-offer pack has no image of its own and gets the default one.
            Assert.Equal("../../Images/Offers/default.png", cart.PackImagePath);
            Assert.False(cart.IsSubscriptionInfoVisible);
        }

        [Fact]
        public void OpenCart_SubscriptionOffer_FillsPriceAndDateIntoTheRenewalNote_AndNoAddOnsGiveNoBreakdown()
        {
            var weekly = _host.OpenCart(new SubscriptionOffer(1.99m, Products.StripeWebPackOneWeek, PackType.Web, OfferType.Weekly, Currency.EUR, null, 0, 4.5m));
            var monthly = _host.OpenCart(new SubscriptionOffer(1.99m, Products.StripeMegaPackOneMonth, PackType.Mega, OfferType.Monthly, Currency.EUR, null, 0, 9m));

            // The footer's %price% and %date% are replaced by the renewal price, formatted to two
            // decimals, and by today plus one period, formatted with the current UI culture.
            Assert.Equal($"Renews every week at EUR 4.50. Next payment on {DateTime.Now.AddDays(7).ToString("d", CultureInfo.CurrentUICulture)}.", weekly.SubscriptionRenewInformation);
            Assert.Equal($"Renews every month at EUR 9.00. Next payment on {DateTime.Now.AddMonths(1).ToString("d", CultureInfo.CurrentUICulture)}.", monthly.SubscriptionRenewInformation);
            // Without add-ons there is no breakdown to show.
            Assert.False(weekly.HavePriceDetails);
            Assert.Empty(weekly.PriceDetails);
            Assert.Equal("../../Images/Offers/web.png", weekly.PackImagePath);
        }

        [Fact]
        public void OpenCart_SubscriptionWithoutPayPalEnabled_HidesTheTabsForSubscriptionsOnly()
        {
            SplitTests.Add(new SubscriptionWithoutPayPalSplitTest(), SubscriptionWithoutPayPalSplitTest.Groups.Enabled);
            // A weekly subscription hides the payment tabs, but a one-time offer keeps them.
            Assert.False(_host.OpenCart(Offer()).IsTabsVisible);
            Assert.True(_host.OpenCart(Offer(type: OfferType.OneTime)).IsTabsVisible);
        }

        [Fact]
        public void PayByCard_PreCheck_MarksEveryEmptyFieldAndABadEmail_WithoutCharging()
        {
            var cart = _host.OpenCart(Offer());
            var preCheckFails = 0;
            var payClicks = 0;
            cart.CardPreCheckFail += () => preCheckFails++;
            cart.OnPayButtonClicked += (s, e) => payClicks++;

            // Paying with every field empty fails the check and marks all five fields.
            cart.PayWithStripeCommand.Execute(null);
            Assert.All(Marks(cart), Assert.False);

            cart = FilledCart();
            cart.CardPreCheckFail += () => preCheckFails++;
            // Only the email is wrong, so only the last mark is false.
            cart.Email = "buyer@example";
            cart.PayWithStripeCommand.Execute(null);
            Assert.Equal(new[] { true, true, true, true, false }, Marks(cart));

            // The pay-click handler was attached only to the first cart, so the count of 1 shows
            // that the click event fires even when the check fails. Neither cart logs an analytics
            // event or leaves Enter.
            Assert.Equal((2, 1), (preCheckFails, payClicks));
            Assert.Equal(StripeShoppingCartState.Enter, cart.State);
            Assert.Empty(_host.Events);
        }

        /// <summary>
        /// Each row has one field the server rejects, found by its index in Marks: a bad card
        /// number, month 13, a past year, and a two-digit CVC.
        /// </summary>
        [Theory]
        [InlineData("4242424242424241", "12", "2099", "123", 0)]
        [InlineData("4242424242424242", "13", "2099", "123", 1)]
        [InlineData("4242424242424242", "01", "2001", "123", 2)]
        [InlineData("4242424242424242", "12", "99", "12", 3)]
        public void PayByCardSync_AFieldTheServerRejects_IsTheOnlyOneMarked(string number, string month, string year, string cvc, int rejected)
        {
            var cart = FilledCart();
            (cart.CardNumber, cart.Month, cart.Year, cart.CVC) = (number, month, year, cvc);
            var fails = 0;
            cart.PaymentProcessFail += () => fails++;

            // The sync command is used so the result is ready when Execute returns, without
            // waiting on events.
            cart.PayWithStripeSyncCommand.Execute(null);

            Assert.Equal(Enumerable.Range(0, 5).Select(i => i != rejected), Marks(cart));
            Assert.Equal((StripeShoppingCartState.Fail, 1), (cart.State, fails));
            // A field rejection is shown as a mark, not as an error message.
            Assert.Null(cart.StripeErrorMessage);
        }

        [Fact]
        public void PayByCard_TheStandInDeclinesAValidCard()
        {
            var cart = FilledCart();
            var blockedWhileLoading = false;
            ((INotifyPropertyChanged)cart).PropertyChanged += (s, e) =>
            {
                // While the state is Loading, both pay commands must refuse to run, so a second
                // charge can't start.
                if (e.PropertyName == "State" && cart.State == StripeShoppingCartState.Loading)
                    blockedWhileLoading = !cart.PayWithStripeCommand.CanExecute(null) && !cart.PayWithStripeSyncCommand.CanExecute(null);
            };

            PayAndWait(cart);

            Assert.True(blockedWhileLoading);
            Assert.Equal(StripeShoppingCartState.Fail, cart.State);
            // A declined card is a failure that marks no field.
            Assert.All(Marks(cart), Assert.True);
            Assert.Null(cart.StripeErrorMessage);
            // The commands become usable again only some time after the Fail state, so the test
            // polls for up to five seconds.
            Assert.True(SpinWait.SpinUntil(() => cart.PayWithStripeCommand.CanExecute(null), 5000));
            // The one logged event is the Stripe click, carrying the product name as text.
            var click = Assert.IsType<StripeShoppingCartClickEvent>(Assert.Single(_host.Events));
            Assert.Equal("StripeGoldPackOneWeek", click.ProductName);
        }

        [Fact]
        public void PayByCard_Success_RecordsTheProduct_AndTheNextPayClosesWithoutCharging()
        {
            // Reset by StandIn.Use in the next test's constructor, so only this test gets card
            // acceptance.
            Stubs.PaymentServer.AcceptCards = true;
            var cart = FilledCart();
            var succeeded = 0;
            cart.PaymentProcessSuccessful += (s, e) => succeeded++;

            PayAndWait(cart);

            Assert.Equal((StripeShoppingCartState.Success, 1), (cart.State, succeeded));
            // A successful payment records the product name in the offers setting.
            Assert.Equal(new[] { "StripeGoldPackOneWeek" }, Settings.Default.Offers.Cast<string>());
            Assert.True(SpinWait.SpinUntil(() => _host.Closed.Count == 1, 5000));
            Assert.Same(cart, _host.Closed[0]);

            var again = FilledCart();
            again.PayWithStripeCommand.Execute(null);
            // The second cart closes at once; with the events count still at 1, no new payment
            // click is logged.
            Assert.Same(again, _host.Closed.Last());
            Assert.Single(_host.Events);
        }

        [Fact]
        public async Task PayByCard_InvalidParameters_ShowsTheServerText()
        {
            var card = new CardInfo { Number = "4242424242424242", Month = "12", Year = "2099", CVC = "123" };
            // The customer has a card but no email, so the server answers with InvalidParameters
            // and its message.
            var result = await new StripePayments().Pay(Offer(), new Customer { ParamId = "session", Card = card });
            Assert.Equal(StripeOperationStatus.InvalidParameters, result.Status);
            Assert.Equal("Missing parameter: email", result.Diagnostics);

            // AnswerOf returns the saved result, so the cart sees the server's answer without
            // contacting it; Host fills both the navigator and the analytics parameters.
            var cart = new StripeShoppingCartViewModel(_host, new StripeLegalDocumentsOpener(), new AnswerOf(result),
                new StripeCheckoutTextProviderFactory().GetTextProvider(Offer()), new PaymentInfo(Offer()), GeoIpDataGetter.Instance,
                _host, new EmailValidator(), new AdditionalItemTextProviderFactory());
            (cart.CardNumber, cart.Month, cart.Year, cart.CVC, cart.Email) = ("1", "1", "1", "1", "a@b.c");
            cart.PayWithStripeSyncCommand.Execute(null);
            // For invalid parameters, the server's text becomes the cart's error message, and no
            // field is marked.
            Assert.Equal("Missing parameter: email", cart.StripeErrorMessage);
            Assert.All(Marks(cart), Assert.True);
        }

        /// <summary>
        /// Payment double that returns the same result for every call.
        /// </summary>
        private class AnswerOf : IStripePayments
        {
            private readonly PaymentResult _result;
            public AnswerOf(PaymentResult result) => _result = result;
            public Task<PaymentResult> Pay(IOffer offer, Customer customer) => Task.FromResult(_result);
        }

        [Fact]
        public async Task PayByCard_ServerDownOrHttpError_FailsWithoutThrowingOrMarking()
        {
            // A path the server doesn't serve gives an HTTP 404; this is reported as
            // ServerUnreachable, with the code in the diagnostics, and no exception is thrown.
            Settings.Default.PaymentServerUrl = StandIn.Url + "/nowhere";
            var httpError = await new StripePayments().Pay(Offer(), new Customer());
            Assert.Equal(StripeOperationStatus.ServerUnreachable, httpError.Status);
            Assert.Contains("404", httpError.Diagnostics);

            // Loopback port 9 is used as an address the test expects nothing to listen on, so the
            // connection itself fails.
            Settings.Default.PaymentServerUrl = "http://127.0.0.1:9/payments";
            var cart = FilledCart();
            PayAndWait(cart);
            Assert.Equal(StripeShoppingCartState.Fail, cart.State);
            Assert.All(Marks(cart), Assert.True);
        }

        [Fact]
        public void GeoIp_AsksTheServiceForTheCountry_AndAnUnreachableServiceGivesNone()
        {
            // "DE" is the country the server was created with in StandIn, and an unreachable
            // service gives an empty string, not an exception.
            Assert.Equal("DE", new GeoIpDataGetter { Address = StandIn.Url + "/geoip" }.CurrentCountry);
            Assert.Equal("", new GeoIpDataGetter { Address = "http://127.0.0.1:9/geoip" }.CurrentCountry);
        }

        [Fact]
        public void PayPal_ButtonAndTabToggle_RaiseTheirEvents()
        {
            var cart = _host.OpenCart(Offer());
            var log = "";
            cart.OnPayWithPayPalButtonClicked += (s, e) => log += "button:" + e.Offer.Product + " ";
            cart.PayPalTabOpened += (s, e) => log += "opened:" + e.PaymentInfo.Offer.Product + " ";
            cart.PayPalTabClosed += () => log += "closed ";

            // Unchecking an already unchecked option logs nothing; only the later changes raise
            // the opened and closed events.
            cart.PayPalPaymentOptionButtonChecked = false;
            cart.PayPalPaymentOptionButtonChecked = true;
            cart.PayPalPaymentOptionButtonChecked = false;
            cart.PayWithPayPalCommand.Execute(null);

            // The order shows that each event fires as the property changes and the command runs,
            // not later.
            Assert.Equal("opened:StripeGoldPackOneWeek closed button:StripeGoldPackOneWeek ", log);
            var click = Assert.IsType<ClickBuyButtonEvent>(Assert.Single(_host.Events));
            Assert.Equal("StripeGoldPackOneWeek", click.ProductName);
        }

        [Fact]
        public void WindowCommands_CloseResetFocusAndTermsOfUse()
        {
            var cart = _host.OpenCart(Offer());
            // An empty cart fails the check and marks every field; getting focus then clears all
            // the marks.
            cart.PayWithStripeCommand.Execute(null);
            cart.InputFieldGotFocusCommand.Execute(null);
            Assert.All(Marks(cart), Assert.True);

            var log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            // Putting the stubs folder first on PATH makes the program started to open a link come
            // from there; it is expected to write the link into the file named by XDG_OPEN_LOG.
            Environment.SetEnvironmentVariable("PATH", StandIn.StubsFolder() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            cart.TermsOfUseClickCommand.Execute(null);
            // Opening the link runs outside the test, so the test polls for up to 100 × 50 ms,
            // five seconds, until the log file has content.
            for (var i = 0; i < 100 && new FileInfo(log).Length == 0; i++)
                Thread.Sleep(50);
            Assert.Equal(StandIn.Url + "/terms", File.ReadAllText(log).Trim());

            var closes = 0;
            cart.ClosePressed += () => closes++;
            // CloseCommand raises ClosePressed once and asks the navigator to close this very
            // cart.
            cart.CloseCommand.Execute(null);
            Assert.Equal(1, closes);
            Assert.Same(cart, Assert.Single(_host.Closed));
        }

        [Fact]
        public void ClosePopup_ReturnsAFailedCartToEnter()
        {
            var cart = FilledCart();
            PayAndWait(cart);
            Assert.Equal(StripeShoppingCartState.Fail, cart.State);
            // Closing the failure popup returns the cart to Enter, so the user can try again.
            cart.ClosePopupCommand.Execute(null);
            Assert.Equal(StripeShoppingCartState.Enter, cart.State);
        }
    }
}
