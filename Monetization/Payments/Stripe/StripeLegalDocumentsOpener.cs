using System.Diagnostics;
using Monetization.Properties;

namespace Monetization.Payments.Stripe
{
    public class StripeLegalDocumentsOpener
    {
        /// <summary>
        /// Opens the terms-of-use page in the desktop's browser.
        /// </summary>
        public void OpenTermsOfUse()
        {
            Process.Start(new ProcessStartInfo(Settings.Default.TermsOfUseUrl) { UseShellExecute = true });
        }
    }
}
