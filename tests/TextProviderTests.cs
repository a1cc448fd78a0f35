/*
 * Checks the text providers behind the checkout and the add-on rows. For Stripe products, the
 * texts come from the resource strings, one provider for each product. Only subscription products
 * get a renewal footer with placeholders. Unknown products give null from the checkout factory but
 * an exception from the add-on factory.
 */
using System;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Stripe;
using Xunit;

namespace Monetization.Tests
{
    public class TextProviderTests
    {
        /// <summary>
        /// The provider is chosen by the offer's product alone; the other offer values are the same
        /// in every call.
        /// </summary>
        private static IStripeCheckoutTextProvider CheckoutTexts(Products product) =>
            new StripeCheckoutTextProviderFactory().GetTextProvider(new Offer(9.99m, product, PackType.All, OfferType.OneTime, Currency.USD));

        [Fact]
        public void CheckoutTexts_ComeFromTheResourceStrings()
        {
            var weekly = CheckoutTexts(Products.StripeGoldPackOneWeek);
            Assert.Equal("Gold Pack, 1 week", weekly.Title);
            Assert.Equal("Audio and video downloads, offline.", weekly.Description);
            // The placeholders stay in the text; the cart replaces them with the renewal price and
            // date.
            Assert.Equal("Renews every week at %price%. Next payment on %date%.", weekly.CheckoutFooter);
            Assert.Equal("Processing your payment...", weekly.LoadingPopupText);
            Assert.NotEmpty(weekly.SuccessPopupText);
            Assert.NotEmpty(weekly.ErrorPopupText);
        }

        [Fact]
        public void CheckoutTexts_EachStripeProductHasItsOwnTitle_AndOnlySubscriptionsARenewalNote()
        {
            // The add-on products are left out because they have only add-on texts, not checkout
            // texts.
            var extras = new[] { Products.StripeProgramActivationKeyOneTime, Products.StripeDownloadInsuranceServiceOneTime, Products.StripeTechnicalSupportOneTime };
            // Every Products value whose name starts with "Stripe", apart from the three add-ons,
            // is expected to have checkout texts.
            var products = Enum.GetValues<Products>().Where(p => p.ToString().StartsWith("Stripe") && !extras.Contains(p)).ToArray();
            var providers = products.Select(CheckoutTexts).ToArray();

            // A fixed count, so adding or removing a Stripe product makes this test fail until it
            // is updated.
            Assert.Equal(29, products.Length);
            Assert.Equal(products.Length, providers.Select(p => p.Title).Distinct().Count());
            Assert.All(providers, p => Assert.NotEmpty(p.Description));
            // The footer has both placeholders exactly for the OneWeek, OneMonth and SixMonths
            // products, and for none of the others.
            Assert.All(products.Zip(providers), pair => Assert.Equal(
                pair.First.ToString().EndsWith("OneWeek") || pair.First.ToString().EndsWith("OneMonth") || pair.First.ToString().EndsWith("SixMonths"),
                pair.Second.CheckoutFooter.Contains("%price%") && pair.Second.CheckoutFooter.Contains("%date%")));
            // Two lookups for the same product return the very same provider instance.
            Assert.Same(CheckoutTexts(Products.StripeMegaPackSixMonths), CheckoutTexts(Products.StripeMegaPackSixMonths));
        }

        [Fact]
        public void CheckoutTexts_UnknownProduct_IsNull()
        {
            Assert.Null(CheckoutTexts(Products.Gold));
            // Add-on products give null here, although they have add-on texts.
            Assert.Null(CheckoutTexts(Products.StripeTechnicalSupportOneTime));
        }

        [Fact]
        public void AddOnTexts_ComeFromTheResourceStrings_AndAnUnknownProductThrows()
        {
            var factory = new AdditionalItemTextProviderFactory();
            Assert.Equal("Activation key", factory.GetTextProvider(Products.StripeProgramActivationKeyOneTime).Title);
            Assert.Equal("Download your purchase again at any time.", factory.GetTextProvider(Products.StripeDownloadInsuranceServiceOneTime).Description);
            Assert.Equal("Technical support", factory.GetTextProvider(Products.StripeTechnicalSupportOneTime).Title);
            // Unlike the checkout factory, the add-on factory throws for a product it doesn't
            // know.
            Assert.Throws<ArgumentException>(() => factory.GetTextProvider(Products.GifProduct));
        }
    }
}
