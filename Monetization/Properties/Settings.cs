using System.Collections.Specialized;

namespace Monetization.Properties
{
    /// <summary>
    /// The user's settings for this session. The addresses point at the payment server's stand-in
    /// on this machine by default.
    /// </summary>
    public class Settings
    {
        public static Settings Default { get; } = new Settings();

        /// <summary>
        /// Names of the products bought, as Products member names.
        /// </summary>
        public StringCollection Offers { get; } = new StringCollection();

        public string PaymentServerUrl { get; set; } = "http://127.0.0.1:5080/payments";

        public string TermsOfUseUrl { get; set; } = "http://127.0.0.1:5080/terms";
    }
}
