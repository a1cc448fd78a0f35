/*
 * Builds a JSON request from the offer and customer, posts it to the payment server address in
 * Settings, and reads the answer into a PaymentResult.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Monetization.Properties;

namespace Monetization.Payments.Stripe
{
    /// <summary>
    /// Charges the customer's card through the payment server. A server that can't be reached, or
    /// answers with an HTTP error, gives ServerUnreachable with the error text.
    /// </summary>
    public class StripePayments : IStripePayments
    {
        /// <summary>
        /// One client shared by all calls; a request taking over 30 seconds is cancelled, and the
        /// catch turns that into ServerUnreachable.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>
        /// Web defaults write camelCase names and read names case-insensitively; the converter
        /// carries enums as names both ways, so Product goes out as text and a status is read from
        /// text such as CardDeclined.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            Converters = { new JsonStringEnumConverter() }
        };

        public async Task<PaymentResult> Pay(IOffer offer, Customer customer)
        {
            // Total is TotalPrice, so extra items are charged along with the offer.
            var request = new
            {
                offer.Product,
                Total = offer.TotalPrice,
                Currency = offer.Currency.ToCurrencyCode(),
                Customer = customer
            };
            try
            {
                using (var response = await _httpClient.PostAsJsonAsync(Settings.Default.PaymentServerUrl, request, _jsonOptions).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadFromJsonAsync<PaymentResult>(_jsonOptions).ConfigureAwait(false);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return new PaymentResult { Status = StripeOperationStatus.ServerUnreachable, Diagnostics = e.Message };
            }
        }
    }
}
