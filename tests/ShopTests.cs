/*
 * Exercises the VIP, remove-ads, sale and shop flows end to end: each test loads a scene through
 * Play's text commands, clicks or calls into it, then checks scene objects, Stats, PlayerPrefs and
 * ad counters. Buys that are meant to go through are wrapped in StoreTests.Approved, while bare
 * Buy clicks take the unpaid path that the sales test counts in interstitials. Any static or
 * global state a test changes is put back in a finally block so that later tests do not inherit
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Reads only the object's own active flag, not whether its parents are active. Station
        /// halls are checked this way while Play.Shown is used for UI.
        /// </summary>
        static bool Active(string path) { return Player.Program.Find(path).activeSelf; }

        [Fact]
        public void VipBoughtAtTheEndOfATripShowsVipAndAddsItsBonus()
        {
            Play.Fresh("menu");
            object wear = null;
            // Keeps the last payload raised under "Iznos", so the test can tell false (raised with
            // false) from null (not raised since the last reset).
            System.Action<object> onWear = o => wear = o;
            // The matching RemoveListener sits in the finally block, so a failed assertion cannot
            // leave this lambda subscribed for later tests.
            EventAgregator.AddListener("Iznos", onWear);
            try
            {
                Play.Run("load game");
                Assert.True(Active("StationA/Hall"));
                Assert.False(Active("StationA/VipHall"));
                // A trip with 250 passengers and a mood of 80 sets the values the end window shows
                // before and after VIP.
                GameController.Instance.passangersTransfered = 250;
                Stats.MainPassMood = 80f;
                Play.Run("call Windows UICoinCounter.SelectEndGame true");
                // Without VIP, ending the trip raises "Iznos" with false, and silver equals the
                // 250 passengers moved.
                Assert.Equal(false, wear);
                Assert.Equal(250, Stats.Silver);

                // Buying VIP in the end window pays out at once: the 250 shown becomes 275, so the
                // bonus adds 25 here, and the mood reads 100% instead of 80.
                StoreTests.Approved(() => Play.Run("click Windows/ChooseWindow/GetVip"));
                Assert.Equal("275", Play.Get<Text>("Windows/ChooseWindow/Silver").text);
                Assert.Equal(275, Stats.Silver);
                Assert.Equal("100%", Play.Get<Text>("Windows/ChooseWindow/Mood").text);
                Assert.True(Play.Shown("Windows/ChooseWindow/VipBadge") && Play.Shown("Windows/ChooseWindow/VipSilver"));
                Assert.False(Play.Shown("Windows/ChooseWindow/GetVip"));

                // Clearing the captured payload and ending again with VIP active shows that
                // "Iznos" is no longer raised at all.
                wear = null;
                Play.Run("call Windows UICoinCounter.SelectEndGame false");
                Play.Run("call Windows UICoinCounter.SelectEndGame true");
                Assert.Null(wear);
                // VIP persists across a scene load and swaps the plain hall for the VIP hall.
                Play.Run("load game");
                Assert.True(Active("StationA/VipHall"));
                Assert.False(Active("StationA/Hall"));
            }
            finally { EventAgregator.RemoveListener("Iznos", onWear); }
        }

        [Fact]
        public void ScreenshotBuildShowsTheVipLookWithoutVip()
        {
            Play.Fresh("menu");
            // The screenshot build type alone gives the VIP look. The saved non-consumable stays
            // 0, so nothing is bought.
            AMConfigsParser.AMBuildParamsInside.build_type = "screenshot";
            try
            {
                Play.Run("load game");
                Assert.True(Active("Windows/ChooseWindow/VipBadge"));
                Assert.False(Active("Windows/ChooseWindow/GetVip"));
                Assert.Equal(0, PlayerPrefs.GetInt("InApp.NonConsumable.vip"));
            }
            finally { AMConfigsParser.AMBuildParamsInside.build_type = "release"; }
        }

        [Fact]
        public void RemoveAdsOfferComesEveryIntervalAndABoughtRemoveAdsTurnsAdsOff()
        {
            Play.Fresh("menu");
            // Banner state is static, so it is reset both before and after the test.
            AMEvents.Ad.Banner.ResetForTest();
            try
            {
                Play.Run("load game");
                // With a 10 s interval, the offer is still hidden at 9.9 s and shown by 10.1 s,
                // with its countdown starting at "5".
                GetRemove.Instance.IntervalSeconds = 10f;
                Play.Run("wait 9.9");
                Assert.False(Play.Shown("Windows/AdsOffer/Window"));
                Play.Run("wait 0.2");
                Assert.Equal("5", Play.Get<Text>("Windows/AdsOffer/Window/Timer").text);
                // This Buy click is not wrapped in Approved. It only closes the window, and the
                // interval starts again.
                Play.Run("click Windows/AdsOffer/Window/Buy");
                Assert.False(Play.Shown("Windows/AdsOffer/Window"));
                Play.Run("wait 10");
                Assert.True(Play.Shown("Windows/AdsOffer/Window"));
                // An ignored offer closes itself once its 5 s countdown has passed.
                Play.Run("wait 5.1");
                Assert.False(Play.Shown("Windows/AdsOffer/Window"));

                // Loading screen for level asset "game0"; an approved RemoveAds buy there turns
                // the ad banner off.
                PlayerPrefs.SetString("LevelAsset", "game0");
                Play.Run("load loadingAsset");
                StoreTests.Approved(() => Play.Run("click Canvas/UsualLoad/RemoveAds"));
                Assert.True(AMEvents.Ad.Banner.IsAdDisabled());
            }
            finally
            {
                AMEvents.Ad.Banner.ResetForTest();
                // Loading the loading screen changes this static flag, so it is set back for later
                // tests.
                LoadProgressBar.startWindow = true;
            }
        }

        [Fact]
        public void SalesAndOffersShowAsTheirCountersSayAndUnpaidBuysShowInterstitials()
        {
            // Set before Fresh so that the first menu load already shows offers.
            OfferButtons.show = true;
            Play.Fresh("menu");
            Assert.True(Play.Shown("Canvas/TrainSale/Window"));
            Assert.False(Play.Shown("Canvas/VipSale/Window"));
            Assert.True(Play.Shown("Canvas/Block"));
            // The Block overlay stays up with the train sale until, after 2 s, the Sunrise offer
            // replaces it; the session is counted as one with an offer.
            Play.Run("wait 2");
            Assert.True(Play.Shown("Canvas/Sunrise"));
            Assert.False(Play.Shown("Canvas/Block"));
            Assert.Equal(1, PlayerPrefs.GetInt("numSessionWithOffer"));

            // Baseline for counting interstitials. An unpaid buy shows none the first time and one
            // on each later buy, whichever offer it is.
            int ads = AMEvents.Ad.Interstitial.ShownCount;
            Play.Run("click Canvas/Sunrise/Buy");
            Assert.Equal(ads, AMEvents.Ad.Interstitial.ShownCount);
            Play.Run("click Canvas/Sunrise/Buy");
            Assert.Equal(ads + 1, AMEvents.Ad.Interstitial.ShownCount);
            Assert.True(Play.Shown("Canvas/Sunrise"));
            Play.Run("click Canvas/TrainSale/Window/Buy");
            Assert.Equal(ads + 2, AMEvents.Ad.Interstitial.ShownCount);
            Play.Run("click Canvas/TrainSale/Window/Close");
            Assert.False(Play.Shown("Canvas/TrainSale/Window"));

            // Each Restart is a new session that reads what earlier sessions saved. The train sale
            // is shown only in the first session and the VIP sale in the second and fourth, not
            // the third.
            Play.Restart("menu");
            Assert.False(Play.Shown("Canvas/TrainSale/Window") || Play.Shown("Canvas/Block"));
            Assert.True(Play.Shown("Canvas/VipSale/Window"));
            Play.Restart("menu");
            Assert.False(Play.Shown("Canvas/VipSale/Window"));
            Play.Restart("menu");
            StoreTests.Approved(() => Play.Run("click Canvas/VipSale/Window/Buy"));
            Assert.False(Play.Shown("Canvas/VipSale/Window"));
            // The approved VIP sale buy also sets the level to 6.
            Assert.Equal(6, Stats.Level);

            // The Featured slot alternates between opening the shop: the pack first, the train on
            // the next opening.
            Play.Run("click Canvas/MainScreen/Shop");
            Assert.True(Play.Shown("Canvas/Shop/Window/Featured/Pack"));
            Assert.False(Play.Shown("Canvas/Shop/Window/Featured/Train"));
            Play.Run("click Canvas/Shop/Window/Close");
            Play.Run("click Canvas/MainScreen/Shop");
            Assert.True(Play.Shown("Canvas/Shop/Window/Featured/Train"));
            Assert.False(Play.Shown("Canvas/Shop/Window/Featured/Pack"));
        }

        [Fact]
        public void AnOfferOpensTheShopOnItsPageAloneAndTheHeaderMarksIt()
        {
            Play.Fresh("menu");
            // An offer opens the shop on its own page with every other page hidden. Its header
            // text turns yellow and the rest stay white.
            Play.Run("click Canvas/MainScreen/GetVip");
            Assert.True(Play.Shown("Canvas/Shop/Window/VipPage"));
            Assert.False(Play.Shown("Canvas/Shop/Window/GoldPage") || Play.Shown("Canvas/Shop/Window/TrainsPage"));
            Assert.True(Play.Get<Text>("Canvas/Shop/Window/Header/Vip").color == Color.yellow);
            Assert.True(Play.Get<Text>("Canvas/Shop/Window/Header/Gold").color == Color.white);

            // Header clicks switch pages, and the highlight moves with them.
            Play.Run("click Canvas/Shop/Window/Header/Cities");
            Assert.True(Play.Shown("Canvas/Shop/Window/CitiesPage"));
            Assert.False(Play.Shown("Canvas/Shop/Window/VipPage") || Play.Shown("Canvas/Shop/Window/SkinsPage"));
            Assert.True(Play.Get<Text>("Canvas/Shop/Window/Header/Cities").color == Color.yellow);
            Assert.True(Play.Get<Text>("Canvas/Shop/Window/Header/Vip").color == Color.white);
        }
    }
}
