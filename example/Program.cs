/*
 * Command-line driver: registers split-test groups from split=, then the first argument picks
 * offers, which prints every offer the pack factory builds, or cart, which builds one offer, opens
 * a checkout cart on it and runs one action. Argument and format errors print a message and return
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common.Services;
using Example;
using Monetization.Payments;
using Monetization.Payments.Stripe;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;
using Monetization.ViewModels;
using SplitTesting;
using SplitTesting.Tests;

// Skip(1) keeps the mode word out of the name=value arguments.
var line = new CommandLine(args.Skip(1));
try
{
    ISplitTest[] splitTests = { new PriceSplitSplitTest(), new MegaPackEverywhereSplitTest(), new SubscriptionWithoutPayPalSplitTest() };
    // split= holds comma-separated Identifier:Group entries such as MegaPackEverywhere:Enabled;
    // empty entries are dropped.
    foreach (var entry in line.Get("split", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
    {
        var parts = entry.Split(':');
        var test = splitTests.FirstOrDefault(t => t.Identifier == parts[0]) ?? throw new ArgumentException($"{parts[0]} is no split test");
        // An entry without a colon gives a null group name that matches no group; names compare
        // case-sensitively, so enabled fails too.
        SplitTests.Add(test, test.TestGroups.FirstOrDefault(g => g.Name == parts.ElementAtOrDefault(1)) ?? throw new ArgumentException($"{entry}: the group is Enabled or Disabled"));
    }
    switch (args.FirstOrDefault())
    {
        case "offers":
            PrintOffers();
            break;
        case "cart":
            await OpenCart();
            break;
        default:
            throw new ArgumentException("the first argument is offers or cart");
    }
    return 0;
}
catch (Exception e) when (e is ArgumentException || e is FormatException)
{
    Console.Error.WriteLine("error: " + e.Message);
    return 1;
}

void PrintOffers()
{
    var factory = new PackOffersFactory(line);
    // Each method of the factory interface is called with the CommandLine as its only argument.
    foreach (var method in typeof(IPackOffersFactory).GetMethods())
    {
        // DoNotWrapExceptions lets a FormatException or ArgumentException from a price reach the
        // catch above as itself, not inside a TargetInvocationException.
        var result = method.Invoke(factory, BindingFlags.DoNotWrapExceptions, null, new object[] { line }, null);
        // A method may return one offer or a sequence; a single offer is wrapped in an array so
        // both print alike.
        foreach (var offer in result as IEnumerable<IOffer> ?? new[] { (IOffer)result })
            Console.WriteLine($"{method.Name}: {offer.Product} {offer.Pack} {offer.Type} price {offer.Price} crossed-out {offer.CrossedOutPrice}"
                + (offer is SubscriptionOffer subscription ? $" renewal {subscription.RenewalPrice}" : "")
                + $" total {offer.TotalPrice} {offer.Currency.ToCurrencyCode()}"
                + string.Concat(offer.AdditionalItems.Select(item => $" + {item.Product} {item.Price}")));
    }
}

async Task OpenCart()
{
    // addons= holds Product:price pairs, each sold as OneTime; a pair without a price parses empty
    // text and throws FormatException.
    var addOns = line.Get("addons", "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split(':'))
        .Select(a => new AdditionalOfferItem(CommandLine.ParseEnum<Products>(a[0]), OfferType.OneTime, CommandLine.ParsePrice(a.ElementAtOrDefault(1) ?? ""))).ToArray();
    // The four required arguments are read left to right, so the first missing one is the one
    // reported.
    var (product, pack, type, price) = (CommandLine.ParseEnum<Products>(line["product"]), CommandLine.ParseEnum<PackType>(line["pack"]),
        CommandLine.ParseEnum<OfferType>(line["type"]), CommandLine.ParsePrice(line["price"]));
    var renewal = line.Get("renewal", null);
    // SubscriptionOffer hands its base no extra items, so the add-ons would be lost; the
    // combination is refused instead.
    if (renewal != null && addOns.Any())
        throw new ArgumentException("an offer with renewal= takes no addons=");
    // With renewal=4.99 and price=1.99 the offer keeps Price 1.99 and RenewalPrice 4.99; without
    // renewal= it is a plain Offer with the add-ons.
    IOffer offer = renewal != null
        ? new SubscriptionOffer(price, product, pack, type, line.GetCurrency(), null, 0, CommandLine.ParsePrice(renewal))
        : new Offer(price, product, pack, type, line.GetCurrency(), null, 0, addOns);
    // A null text provider marks a product the checkout has no texts for; checking here fails
    // early with a readable message.
    if (new StripeCheckoutTextProviderFactory().GetTextProvider(offer) == null)
        throw new ArgumentException($"{product} has no checkout texts: take one of the Stripe… products");

    // The same Host goes in two argument positions; it implements both the analytics and navigator
    // interfaces.
    var host = new Host();
    var cart = new StripeShoppingCartViewModelFactory(host, new StripeCheckoutTextProviderFactory(), new StripePayments(),
        new StripeLegalDocumentsOpener(), host, new EmailValidator(), new AdditionalItemTextProviderFactory()).CreateViewModel(new PaymentInfo(offer));
    Console.WriteLine($"{cart.TextProvider.Title}: {cart.TextProvider.Description}");
    Console.WriteLine($"Price {cart.Price}, TotalPrice {cart.TotalPrice}");
    if (cart.HavePriceDetails)
        Console.WriteLine(cart.PriceDetailTitleText + ":" + string.Concat(cart.PriceDetails.Select(d => $"\n  {d.Title}  {d.Price}  {d.Description}")));
    Console.WriteLine($"renewal note: {cart.SubscriptionRenewInformation}\nterms label: {cart.TermsOfUseButtonLabel}\ntabs shown: {cart.IsTabsVisible}\npack image: {cart.PackImagePath}");

    // Handlers are attached before any command runs, so every event the action raises is printed.
    cart.OnPayButtonClicked += (s, e) => Console.WriteLine("event: OnPayButtonClicked");
    cart.OnPayWithPayPalButtonClicked += (s, e) => Console.WriteLine("event: OnPayWithPayPalButtonClicked " + e.Offer.Product);
    cart.PayPalTabOpened += (s, e) => Console.WriteLine("event: PayPalTabOpened");
    cart.PayPalTabClosed += () => Console.WriteLine("event: PayPalTabClosed");
    cart.CardPreCheckFail += () => Console.WriteLine("event: CardPreCheckFail");
    cart.PaymentProcessSuccessful += (s, e) => Console.WriteLine("event: PaymentProcessSuccessful");
    cart.PaymentProcessFail += () => Console.WriteLine("event: PaymentProcessFail");
    cart.ClosePressed += () => Console.WriteLine("event: ClosePressed");
    (cart.CardNumber, cart.Month, cart.Year, cart.CVC, cart.Email) = (line.Get("card", ""), line.Get("month", ""), line.Get("year", ""), line.Get("cvc", ""), line.Get("email", ""));

    switch (line.Get("action", "pay"))
    {
        case "pay":
            // Execute can return before the payment completes; the loop polls CanExecute every 50
            // ms and moves on once it reports true.
            cart.PayWithStripeCommand.Execute(null);
            while (!cart.PayWithStripeCommand.CanExecute(null))
                await Task.Delay(50);
            break;
        case "paysync":
            cart.PayWithStripeSyncCommand.Execute(null);
            break;
        case "paypal":
            // Setting the option on then off runs both transitions of the setter before the PayPal
            // command.
            cart.PayPalPaymentOptionButtonChecked = true;
            cart.PayPalPaymentOptionButtonChecked = false;
            cart.PayWithPayPalCommand.Execute(null);
            break;
        case "terms":
            cart.TermsOfUseClickCommand.Execute(null);
            break;
        case "close":
            cart.CloseCommand.Execute(null);
            break;
        default:
            throw new ArgumentException("action is pay, paysync, paypal, terms or close");
    }
    Console.WriteLine($"State {cart.State}; valid: card number {cart.IsCardNumberValid}, month {cart.IsMonthValid}, year {cart.IsYearValid}, "
        + $"CVC {cart.IsCvcValid}, e-mail {cart.IsEmailValid}; error message: {cart.StripeErrorMessage}");
}
