/*
 * Drives the menu scene through Play's text commands ("click path", "wait seconds", "call path
 * Type.Method arg") to check in-app purchases. The tests cover a buy that billing refuses, an
 * approved non-consumable that is saved, restored and kept across a restart, price and offline
 * display, a weekly subscription, and the ten-day subscription refresh. Purchase approval, the
 * network flag, banner state and store event handlers are static, so each test sets them inside
 * try and undoes them in finally, leaving defaults for later tests.
 */
using System;
using PELLATOR.Store;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Path prefix ending in a slash, so Vip + "NotBought/Buy" gives
        /// Canvas/Shop/Window/VipPage/Vip/NotBought/Buy.
        /// </summary>
        const string Vip = "Canvas/Shop/Window/VipPage/Vip/";

        /// <summary>Runs the action with the billing stand-in approving purchases.</summary>
        public static void Approved(Action act)
        {
            UnityPurchasing.ApprovePurchasesInTest(true);
            // The finally turns approval back off even when act throws, so a failing assertion
            // cannot leave purchases approved for the unpaid-buy test, which relies on the
            // default.
            try { act(); }
            finally { UnityPurchasing.ApprovePurchasesInTest(false); }
        }

        [Fact]
        public void UnpaidBuyLeavesTheItemNotBoughtAndShowsTheAlarm()
        {
            Play.Fresh("menu");
            bool failed = false;
            // The handler is kept in a variable because unsubscribing needs the same delegate
            // instance; the event is static, so a leftover handler would survive into later tests.
            Action<PELLATORItemBase> onFailed = i => failed = true;
            PELLATORStoreManager.onItemPurchaseFailed += onFailed;
            try
            {
                Play.Run("click Canvas/MainScreen/GetVip");
                Play.Run("click " + Vip + "NotBought/Buy");
                Play.Run("wait 1");
                Assert.True(Play.Shown("Canvas/Alarm/Window"));
                Assert.True(Play.Shown(Vip + "NotBought"));
                Assert.False(Play.Shown(Vip + "Bought"));
                Assert.False(PlayerPrefs.HasKey("InApp.NonConsumable.vip"));
                // The store raises its failure event only when a purchase cannot be started.
                Assert.False(failed);
                // An id that names no product must raise the failure event before BuyItem returns,
                // since failed is checked on the very next line.
                PELLATORStoreManager.Instance.BuyItem("nothing");
                Assert.True(failed);
            }
            finally { PELLATORStoreManager.onItemPurchaseFailed -= onFailed; }
        }

        [Fact]
        public void ApprovedBuyIsSavedRestoreBringsItBackAndItStaysAfterRestart()
        {
            Play.Fresh("menu");
            bool restored = false;
            Action<bool> onRestore = ok => restored = ok;
            PELLATORStoreManager.onRestorePurchases += onRestore;
            try
            {
                Play.Run("click Canvas/MainScreen/GetVip");
                Approved(() => Play.Run("click " + Vip + "NotBought/Buy"));
                Play.Run("wait 1");
                Assert.True(Play.Shown(Vip + "Bought"));
                Assert.False(Play.Shown(Vip + "NotBought"));
                Assert.Equal(1, PlayerPrefs.GetInt("InApp.NonConsumable.vip"));

                // Deleting the saved flag first makes the next assertion prove that Restore wrote
                // it back, rather than the earlier purchase.
                PlayerPrefs.DeleteKey("InApp.NonConsumable.vip");
                Play.Run("click Canvas/Shop/Window/Restore");
                Assert.True(restored);
                Assert.Equal(1, PlayerPrefs.GetInt("InApp.NonConsumable.vip"));

                Play.Restart("menu");
                Assert.True(Play.Shown("Canvas/MainScreen/VipBadge"));
                Assert.False(Play.Shown("Canvas/MainScreen/GetVip"));
            }
            finally { PELLATORStoreManager.onRestorePurchases -= onRestore; }
        }

        [Fact]
        public void PricesShowOnceTheStoreIsUpAndOfflineShowsTheOfflineParts()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/Shop");
            Assert.Equal("$0.99", Play.Get<Text>("Canvas/Shop/Window/GoldPage/Coins/Price").text);
            Assert.False(Play.Shown("Canvas/Shop/Window/GoldPage/Coins/Loading"));

            // The flag is static, so finally sets it back; the restart makes the menu and shop
            // come up again while it is false.
            AMUtils.AMNetwork.Connected = false;
            try
            {
                Play.Restart("menu");
                Play.Run("click Canvas/MainScreen/Shop");
                Play.Run("wait 1");
                Assert.True(Play.Shown("Canvas/Shop/Window/GoldPage/Coins/Loading"));
                Assert.False(Play.Shown("Canvas/Shop/Window/GoldPage/Coins/Price"));
                Play.Run("click Canvas/Shop/Window/Header/Vip");
                Play.Run("wait 1");
                Assert.True(Play.Shown(Vip + "Offline"));
                Assert.False(Play.Shown(Vip + "NotBought"));
            }
            finally { AMUtils.AMNetwork.Connected = true; }
        }

        [Fact]
        public void ApprovedSubscriptionSavesItsEndAndTurnsBannersOff()
        {
            Play.Fresh("menu");
            // Reset before and after, so the ad-off state that the subscription sets does not leak
            // into other tests.
            AMEvents.Ad.Banner.ResetForTest();
            try
            {
                Play.Run("click Canvas/MainScreen/SubscriptionButton");
                Approved(() => Play.Run("click Canvas/Subscription/NotBought/Week"));
                Play.Run("wait 1");
                Assert.True(Play.Shown("Canvas/Subscription/Bought"));
                Assert.Equal("Subscription: 1 week", Play.Get<Text>("Canvas/Subscription/Bought/Remain").text);
                // Expiry is the purchase day plus seven days, shown as two-digit day and month and
                // four-digit year joined by " - ".
                Assert.Equal(DateTime.Now.AddDays(7).ToString("dd - MM - yyyy"), Play.Get<Text>("Canvas/Subscription/Bought/Expires").text);
                Assert.True(PlayerPrefs.HasKey("InApp.Subscription.subsWeek") && PlayerPrefs.HasKey("subsBuyedDate"));
                Assert.True(AMEvents.Ad.Banner.IsAdDisabled());
                Assert.False(Play.Shown("Canvas/Subscription/Debug"));

                // A running subscription stops buying another.
                Approved(() => Play.Run("call Canvas/Subscription SubscriptionInterface.TryBuySub subsMonth"));
                // The month key staying absent shows the second buy was refused while the week
                // subscription runs.
                Assert.False(PlayerPrefs.HasKey("InApp.Subscription.subsMonth"));

                Play.Run("call Canvas/Subscription SubscriptionInterface.TestSub");
                Play.Run("wait 1");
                Assert.True(Play.Shown("Canvas/Subscription/NotBought"));
            }
            finally { AMEvents.Ad.Banner.ResetForTest(); }
        }

        [Fact]
        public void SubscriptionRefreshRunsOnlyWhenItsDateIsOverTenDaysAway()
        {
            Play.Fresh("menu");
            // Nine and eleven days ago sit on either side of the ten-day line; both are written
            // with the default DateTime.ToString format and read back with DateTime.Parse in the
            // same culture.
            string recent = DateTime.Now.AddDays(-9).ToString(), old = DateTime.Now.AddDays(-11).ToString();
            PlayerPrefs.SetString("subsBuyedDate", recent);
            Play.Restart("menu");
            Assert.Equal(recent, PlayerPrefs.GetString("subsBuyedDate"));

            PlayerPrefs.SetString("subsBuyedDate", old);
            Play.Restart("menu");
            // The eleven-day-old date is replaced at startup by the current time, so its age is
            // under a minute, whereas the nine-day one above came back unchanged.
            Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("subsBuyedDate"))).TotalMinutes < 1);
        }
    }
}
