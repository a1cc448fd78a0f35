/*
 * Parses name=value arguments and serves them as required values, optional values with fallbacks,
 * and decimal or enum parses whose failures throw ArgumentException or FormatException, the two
 * exceptions Program reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Example
{
    /// <summary>
    /// The name=value arguments. As the host's price and currency provider, it answers each price
    /// from the argument named for the method less "Get" (ShortPeriodPrice=4.99), else a default.
    /// </summary>
    public class CommandLine : ISubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IAdditionalItemPriceProvider,
        IUnlimitedPriceProvider, IDiscountPriceProvider, IOfferCurrencyProvider
    {
        /// <summary>
        /// Defaults are text so they pass through ParsePrice like arguments; each price method's
        /// name less Get needs a key here, or the lookup throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> _defaultPrices = new Dictionary<string, string>
        {
            ["InitialShortPeriodPrice"] = "1.99", ["ShortPeriodPrice"] = "4.99", ["InitialLongPeriodPrice"] = "9.99",
            ["LongPeriodPrice"] = "14.99", ["UnlimitedPeriodPrice"] = "49.99", ["CrossedOutShortPeriodPrice"] = "7.99",
            ["CrossedOutLongPeriodPrice"] = "19.99", ["CrossedOutUnlimitedPeriodPrice"] = "99.99",
            ["AdditionalItemPrice"] = "3.50", ["UnlimitedPrice"] = "29.99", ["DiscountPrice"] = "24.99"
        };

        private readonly Dictionary<string, string> _arguments;

        public CommandLine(IEnumerable<string> arguments)
        {
            // Each argument splits at its first = only, so a=b=c keeps b=c as value; one without =
            // maps to empty text, and a repeated name makes ToDictionary throw ArgumentException.
            _arguments = arguments.Select(a => a.Split('=', 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "");
        }

        public string this[string name] => _arguments.TryGetValue(name, out var value) ? value : throw new ArgumentException($"{name}= is missing");

        public string Get(string name, string defaultValue) => _arguments.GetValueOrDefault(name, defaultValue);

        /// <summary>
        /// Invariant culture, dot as decimal point, no thousands separators: 4.99 parses, while
        /// 1,000 and empty text throw FormatException; leading or trailing signs and surrounding
        /// spaces pass.
        /// </summary>
        public static decimal ParsePrice(string text) => decimal.Parse(text, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture);

        /// <summary>
        /// TryParse matches member names case-sensitively and also accepts numbers, even ones no
        /// member has.
        /// </summary>
        public static TEnum ParseEnum<TEnum>(string text) where TEnum : struct =>
            Enum.TryParse<TEnum>(text, out var value) ? value : throw new ArgumentException($"{text} is no {typeof(TEnum).Name}; one of: {string.Join(", ", Enum.GetNames(typeof(TEnum)))}");

        /// <summary>
        /// CallerMemberName supplies the caller, e.g. GetShortPeriodPrice; Substring(3) leaves
        /// ShortPeriodPrice, looked up in the arguments with 4.99 as fallback.
        /// </summary>
        private decimal Price([CallerMemberName] string method = null) => ParsePrice(Get(method.Substring(3), _defaultPrices[method.Substring(3)]));

        public decimal GetInitialShortPeriodPrice() => Price();
        public decimal GetShortPeriodPrice() => Price();
        public decimal GetInitialLongPeriodPrice() => Price();
        public decimal GetLongPeriodPrice() => Price();
        public decimal GetUnlimitedPeriodPrice() => Price();
        public decimal GetCrossedOutShortPeriodPrice() => Price();
        public decimal GetCrossedOutLongPeriodPrice() => Price();
        public decimal GetCrossedOutUnlimitedPeriodPrice() => Price();
        public decimal GetAdditionalItemPrice() => Price();
        public decimal GetUnlimitedPrice() => Price();
        public decimal GetDiscountPrice() => Price();

        /// <summary>
        /// currency=EUR gives EUR; usd throws ArgumentException, the match being case-sensitive.
        /// </summary>
        public Currency GetCurrency() => ParseEnum<Currency>(Get("currency", "USD"));
    }
}
