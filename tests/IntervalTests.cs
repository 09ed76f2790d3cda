using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class IntervalTests
    {
        const string Shelude = "Canvas/Shelude/";
        const string Doors = "Canvas/DoorsBtnView(Clone)/";

        static void Drive(float throttle, float seconds)
        {
            Play.Run("set " + DrivingTests.Throttle + " " + throttle);
            Play.Run("wait " + seconds);
        }

        static int Late(Text actual, Text planned)
        {
            return (int)(TimeSpan.Parse(actual.text) - TimeSpan.Parse(planned.text)).TotalSeconds;
        }

        [Fact]
        public void IntervalModeShowsTheTimetableAndJudgesArrivalsStopsAndPassedStations()
        {
            Play.Fresh("game");
            Assert.False(Play.Shown(Shelude + "SheludeBtn") || Play.Shown(Shelude + "StartSheludeWindow"));
            Assert.Null(Train.player.GetComponent<CheckpointTrain>());

            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/GameModesButton");
            Play.Run("click Canvas/GameModes/Intervals");
            Play.Run("load game");
            Assert.True(Play.Shown(Shelude + "StartSheludeWindow"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Station C", Play.Get<Text>(Shelude + "StartSheludeWindow/ArrivalStation").text);
            Play.Run("click " + Shelude + "StartSheludeWindow/Start");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Keep to the timetable!", Play.Get<Text>("Canvas/Notification/Text").text);

            Play.Run("wait 10");
            Drive(1f, 7f);
            Drive(0f, 16f);
            Play.Run("click " + Doors + "Open");
            Play.Run("wait 20");
            Play.Run("click " + Doors + "Close");
            Play.Run("wait 2");
            Drive(1f, 25f);
            Drive(0f, 20f);
            Play.Run("click " + Doors + "Open");

            var ui = Play.Get<CheckpointInterface>("Canvas/Shelude");
            var rows = ui.CheckPoints;
            Assert.Equal(new[] { "Station A", "Station B", "Station C" }, rows.Select(r => r.NameZone.text));
            Assert.Equal(3, Late(rows[0].ActualTimeZone, rows[0].GraphicTimeZone));
            Assert.Equal((Color)ui.GoodColor, rows[0].ActualTimeZone.color);
            Assert.Equal("00:00:20", rows[1].ActualTimeStation.text);
            Assert.Equal((Color)ui.GoodColor, rows[1].ActualTimeStation.color);
            Assert.Equal("", rows[1].ActualTimeZone.text);
            Assert.Equal((Color)ui.BadColor, rows[2].ActualTimeStation.color);
            Assert.Equal(-10, Late(rows[2].ActualTimeZone, rows[2].GraphicTimeZone));
            Assert.Equal((Color)ui.NotEnoughColor, rows[2].ActualTimeZone.color);

            Play.Run("click " + Shelude + "SheludeBtn");
            Play.Run("click " + Shelude + "SheludeWindow/New");
            Assert.True(Play.Shown(Shelude + "StartSheludeWindow"));
            Assert.All(ui.CheckPoints, r => Assert.Equal("", r.ActualTimeZone.text));
            Play.Run("click " + Shelude + "StartSheludeWindow/Start");
            Play.Run("wait 40");
            Assert.StartsWith("-00:00:", Play.Get<Text>(Shelude + "SheludeBtn/TextTimer").text);
            Assert.Equal(Color.red, Play.Get<Text>(Shelude + "SheludeBtn/TextTimer").color);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void UnderAutopilotEverySecondStationPausesForAnAdThenPlaysOnButNotWithAdsRemoved()
        {
            Play.Fresh("game");
            AMEvents.Ad.Banner.ResetForTest();
            bool paused = false;
            Action onAd = () => paused = Time.timeScale == 0f && !Play.Shown("Canvas");
            AMEvents.Ad.Interstitial.Impression += onAd;
            try
            {
                int ads = AMEvents.Ad.Interstitial.ShownCount;
                var head = Play.Get<Transform>("81-717.5(Clone)/Head");
                Drive(1f, 0f);
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 110f, 60f));
                Play.Run("call 81-717.5(Clone)/Head ControlManager.SetControlsType Autopilot");
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 190f, 120f));
                Assert.Equal(ads, AMEvents.Ad.Interstitial.ShownCount);
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 270f, 120f));
                Assert.Equal(ads + 1, AMEvents.Ad.Interstitial.ShownCount);
                Assert.True(paused);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(Play.Shown("Canvas/Speedometer"));

                Play.Restart("game");
                AMEvents.Ad.Banner.DisableAd();
                head = Play.Get<Transform>("81-717.5(Clone)/Head");
                Play.Run("call 81-717.5(Clone)/Head ControlManager.SetControlsType Autopilot");
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 270f, 200f));
                Assert.Equal(ads + 1, AMEvents.Ad.Interstitial.ShownCount);
            }
            finally
            {
                AMEvents.Ad.Interstitial.Impression -= onAd;
                AMEvents.Ad.Banner.ResetForTest();
            }
        }
    }
}
