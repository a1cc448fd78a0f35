/*
 * Builds the priced offers shown for each content pack. Each pack method returns three offers in a
 * fixed order: a short-period subscription, a long-period subscription and a one-time unlimited
 * purchase. The exit, super-sale and discount methods return a single one-time offer. Every method
 * reads its prices from the one provider argument and casts that object to the extra price
 * interfaces it needs, so the caller must pass an object that implements them. When the price
 * split test is added and the user is in its Enabled group, one-time offers also carry three
 * add-on items from GetAdditionalItems, and the currency read once in the constructor is stamped
 * on every offer.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.Payments
{
    /// <summary>
    /// Holds no state besides the currency, so one instance can serve any number of calls with
    /// different price providers. Split-test membership is read again on every call, not cached, so
    /// the same instance can return different offer shapes if the user's group changes between
    /// calls.
    /// </summary>
    public class PackOffersFactory : IPackOffersFactory
    {
        /// <summary>
        /// Set once in the constructor and reused for every offer this instance builds. The
        /// currency provider is not asked again afterwards.
        /// </summary>
        private readonly Currency _currency;

        /// <summary>
        /// Calls GetCurrency exactly once, so the provider must already know the currency when the
        /// factory is built.
        /// </summary>
        public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
        {
            _currency = offerCurrencyProvider.GetCurrency();
        }

        /// <summary>
        /// Builds the Web pack set as short (Products.WEBFull1w, Subscribe), long
        /// (Products.WEBFull1m, Recurrent) and unlimited (Products.WEB, OneTime). All three use
        /// PackType.AllAudioVideo.
        /// </summary>
        public IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // The same provider object supplies both normal and crossed-out prices. If it does not
            // implement ICrossedOutSubscriptionPricesProvider, this explicit cast throws
            // InvalidCastException before any offer is built.
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            // SubscriptionOffer arguments are positional: initial price, product, pack type, offer
            // type, currency, null, crossed-out price, then the regular period price. Keep this
            // order when adding a pack, because the prices are all read from the same provider.
            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.WEBFull1w,
                PackType.AllAudioVideo,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice()
            );

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.WEBFull1m,
                PackType.AllAudioVideo,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            // The unlimited option is a plain Offer with no regular period price, only the
            // unlimited price and its crossed-out counterpart.
            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.WEB,
                PackType.AllAudioVideo,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // The && short-circuits, so the test group is only read when the test was added. Any
            // other group, or a test that was never added, falls through to the offers without
            // add-ons.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                // This cast happens only inside the Enabled branch. A provider lacking
                // IAdditionalItemPriceProvider therefore works for users outside that group, but
                // throws InvalidCastException for users inside it.
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                // Same arguments as unlimitedPeriodOffer plus the add-on items. In this branch the
                // earlier unlimited offer is built but not returned, and the unlimited and
                // crossed-out unlimited prices are each read from the provider twice.
                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.WEB,
                    PackType.AllAudioVideo,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                // Order stays short, long, unlimited in both branches. Only the third entry
                // differs.
                return new IOffer[] {shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems};
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Same shape and split-test rule as the Web set, but with the AllPack/Gold products and
        /// PackType.AllAudioVideoOffline.
        /// </summary>
        public IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // Throws InvalidCastException if the provider lacks the crossed-out price interface.
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            // Short offer uses Products.AllPackFull1w with OfferType.Subscribe.
            var shortPeriodOffer = new SubscriptionOffer(
               subscriptionPricesProvider.GetInitialShortPeriodPrice(),
               Products.AllPackFull1w,
               PackType.AllAudioVideoOffline,
               OfferType.Subscribe,
               _currency,
               null,
               crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
               subscriptionPricesProvider.GetShortPeriodPrice()
            );

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.AllPackFull1m,
                PackType.AllAudioVideoOffline,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.Gold,
                PackType.AllAudioVideoOffline,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Add-ons are attached only when the price split test is added and the group is
            // Enabled.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.Gold,
                    PackType.AllAudioVideoOffline,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Unlike most packs, the short offer here uses OfferType.Recurrent rather than Subscribe,
        /// and the long offer uses RecurrentYearly. Both use
        /// PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue.
        /// </summary>
        public IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // Cast required for the crossed-out prices; it fails with InvalidCastException on a
            // provider that lacks the interface.
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.MegaPackFull1m,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.MegaPackFull1y,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.RecurrentYearly,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.MegaPack,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Same split-test check as the other packs; only the unlimited offer changes when the
            // group is Enabled.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.MegaPack,
                    PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// The only pack set that never checks the price split test. It always returns the three
        /// offers without add-ons, so its provider never needs IAdditionalItemPriceProvider.
        /// </summary>
        public IEnumerable<IOffer> GetMegaPackEverywhereOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // Still needs ICrossedOutSubscriptionPricesProvider; without it the cast throws
            // InvalidCastException.
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.MegaPackEverywhereFull1m,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.MegaPackEverywhereFull1y,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.MegaPackEverywhere,
                PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Returned unconditionally in short, long, unlimited order.
            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Audio-only set: Products.MP3Full1m (Subscribe), MP3Full1y (Recurrent) and MP3 (OneTime),
        /// all with PackType.AudioOnly.
        /// </summary>
        public IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.MP3Full1m,
                PackType.AudioOnly,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.MP3Full1y,
                PackType.AudioOnly,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.MP3,
                PackType.AudioOnly,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Enabled price split group swaps in the unlimited MP3 offer carrying add-on items.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.MP3,
                    PackType.AudioOnly,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                
                // The first two entries are the same objects as in the default return. Only the
                // third entry carries the add-on items.
                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Subtitles set using PackType.AllExceptAudioOffline. The short offer is Subscribe, the
        /// long offer Recurrent and the unlimited offer OneTime.
        /// </summary>
        public IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.SubtitlesPackFull1m,
                PackType.AllExceptAudioOffline,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.SubtitlesPackFull1y,
                PackType.AllExceptAudioOffline,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.Subtitles,
                PackType.AllExceptAudioOffline,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Same add-on branching as the other packs. The provider must implement
            // IAdditionalItemPriceProvider only when the user's group is Enabled.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.Subtitles,
                    PackType.AllExceptAudioOffline,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Super speed set using PackType.AllExceptAudio, with the same three-offer shape and
        /// split-test rule.
        /// </summary>
        public IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.SuperSpeedFull1m,
                PackType.AllExceptAudio,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.SuperSpeedFull1y,
                PackType.AllExceptAudio,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.SuperSpeed,
                PackType.AllExceptAudio,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // Enabled group only: the unlimited SuperSpeed offer is rebuilt with add-ons.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.SuperSpeed,
                    PackType.AllExceptAudio,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Branding set using PackType.AllAudioVideoOfflineWithoutBranding, with BrandingPack
        /// products for the short, long and unlimited offers.
        /// </summary>
        public IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

            var shortPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                Products.BrandingPackFull1m,
                PackType.AllAudioVideoOfflineWithoutBranding,
                OfferType.Subscribe,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(),
                subscriptionPricesProvider.GetShortPeriodPrice());

            var longPeriodOffer = new SubscriptionOffer(
                subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                Products.BrandingPackFull1y,
                PackType.AllAudioVideoOfflineWithoutBranding,
                OfferType.Recurrent,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(),
                subscriptionPricesProvider.GetLongPeriodPrice());

            var unlimitedPeriodOffer = new Offer(
                subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                Products.BrandingPack,
                PackType.AllAudioVideoOfflineWithoutBranding,
                OfferType.OneTime,
                _currency,
                null,
                crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice());

            // When the price split group is Enabled, the unlimited BrandingPack offer gets the
            // add-on items. Otherwise the plain three offers are returned.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

                var unlimitedPeriodOfferWithAdditionalItems = new Offer(
                    subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
                    Products.BrandingPack,
                    PackType.AllAudioVideoOfflineWithoutBranding,
                    OfferType.OneTime,
                    _currency,
                    null,
                    crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(),
                    additionalItems);

                return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOfferWithAdditionalItems };
            }

            return new IOffer[] { shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer };
        }

        /// <summary>
        /// Returns a single exit offer priced by GetUnlimitedPrice. The tests are checked in order
        /// and the first Enabled one wins. Example: a user Enabled in both
        /// MegaPackEverywhereSplitTest and PriceSplitSplitTest gets ExitOfferPackMegaEverywhere
        /// with no add-ons.
        /// </summary>
        public IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider)
        {
            // Checked before the price split test, so the mega-pack-everywhere exit offer never
            // carries add-on items.
            if (SplitTests.WasAdded<MegaPackEverywhereSplitTest>() && SplitTests.GetSplitTestGroupFor<MegaPackEverywhereSplitTest>() == MegaPackEverywhereSplitTest.Groups.Enabled)
            {
                // Uses the five-argument Offer constructor, so no crossed-out price or add-ons are
                // passed.
                return new Offer(
                    exitOfferPriceProvider.GetUnlimitedPrice(),
                    Products.ExitOfferPackMegaEverywhere,
                    PackType.AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
                    OfferType.OneTime,
                    _currency);
            }

            // Reached only when the mega-pack-everywhere test is not added or not Enabled.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                // Casts the unlimited price provider as well, so in this group it must also
                // implement IAdditionalItemPriceProvider, or the cast throws InvalidCastException.
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)exitOfferPriceProvider);
                // The seventh argument, which the pack methods fill with a crossed-out price, is 0
                // here because this offer has no crossed-out price source.
                return new Offer(
                    exitOfferPriceProvider.GetUnlimitedPrice(),
                    Products.PackThroughExit,
                    PackType.All,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    additionalItems);
            }

            // Default exit offer: PackType.All with no add-ons, using the five-argument
            // constructor.
            return new Offer(
                exitOfferPriceProvider.GetUnlimitedPrice(),
                Products.PackThroughExit,
                PackType.All,
                OfferType.OneTime,
                _currency);
        }

        /// <summary>
        /// Single super-sale offer (Products.SalePack, PackType.AllSuperSale), priced by
        /// GetUnlimitedPrice. Add-ons are attached only in the Enabled price split group.
        /// </summary>
        public IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider)
        {
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                // The cast is inside the branch, so providers lacking IAdditionalItemPriceProvider
                // only fail for Enabled users.
                var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)superSalePriceProvider);
                // Passes null and 0 in the slots that the pack methods use for their sixth and
                // crossed-out arguments, then the add-on items.
                return new Offer(
                    superSalePriceProvider.GetUnlimitedPrice(),
                    Products.SalePack,
                    PackType.AllSuperSale,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    additionalItems);
            }

            // Plain five-argument offer when the test is absent or in another group.
            return new Offer(
                superSalePriceProvider.GetUnlimitedPrice(),
                Products.SalePack,
                PackType.AllSuperSale,
                OfferType.OneTime,
                _currency);
            
        }

        /// <summary>
        /// Discount checkout offer for the Web pack, priced by GetDiscountPrice rather than a
        /// period or unlimited price.
        /// </summary>
        public IOffer GetDiscountWebPackOffer(IDiscountPriceProvider discountPriceProvider)
        {
            // In the Enabled group the add-on items are built inline as the last constructor
            // argument. The discount provider must then implement IAdditionalItemPriceProvider.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.WebCheckoutDiscountPack,
                    PackType.AllAudioVideo,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            // Default discount offer with no crossed-out price and no add-ons.
            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.WebCheckoutDiscountPack,
                PackType.AllAudioVideo,
                OfferType.OneTime,
                _currency);
        }

        /// <summary>
        /// Single discount offer despite the plural name: Products.AllCheckoutDiscountPack with
        /// PackType.AllAudioVideoOffline.
        /// </summary>
        public IOffer GetDiscountGoldPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            // Enabled group adds the three add-on items with a crossed-out slot of 0.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.AllCheckoutDiscountPack,
                    PackType.AllAudioVideoOffline,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.AllCheckoutDiscountPack,
                PackType.AllAudioVideoOffline,
                OfferType.OneTime,
                _currency);
        }

        /// <summary>
        /// Single discount offer for the audio-only pack (Products.MP3CheckoutDiscountPack).
        /// </summary>
        public IOffer GetDiscountMp3PackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            // The add-on cast on the discount provider happens only in the Enabled branch.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.MP3CheckoutDiscountPack,
                    PackType.AudioOnly,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.MP3CheckoutDiscountPack,
                PackType.AudioOnly,
                OfferType.OneTime,
                _currency);
            
        }

        /// <summary>
        /// Single discount offer for the subtitles pack with PackType.AllExceptAudioOffline.
        /// </summary>
        public IOffer GetDiscountSubtitlesPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            // Enabled group attaches add-ons. Otherwise the five-argument constructor is used
            // below.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.SubCheckoutDiscountPack,
                    PackType.AllExceptAudioOffline,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.SubCheckoutDiscountPack,
                PackType.AllExceptAudioOffline,
                OfferType.OneTime,
                _currency);
        }

        /// <summary>
        /// Single discount offer for the super speed pack with PackType.AllExceptAudio.
        /// </summary>
        public IOffer GetDiscountSuperSpeedPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            // Same add-on rule as the other discount offers.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.SpeedCheckoutDiscountPack,
                    PackType.AllExceptAudio,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.SpeedCheckoutDiscountPack,
                PackType.AllExceptAudio,
                OfferType.OneTime,
                _currency);
            
        }

        /// <summary>
        /// Single discount offer for the branding pack with
        /// PackType.AllAudioVideoOfflineWithoutBranding.
        /// </summary>
        public IOffer GetDiscountRemoveBrandingPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            // Enabled price split group adds the add-ons. Any other case returns the plain offer
            // below.
            if (SplitTests.WasAdded<PriceSplitSplitTest>() && SplitTests.GetSplitTestGroupFor<PriceSplitSplitTest>() == PriceSplitSplitTest.Groups.Enabled)
            {
                return new Offer(
                    discountPriceProvider.GetDiscountPrice(),
                    Products.BrandCheckoutDiscountPack,
                    PackType.AllAudioVideoOfflineWithoutBranding,
                    OfferType.OneTime,
                    _currency, 
                    null,
                    0, 
                    GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
            }

            return new Offer(
                discountPriceProvider.GetDiscountPrice(),
                Products.BrandCheckoutDiscountPack,
                PackType.AllAudioVideoOfflineWithoutBranding,
                OfferType.OneTime,
                _currency);
        }

        /// <summary>
        /// Builds the three add-ons (Gif, Collage, ScreenRecorder), each a one-time purchase.
        /// GetAdditionalItemPrice is called once per item, so three calls in all, and each item
        /// takes whatever that call returns. A new array is built on each call, so offers never
        /// share one.
        /// </summary>
        private IAdditionalOfferItem[] GetAdditionalItems(IAdditionalItemPriceProvider priceProvider)
        {
            return new IAdditionalOfferItem[]
            {
                new AdditionalOfferItem(Products.GifProduct, OfferType.OneTime, priceProvider.GetAdditionalItemPrice()),
                new AdditionalOfferItem(Products.CollageProduct, OfferType.OneTime, priceProvider.GetAdditionalItemPrice()),
                new AdditionalOfferItem(Products.ScreenRecorderProduct, OfferType.OneTime, priceProvider.GetAdditionalItemPrice()), 
            };
        }
    }
}
