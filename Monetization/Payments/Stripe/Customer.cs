/*
 * Payer details sent as the customer object of the payment request, card included.
 */
namespace Monetization.Payments.Stripe
{
    public class Customer
    {
        public string ParamId { get; set; }

        public CardInfo Card { get; set; }

        public string Country { get; set; }

        public string Email { get; set; }
    }
}
