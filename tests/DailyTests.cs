/*
 * Drives the menu and game scenes to check the daily features: the bonus roulette's payout and its
 * half-hour wait, the roulette's multiplier count-up, and two missions kept in PlayerPrefs, one
 * counting passengers and one counting horn presses. Tests write PlayerPrefs and then restart or
 * load a scene so that it reads them on load. Trip and Honk are small helpers that enter the game
 * scene and press the horn.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DailyTests
    {
        const string Bonus = "Canvas/MainScreen/Bonus/OnlineButtons/";
        const string Wheel = "Canvas/Roulette/MainWindow/RouletteWindow/";

        [Fact]
        public void SpinPaysTheLandedPrizeTimesItsMultiplierAndTheBonusWaitsHalfAnHour()
        {
            Play.Fresh("menu");
            Play.Run("click " + Bonus + "StartBonusBtn");
            Play.Run("wait 2.5");
            var prize = Play.Get<TargetPrize>(Wheel + "Prizes/Prize");
            int koef = Play.Get<TargetKoef>(Wheel + "Multipliers/Koef").koef;
            Play.Run("click " + Wheel + "Spin");
            Play.Run("wait 5");
            // Both balances must equal the landed prize times the multiplier, which holds only
            // because a fresh start leaves Gold and Silver at 0; for example, 20 gold at 3 gives
            // 60.
            Assert.Equal(prize.ResultGold * koef, Stats.Gold);
            Assert.Equal(prize.ResultSilver * koef, Stats.Silver);
            // The prize window's description starts with the summed payout followed by a space.
            Assert.StartsWith((Stats.Gold + Stats.Silver) + " ", Play.Get<Text>("Canvas/Roulette/MainWindow/PrizeWindow/Description").text);
            Assert.False(Play.Shown(Bonus + "StartBonusBtn"));

            Play.Restart("menu");
            Assert.False(Play.Shown(Bonus + "StartBonusBtn"));
            // Right after the spin the timer reads 30 : 00, or 29 : ss once a second has passed.
            Assert.Matches(@"^(30 : 00|29 : \d\d)$", Play.Get<Text>(Bonus + "TimerBtn/TimerText").text);

            // Backdating the last spin by 31 minutes puts it past the 30-minute wait, so on the
            // next load the spin button returns and the timer hides.
            PlayerPrefs.SetString("LASTPRIZEGAME", DateTime.UtcNow.AddMinutes(-31).ToString());
            Play.Restart("menu");
            Assert.True(Play.Shown(Bonus + "StartBonusBtn"));
            Assert.False(Play.Shown(Bonus + "TimerBtn"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void MultiplierCountsUpTheDrawnCurrencyOnly()
        {
            Play.Fresh("menu");
            var wheel = Play.Get<DailyRoulette>("Canvas/Roulette");
            wheel.TargetValute = "Silver";
            wheel.ResultSilver = 50;
            wheel.ResultGold = 0;
            wheel.ResultKoef = 3;
            // The drawn values are set by hand, and SetAnimationCoins counts up only the silver.
            // Nothing is credited after 0.5 s. By 1.5 s the balance is 50 × 3 = 150 and the card
            // reads "150 silver", while gold stays 0.
            wheel.SetAnimationCoins();
            Play.Run("wait 0.5");
            Assert.Equal(0, Stats.Silver);
            Play.Run("wait 1");
            Assert.Equal(150, Stats.Silver);
            Assert.Equal("150 silver", wheel.ResultCard.text);
            Assert.Equal(0, Stats.Gold);
        }

        /// <summary>A trip in the game scene.</summary>
        static void Trip()
        {
            Play.Run("load game");
            Play.Run("wait 0.1");
        }

        [Fact]
        public void PassengerMissionPaysOnThePassengerThatMakesItsNumber()
        {
            Play.Fresh("menu");
            // Mission4Koef sets the target to 20 and PassMission starts at 19, so the first
            // passenger counted after the doors open reaches 20 and marks the mission done.
            PlayerPrefs.SetInt("Mission4", 4);
            PlayerPrefs.SetInt("Mission4Koef", 20);
            PlayerPrefs.SetInt("PassMission", 19);
            Trip();
            SoundTests.StopInStationA();
            Play.Run("click Canvas/DoorsBtnView(Clone)/Open");
            Assert.True(Engine.RunUntil(() => PlayerPrefs.GetInt("Mission4Done") == 1, 20f));
            Assert.Equal(20, PlayerPrefs.GetInt("PassMission"));
        }

        static void Honk(int times)
        {
            for (int i = 0; i < times; i++)
            {
                Play.Run("click Canvas/Horn");
            }
        }

        [Fact]
        public void HornMissionCountsAcrossTripsPaysOnceAndDoublesForAVideo()
        {
            Play.Fresh("menu");
            // Deleting MissionsDay forces a new draw of missions on restart. This repeats until
            // Mission0, the horn mission, is among the three drawn out of ids 0 to 6.
            while (!PlayerPrefs.HasKey("Mission0"))
            {
                PlayerPrefs.DeleteKey("MissionsDay");
                Play.Restart("menu");
                Assert.Equal(3, Enumerable.Range(0, 7).Count(id => PlayerPrefs.HasKey("Mission" + id)));
            }
            int horns = PlayerPrefs.GetInt("Mission0Koef");
            Assert.InRange(horns, 3, 5);
            Play.Run("click Canvas/MainScreen/MissionsBtn");
            Assert.Contains(Player.Program.Find("Canvas/Missions/List").GetComponentsInChildren<Text>(), t => t.text == "Sound the horn " + horns + " times");

            // One honk in the first trip plus horns − 2 in the second leaves the count one short
            // across trips. With 4 horns, 1 + 2 = 3, so no gold yet; the next honk reaches 4 and
            // pays 10.
            Trip();
            Honk(1);
            Play.Restart("menu");
            Trip();
            int gold = Stats.Gold;
            Honk(horns - 2);
            Assert.Equal(gold, Stats.Gold);
            Honk(1);
            Assert.Equal(gold + 10, Stats.Gold);
            Assert.Equal(1, PlayerPrefs.GetInt("Mission0Done"));
            Assert.Equal("+10", Play.Get<Text>("Windows/MissionDone/WindowTask/Gold").text);
            // A further honk after completion pays nothing more.
            Honk(1);
            Assert.Equal(gold + 10, Stats.Gold);

            // Double pays another 10 once its video has played, then hides itself.
            Play.Run("click Windows/MissionDone/WindowTask/Double");
            Play.Run("wait 2.5");
            Assert.Equal(gold + 20, Stats.Gold);
            Assert.False(Play.Shown("Windows/MissionDone/WindowTask/Double"));

            Play.Restart("menu");
            Trip();
            // In a later trip the completed mission pays nothing again, and the mission list shows
            // its done mark.
            Honk(horns);
            Assert.Equal(gold + 20, Stats.Gold);
            Play.Run("load menu");
            Play.Run("click Canvas/MainScreen/MissionsBtn");
            Assert.True(Play.Shown("Canvas/Missions/List/Task0/DoneMark"));
            Assert.Empty(Play.Errors);
        }
    }
}
