/*
 * Checks the train depot in the menu scene. Next and Prev wrap around three trains: 81-717.5, the
 * store train 81-720 and AYG-27, which unlocks by videos. Each train shows its specs and either
 * Play, a price or a lock. Further tests unlock trains by purchase or by three videos, and check
 * that wear blocks driving and the repair timer holds the train. They also check the biography and
 * the sale badge. Restarts with Play.Restart check that unlock and repair state persist.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DepotTests
    {
        const string D = "Canvas/Depot/";

        /// <summary>
        /// Reads the current text of the Text component at a scene path.
        /// </summary>
        static string Text(string path) { return Play.Get<Text>(path).text; }

        [Fact]
        public void BrowsingShowsEachTrainWithItsSpecsAndItsPriceOrLock()
        {
            Play.Fresh("menu");
            Play.Run("wait 0.5");
            Assert.Equal("81-717.5", Text(D + "Info/NameUI"));
            Assert.True(Play.Shown(D + "Play"));

            Play.Run("click " + D + "Next");
            Assert.True(Play.Shown("Garage/81-720(Clone)"));
            Assert.False(Play.Shown("Garage/81-717.5(Clone)"));
            Assert.Equal("100 km/h", Text(D + "Info/SpeedUI"));
            Assert.Equal("81-720", Text(D + "Bars/NameUI"));
            Assert.Equal("$1.99", Text(D + "Buy/Price"));
            Assert.False(Play.Shown(D + "Play"));
            Assert.Equal("4", Play.Get<Image>(D + "Logo").sprite.name);

            Play.Run("click " + D + "Next");
            Assert.True(Play.Shown(D + "Locked"));
            // AYG-27 starts at 0 of 3 videos watched and carries a lock in the train list.
            Assert.Equal("0/3", Text("Garage/AYG-27(Clone)/Watched"));
            Assert.True(Play.Shown(D + "List/AYG-27(Clone)/Lock"));
            // A third Next wraps to the first train, and Prev from there wraps back to the last.
            Play.Run("click " + D + "Next");
            Assert.Equal("81-717.5", Text(D + "Info/NameUI"));
            Play.Run("click " + D + "Prev");
            Assert.Equal("AYG-27", Text(D + "Info/NameUI"));
            // Pick in the list selects a train directly, without browsing to it.
            Play.Run("click " + D + "List/81-720(Clone)/Pick");
            Assert.Equal("81-720", Trains().NameTrain);
            Assert.Empty(Play.Errors);
        }

        static TrainsManagerInterface Trains() { return TrainsManagerInterface.Instance; }

        [Fact]
        public void StoreTrainOpensWhenBoughtAndStaysOpen()
        {
            Play.Fresh("menu");
            Play.Run("click " + D + "Next");
            Assert.False(Play.Shown(D + "Play"));
            StoreTests.Approved(() => Play.Run("click " + D + "Buy"));
            Assert.True(Play.Shown(D + "Play"));
            Assert.False(Play.Shown(D + "Buy"));

            Play.Restart("menu");
            Play.Run("click " + D + "Next");
            Assert.True(Play.Shown(D + "Play"));
        }

        [Fact]
        public void EachVideoCountsDownAndTheLastBuysTheTrainForGood()
        {
            Play.Fresh("menu");
            Play.Run("click " + D + "Prev");
            // With the network marked down, the Watch button shows Offline and is disabled.
            // Connected is set through the class, so finally restores it for later tests.
            AMUtils.AMNetwork.Connected = false;
            try
            {
                Play.Run("wait 0.1");
                Assert.True(Play.Shown("Garage/AYG-27(Clone)/Offline"));
                Assert.False(Play.Get<Button>("Garage/AYG-27(Clone)/Watch").enabled);
            }
            finally { AMUtils.AMNetwork.Connected = true; }
            Play.Restart("menu");
            Play.Run("click " + D + "Prev");
            Play.Run("click Garage/AYG-27(Clone)/Watch");
            Play.Run("click Garage/AYG-27(Clone)/Watch");
            // Two videos leave the train locked at 2/3. The third buys it for good and hides Watch
            // and the list lock.
            Assert.Equal("2/3", Text("Garage/AYG-27(Clone)/Watched"));
            Assert.True(Play.Shown(D + "Locked"));
            Assert.False(Stats.IsTrainBuyed("AYG-27"));

            Play.Run("click Garage/AYG-27(Clone)/Watch");
            Assert.True(Stats.IsTrainBuyed("AYG-27"));
            Assert.True(Play.Shown(D + "Play"));
            Assert.False(Play.Shown("Garage/AYG-27(Clone)/Watch"));
            Assert.False(Play.Shown(D + "List/AYG-27(Clone)/Lock"));

            Play.Restart("menu");
            Play.Run("click " + D + "Prev");
            Assert.True(Play.Shown(D + "Play"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void WornTrainRunsBrokenTrainWaitsAndRepairHoldsItUntilItsTimeIsUp()
        {
            Play.Fresh("menu");
            // Damage 20 still allows driving but offers Repair. Damage 80 drops the shown top
            // speed to 10 km/h and hides Play.
            PlayerPrefs.SetInt("DamageTrain_81-717.5", 20);
            Play.Restart("menu");
            Assert.True(Play.Shown(D + "Play") && Play.Shown(D + "Repair"));

            PlayerPrefs.SetInt("DamageTrain_81-717.5", 80);
            Play.Restart("menu");
            Play.Run("wait 0.5");
            Assert.Equal("10 km/h", Text(D + "Info/SpeedUI"));
            Assert.False(Play.Shown(D + "Play"));

            Play.Run("click " + D + "Repair");
            Assert.Equal(0f, Stats.GetDamageTrain("81-717.5"));
            // Repair clears the damage at once but starts a 30-minute workshop timer, read as
            // 29:5x a few seconds in, during which neither Play nor Repair shows.
            Assert.StartsWith("29:5", Text(D + "Workshop/Timer/Left"));
            Assert.False(Play.Shown(D + "Play") || Play.Shown(D + "Repair"));

            Play.Restart("menu");
            Assert.True(Play.Shown(D + "Workshop/Timer"));
            // Setting the repair time one second in the past, in round-trip format, lets the timer
            // finish at a check within the 1.1 s wait.
            PlayerPrefs.SetString("RepairTrain_81-717.5", DateTime.UtcNow.AddSeconds(-1).ToString("o", CultureInfo.InvariantCulture));
            Play.Run("wait 1.1");
            Assert.False(Play.Shown(D + "Workshop/Timer"));
            Assert.True(Play.Shown(D + "Play"));
            Assert.False(Play.Shown(D + "Repair"));
        }

        [Fact]
        public void BiographyShowsForTrainsThatHaveOneAndTheSaleBadgeLocksWhenTheSaleEnds()
        {
            Play.Fresh("menu");
            Play.Run("click " + D + "Bio/Open");
            Assert.StartsWith("The 81-717.5", Text(D + "Bio/Window/BioText"));
            Play.Run("click " + D + "Prev");
            // AYG-27 has no biography, so its Open button is hidden.
            Assert.False(Play.Shown(D + "Bio/Open"));
            // The sale timer starts just under 48 hours, shown as 47:59:ss.
            Assert.StartsWith("47:59:", Text(D + "Sale/TimerItem"));
            Assert.False(Play.Shown(D + "Sale/Lock"));

            // A sale end already past locks the badge and disables its timer text after the
            // restart.
            PlayerPrefs.SetString("SaleEnd", DateTime.UtcNow.AddSeconds(-1).ToString("o", CultureInfo.InvariantCulture));
            Play.Restart("menu");
            Assert.True(Play.Shown(D + "Sale/Lock"));
            Assert.False(Play.Get<Text>(D + "Sale/TimerItem").enabled);
        }
    }
}
