/*
 * Card fields held as raw text and sent as entered.
 */
namespace Monetization.Payments.Stripe
{
    public class CardInfo
    {
        public string Number { get; set; }

        public string Month { get; set; }

        public string Year { get; set; }

        public string CVC { get; set; }
    }
}
