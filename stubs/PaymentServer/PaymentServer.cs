// Stand-in for the payment server that charges the card, and for the geo-IP service. It checks a
// card as a card processor does, then declines it: it answers unpaid. Only a test's own in-process
// call to AcceptCards switches it to answer Successful. It also serves the terms-of-use page.
using System;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs
{
    public class PaymentServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        public static bool AcceptCards { get; set; }

        public static void Main(string[] args)
        {
            Create(DefaultUrl, args.Length > 0 ? args[0] : "US").Run();
        }

        public static WebApplication Create(string url, string country)
        {
            var app = WebApplication.CreateSlimBuilder().Build();
            app.Urls.Add(url);
            // Answers every caller with the country fixed at start, US unless args[0] names
            // another, whereas a geo-IP service derives it from the caller's address.
            app.MapGet("/geoip", () => country);
            app.MapGet("/terms", () => Results.Content("<html><body><h1>Terms of use</h1><p>Payments are final.</p></body></html>", "text/html"));
            app.MapPost("/payments", (JsonElement request) =>
            {
                var (status, diagnostics) = Check(request);
                return Results.Json(new { status, diagnostics });
            });
            return app;
        }

        private static (string, string) Check(JsonElement request)
        {
            var customer = Property(request, "customer");
            var card = Property(customer, "card");
            var missing = new[] { "email", "paramId" }.Where(name => Text(customer, name) == "").ToArray();
            if (missing.Length > 0)
                return ("InvalidParameters", "Missing parameter: " + string.Join(", ", missing));
            var number = Text(card, "number");
            if (number.Length < 12 || number.Length > 19 || !number.All(char.IsAsciiDigit) || !PassesLuhn(number))
                return ("CardNumberFieldError", "The card number is invalid.");
            if (!int.TryParse(Text(card, "month"), out var month) || month < 1 || month > 12)
                return ("MonthFieldError", "The expiry month is invalid.");
            var year = Text(card, "year");
            if ((year.Length != 2 && year.Length != 4) || !year.All(char.IsAsciiDigit)
                || (int.Parse(year) + (year.Length == 2 ? 2000 : 0)) * 12 + month < DateTime.Today.Year * 12 + DateTime.Today.Month)
                return ("YearFieldError", "The card has expired or the year is invalid.");
            var cvc = Text(card, "cvc");
            if ((cvc.Length != 3 && cvc.Length != 4) || !cvc.All(char.IsAsciiDigit))
                return ("CvcFieldError", "The security code is invalid.");
            return AcceptCards ? ("Successful", "Charged.") : ("CardDeclined", "The card was declined.");
        }

        private static bool PassesLuhn(string number)
        {
            var sum = 0;
            for (var i = 0; i < number.Length; i++)
            {
                var digit = number[number.Length - 1 - i] - '0';
                if (i % 2 == 1)
                    digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
                sum += digit;
            }
            return sum % 10 == 0;
        }

        private static JsonElement Property(JsonElement element, string name)
        {
            return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value) ? value : default;
        }

        private static string Text(JsonElement element, string name)
        {
            var value = Property(element, name);
            return value.ValueKind == JsonValueKind.String ? value.GetString() : "";
        }
    }
}
