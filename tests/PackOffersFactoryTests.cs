/*
 * Checks how PackOffersFactory builds pack offers from the price provider it is given and from the
 * global PriceSplit and MegaPackEverywhere split-test groups. Each test sets the split-test group
 * itself before calling the factory, because SplitTests keeps the group between calls.
 * PricesWithoutAddOns and Prices give fixed prices, so every expected amount can be traced back to
 * them. With PriceSplit disabled, offers have no add-ons. With it enabled, the lifetime or
 * one-time offer gets three add-ons, and the provider must also give an add-on price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Monetization.Tests
{
    public class PackOffersFactoryTests
    {
        /// <summary>
        /// The factory is built with EuroProvider, so every offer it returns should have the EUR
        /// currency checked below.
        /// </summary>
        private readonly PackOffersFactory _factory = new PackOffersFactory(new EuroProvider());

        /// <summary>
        /// Expected add-on products, in the order the factory must attach them.
        /// </summary>
        private static readonly Products[] AddOns = { Products.GifProduct, Products.CollageProduct, Products.ScreenRecorderProduct };

        /// <summary>
        /// Each row holds a factory getter, the pack type of its offers, the types of the short and
        /// long offers, and the three products in order: short, long, then lifetime.
        /// </summary>
        public static IEnumerable<object[]> Packs()
        {
            // Packs the arguments into an object array in the same order as the theory's
            // parameters, as MemberData requires.
            object[] Pack(Func<PackOffersFactory, ISubscriptionPricesProvider, IEnumerable<IOffer>> get, PackType pack, OfferType shortType, OfferType longType, params Products[] products)
                => new object[] { get, pack, shortType, longType, products };
            yield return Pack((f, p) => f.GetWebPackOffers(p), PackType.AllAudioVideo, OfferType.Subscribe, OfferType.Recurrent, Products.WEBFull1w, Products.WEBFull1m, Products.WEB);
            yield return Pack((f, p) => f.GetGoldPackOffers(p), PackType.AllAudioVideoOffline, OfferType.Subscribe, OfferType.Recurrent, Products.AllPackFull1w, Products.AllPackFull1m, Products.Gold);
            // The MegaPack row is the only one whose short and long offers are Recurrent and
            // RecurrentYearly instead of Subscribe and Recurrent.
            yield return Pack((f, p) => f.GetMegaPackOffers(p), PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue, OfferType.Recurrent, OfferType.RecurrentYearly, Products.MegaPackFull1m, Products.MegaPackFull1y, Products.MegaPack);
            // MegaPackEverywhere has the same pack type as MegaPack; the test below also treats it
            // differently, because it never gets add-ons.
            yield return Pack((f, p) => f.GetMegaPackEverywhereOffers(p), PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue, OfferType.Subscribe, OfferType.Recurrent, Products.MegaPackEverywhereFull1m, Products.MegaPackEverywhereFull1y, Products.MegaPackEverywhere);
            yield return Pack((f, p) => f.GetMp3PackOffers(p), PackType.AudioOnly, OfferType.Subscribe, OfferType.Recurrent, Products.MP3Full1m, Products.MP3Full1y, Products.MP3);
            yield return Pack((f, p) => f.GetSubtitlesPackOffers(p), PackType.AllExceptAudioOffline, OfferType.Subscribe, OfferType.Recurrent, Products.SubtitlesPackFull1m, Products.SubtitlesPackFull1y, Products.Subtitles);
            yield return Pack((f, p) => f.GetSuperSpeedPackOffers(p), PackType.AllExceptAudio, OfferType.Subscribe, OfferType.Recurrent, Products.SuperSpeedFull1m, Products.SuperSpeedFull1y, Products.SuperSpeed);
            yield return Pack((f, p) => f.GetRemoveBrandingPackOffers(p), PackType.AllAudioVideoOfflineWithoutBranding, OfferType.Subscribe, OfferType.Recurrent, Products.BrandingPackFull1m, Products.BrandingPackFull1y, Products.BrandingPack);
        }

        [Theory]
        [MemberData(nameof(Packs))]
        public void EachPack_GivesShortLongAndLifetimeOffers_WithAddOnsOnlyWhenPriceSplitIsEnabled(
            Func<PackOffersFactory, ISubscriptionPricesProvider, IEnumerable<IOffer>> get, PackType pack, OfferType shortType, OfferType longType, Products[] products)
        {
            // Disabling PriceSplit first makes the offers below plain, whatever an earlier test
            // left behind.
            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Disabled);
            // ToArray fixes the sequence, so indexing and repeated Select calls all see the same
            // offers.
            var offers = get(_factory, new PricesWithoutAddOns()).ToArray();

            Assert.Equal(products, offers.Select(o => o.Product));
            Assert.All(offers, o => Assert.Equal(pack, o.Pack));
            Assert.All(offers, o => Assert.Equal(Currency.EUR, o.Currency));
            // The lifetime offer is always OneTime, whatever types the pack uses for its short and
            // long offers.
            Assert.Equal(new[] { shortType, longType, OfferType.OneTime }, offers.Select(o => o.Type));
            // The prices come from PricesWithoutAddOns: initial short 1.99, initial long 9.99 and
            // unlimited period 49.99.
            Assert.Equal(new[] { 1.99m, 9.99m, 49.99m }, offers.Select(o => o.Price));
            Assert.Equal(new[] { 7.99m, 19.99m, 99.99m }, offers.Select(o => o.CrossedOutPrice));
            // Only the first two offers are SubscriptionOffer; their renewal prices are the short
            // and long period prices, 4.99 and 14.99.
            Assert.Equal(new[] { 4.99m, 14.99m }, offers.Take(2).Select(o => ((SubscriptionOffer)o).RenewalPrice));
            Assert.IsNotType<SubscriptionOffer>(offers[2]);
            Assert.All(offers, o => Assert.Empty(o.AdditionalItems));
            // With no add-ons, the total equals the price of 49.99.
            Assert.Equal(49.99m, offers[2].TotalPrice);

            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Enabled);
            // With PriceSplit enabled, MegaPackEverywhere still adds nothing and accepts a
            // provider without an add-on price, so it ends the test here.
            if (products[2] == Products.MegaPackEverywhere)
            {
                Assert.Empty(get(_factory, new PricesWithoutAddOns()).Last().AdditionalItems);
                return;
            }
            // The test expects the call itself to throw, so the factory casts the provider to the
            // add-on price interface before returning anything; PricesWithoutAddOns lacks that
            // interface.
            Assert.Throws<InvalidCastException>(() => get(_factory, new PricesWithoutAddOns()));
            // Prices adds GetAdditionalItemPrice, which makes the add-on path work.
            var enabled = get(_factory, new Prices()).ToArray();
            // The short and long offers are unchanged by the split; only the lifetime offer
            // changes.
            Assert.Equal(offers.Take(2).Select(o => o.Product), enabled.Take(2).Select(o => o.Product));
            Assert.All(enabled.Take(2), o => Assert.Empty(o.AdditionalItems));
            Assert.Equal(products[2], enabled[2].Product);
            Assert.Equal(AddOns, enabled[2].AdditionalItems.Select(i => i.Product));
            Assert.All(enabled[2].AdditionalItems, i => Assert.Equal(3.50m, i.Price));
            Assert.Equal(49.99m, enabled[2].Price);
            // 49.99 + 3 × 3.50 = 60.49: the price stays 49.99 and only the total includes the
            // add-ons.
            Assert.Equal(60.49m, enabled[2].TotalPrice);
        }

        [Fact]
        public void ExitOffer_MegaPackEverywhereWinsOverPriceSplit()
        {
            // Both splits are enabled to show which one decides the exit offer.
            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Enabled);
            SplitTests.Add(new MegaPackEverywhereSplitTest(), MegaPackEverywhereSplitTest.Groups.Enabled);
            var megaEverywhere = _factory.GetPackThroughExitOffer(new PricesWithoutAddOns());
            Assert.Equal(Products.ExitOfferPackMegaEverywhere, megaEverywhere.Product);
            Assert.Equal(PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue, megaEverywhere.Pack);
            // 29.99 matches GetUnlimitedPrice in PricesWithoutAddOns; no add-ons are added,
            // although PriceSplit is on.
            Assert.Equal(29.99m, megaEverywhere.TotalPrice);

            // Turning MegaPackEverywhere off lets PriceSplit take effect, so an add-on price
            // provider is now needed.
            SplitTests.Add(new MegaPackEverywhereSplitTest(), MegaPackEverywhereSplitTest.Groups.Disabled);
            var withAddOns = _factory.GetPackThroughExitOffer(new Prices());
            Assert.Equal(Products.PackThroughExit, withAddOns.Product);
            Assert.Equal(PackType.All, withAddOns.Pack);
            Assert.Equal(AddOns, withAddOns.AdditionalItems.Select(i => i.Product));
            // 29.99 + 3 × 3.50 = 40.49.
            Assert.Equal(40.49m, withAddOns.TotalPrice);

            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Disabled);
            var plain = _factory.GetPackThroughExitOffer(new PricesWithoutAddOns());
            Assert.Equal(Products.PackThroughExit, plain.Product);
            Assert.Empty(plain.AdditionalItems);
        }

        /// <summary>
        /// Rows for single one-time offers: the SalePack price 29.99 comes from GetUnlimitedPrice,
        /// and each discount pack's 24.99 from GetDiscountPrice.
        /// </summary>
        public static IEnumerable<object[]> SingleOffers()
        {
            object[] Single(Func<PackOffersFactory, PricesWithoutAddOns, IOffer> get, Products product, PackType pack, decimal price)
                => new object[] { get, product, pack, price };
            yield return Single((f, p) => f.GetSuperSalePackOffer(p), Products.SalePack, PackType.AllSuperSale, 29.99m);
            yield return Single((f, p) => f.GetDiscountWebPackOffer(p), Products.WebCheckoutDiscountPack, PackType.AllAudioVideo, 24.99m);
            yield return Single((f, p) => f.GetDiscountGoldPackOffers(p), Products.AllCheckoutDiscountPack, PackType.AllAudioVideoOffline, 24.99m);
            yield return Single((f, p) => f.GetDiscountMp3PackOffers(p), Products.MP3CheckoutDiscountPack, PackType.AudioOnly, 24.99m);
            yield return Single((f, p) => f.GetDiscountSubtitlesPackOffers(p), Products.SubCheckoutDiscountPack, PackType.AllExceptAudioOffline, 24.99m);
            yield return Single((f, p) => f.GetDiscountSuperSpeedPackOffers(p), Products.SpeedCheckoutDiscountPack, PackType.AllExceptAudio, 24.99m);
            yield return Single((f, p) => f.GetDiscountRemoveBrandingPackOffers(p), Products.BrandCheckoutDiscountPack, PackType.AllAudioVideoOfflineWithoutBranding, 24.99m);
        }

        [Theory]
        [MemberData(nameof(SingleOffers))]
        public void SuperSaleAndDiscountOffers_BundleAddOnsOnlyWhenPriceSplitIsEnabled(
            Func<PackOffersFactory, PricesWithoutAddOns, IOffer> get, Products product, PackType pack, decimal price)
        {
            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Disabled);
            var plain = get(_factory, new PricesWithoutAddOns());
            // Comparing tuples checks product, pack, type, price and total in one assert; the
            // total equals the price when there are no add-ons.
            Assert.Equal((product, pack, OfferType.OneTime, price, price), (plain.Product, plain.Pack, plain.Type, plain.Price, plain.TotalPrice));
            Assert.Empty(plain.AdditionalItems);

            SplitTests.Add(new PriceSplitSplitTest(), PriceSplitSplitTest.Groups.Enabled);
            // As with the packs, enabling PriceSplit makes a provider without an add-on price fail
            // with a cast error.
            Assert.Throws<InvalidCastException>(() => get(_factory, new PricesWithoutAddOns()));
            var bundled = get(_factory, new Prices());
            Assert.Equal(product, bundled.Product);
            Assert.Equal(AddOns, bundled.AdditionalItems.Select(i => i.Product));
            // The three add-ons at 3.50 each add 10.50; for example, 24.99 becomes a total of
            // 35.49.
            Assert.Equal(price + 10.50m, bundled.TotalPrice);
        }
    }
}
