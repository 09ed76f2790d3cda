/*
 * Checks interval (timetable) mode, ad breaks under autopilot, the endless tunnel and the
 * tutorial. Drive sets the throttle and waits. StopAfter runs at full throttle past a z and then
 * coasts to a halt. OpenAt waits for the game clock to reach a checkpoint's arrival plus an offset
 * before opening the doors. Late turns two clock texts into a difference in seconds. The ad test
 * restores the static ad state in finally so later tests start alike.
 */
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// This is a property, so each read looks up the current head, which matters after
        /// Play.Restart replaces the scene objects.
        /// </summary>
        static Transform Head { get { return Play.Get<Transform>("81-717.5(Clone)/Head"); } }

        static void Drive(float throttle, float seconds)
        {
            Play.Run("set " + DrivingTests.Throttle + " " + throttle);
            Play.Run("wait " + seconds);
        }

        static void StopAfter(float z)
        {
            // Zero seconds only sets the throttle; the RunUntil loops do the waiting, first past z
            // and then, at throttle 0, down to a standstill.
            Drive(1f, 0f);
            Assert.True(UnityEngine.Engine.RunUntil(() => Head.position.z > z, 90f));
            Drive(0f, 0f);
            Assert.True(UnityEngine.Engine.RunUntil(() => TrainEngine.Instance.speed == 0f, 60f));
        }

        static int Late(Text actual, Text planned)
        {
            // Gives the difference in whole seconds, truncated toward zero. For example, actual
            // "08:00:03" against planned "08:00:00" gives 3, and an early arrival gives a negative
            // value.
            return (int)(TimeSpan.Parse(actual.text) - TimeSpan.Parse(planned.text)).TotalSeconds;
        }

        /// <summary>Opens the doors when the game clock is the given seconds past checkpoint's arrival.</summary>
        static void OpenAt(int checkpoint, int late)
        {
            var due = Play.Get<CheckpointManager>("Timetable").CheckPoints[checkpoint].TimeArrive.AddSeconds(late);
            Assert.True(UnityEngine.Engine.RunUntil(() => GameTimer.Instance.DateGame >= due, 60f));
            Play.Run("click " + Doors + "Open");
        }

        [Fact]
        public void IntervalModeShowsTheTimetableAndJudgesArrivalsStopsAndPassedStations()
        {
            Play.Fresh("game");
            // In normal game mode there is no timetable and the train has no CheckpointTrain.
            Assert.False(Play.Shown(Shelude + "SheludeBtn") || Play.Shown(Shelude + "StartSheludeWindow"));
            Assert.Null(Train.player.GetComponent<CheckpointTrain>());

            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/GameModesButton");
            Play.Run("click Canvas/GameModes/Intervals");
            Play.Run("load game");
            // After the first checkpoint, each one lies 160 units beyond the one before.
            Assert.Equal(new[] { 160f, 160f }, Play.Get<CheckpointManager>("Timetable").CheckPoints.Skip(1).Select(c => c.Distance));
            Assert.True(Play.Shown(Shelude + "StartSheludeWindow"));
            // The start window holds the game at timeScale 0 until Start is clicked.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Station C", Play.Get<Text>(Shelude + "StartSheludeWindow/ArrivalStation").text);
            Play.Run("click " + Shelude + "StartSheludeWindow/Start");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Keep to the timetable!", Play.Get<Text>("Canvas/Notification/Text").text);

            // Stops at the first station and opens the doors 3 s after its planned arrival,
            // standing 20 s. It then runs past the second station without stopping and opens the
            // doors 8 s early at checkpoint 2.
            StopAfter(45f);
            OpenAt(0, 3);
            Play.Run("wait 20");
            Play.Run("click " + Doors + "Close");
            StopAfter(330f);
            OpenAt(2, -8);

            var ui = Play.Get<CheckpointInterface>("Canvas/Shelude");
            var rows = ui.CheckPoints;
            Assert.Equal(new[] { "Station A", "Station B", "Station C" }, rows.Select(r => r.NameZone.text));
            // Three seconds late counts as good. The second row expects a 00:00:20 station time in
            // the good colour and no arrival time. The third row's station time takes the bad
            // colour, and its arrival, 8 s early, takes NotEnoughColor.
            Assert.Equal(3, Late(rows[0].ActualTimeZone, rows[0].GraphicTimeZone));
            Assert.Equal((Color)ui.GoodColor, rows[0].ActualTimeZone.color);
            Assert.Equal("00:00:20", rows[1].ActualTimeStation.text);
            Assert.Equal((Color)ui.GoodColor, rows[1].ActualTimeStation.color);
            Assert.Equal("", rows[1].ActualTimeZone.text);
            Assert.Equal((Color)ui.BadColor, rows[2].ActualTimeStation.color);
            Assert.Equal(-8, Late(rows[2].ActualTimeZone, rows[2].GraphicTimeZone));
            Assert.Equal((Color)ui.NotEnoughColor, rows[2].ActualTimeZone.color);

            Play.Run("click " + Shelude + "SheludeBtn");
            // New clears every arrival time and reopens the start window. With the train standing
            // for 40 s after Start, the countdown goes negative and turns red.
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
            // Records whether, when an interstitial shows, the game was paused and the Canvas
            // hidden.
            Action onAd = () => paused = Time.timeScale == 0f && !Play.Shown("Canvas");
            AMEvents.Ad.Interstitial.Impression += onAd;
            try
            {
                int ads = AMEvents.Ad.Interstitial.ShownCount;
                var head = Head;
                // The test drives by hand to z 110 and then hands over to the autopilot. There is
                // no ad by z 190 and exactly one by z 270, one for every second station.
                Drive(1f, 0f);
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 110f, 60f));
                Play.Run("call 81-717.5(Clone)/Head ControlManager.SetControlsType Autopilot");
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 190f, 120f));
                Assert.Equal(ads, AMEvents.Ad.Interstitial.ShownCount);
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 270f, 120f));
                Assert.Equal(ads + 1, AMEvents.Ad.Interstitial.ShownCount);
                Assert.True(paused);
                // After the ad, time runs again and the HUD is back.
                Assert.Equal(1f, Time.timeScale);
                Assert.True(Play.Shown("Canvas/Speedometer"));

                Play.Restart("game");
                // With ads disabled, the same run to z 270 adds no interstitial, so ShownCount
                // stays at ads + 1 across the restart.
                AMEvents.Ad.Banner.DisableAd();
                head = Head;
                Play.Run("call 81-717.5(Clone)/Head ControlManager.SetControlsType Autopilot");
                Assert.True(UnityEngine.Engine.RunUntil(() => head.position.z > 270f, 200f));
                Assert.Equal(ads + 1, AMEvents.Ad.Interstitial.ShownCount);
            }
            finally
            {
                // Impression is a static event, so unsubscribing and resetting the banner keep
                // this handler and the ad state out of later tests.
                AMEvents.Ad.Interstitial.Impression -= onAd;
                AMEvents.Ad.Banner.ResetForTest();
            }
        }

        [Fact]
        public void TheEndlessTunnelLaysBlocksEndToEndAheadRecyclesThemAndPutsAStationAfterEveryThree()
        {
            Play.Fresh("menu");
            Play.Run("load tunnel");
            Play.Run("wait 2");
            var way = WayController.Instance;
            // The tunnel starts with four blocks 40 units apart, at z 5, 45, 85 and 125.
            Assert.Equal(new[] { 5f, 45f, 85f, 125f }, way.CurrentBlock.Select(b => b.transform.position.z));
            var laid = new List<TileBlock>();
            var last = way.CurrentBlock.Last();
            Drive(1f, 0f);
            // Each time a new block becomes the last, it must start exactly at the previous
            // block's end point; the loop ends after 12 such blocks.
            Assert.True(UnityEngine.Engine.RunUntil(() =>
            {
                var block = way.CurrentBlock.Last();
                if (block != last)
                {
                    Assert.Equal(last.endPoint.position, block.transform.position);
                    laid.Add(last = block);
                }
                return laid.Count == 12;
            }, 120f));
            // Stations must fall at laid indexes 0, 4 and 8, so each is followed by three other
            // blocks.
            Assert.Equal(Enumerable.Range(0, 12).Select(i => i % 4 == 0), laid.Select(b => b.type == TileBlock.TypeBlock.Station));
            Assert.Contains(laid, b => b.type == TileBlock.TypeBlock.Turn);
            // Fewer distinct blocks than laid ones shows that blocks are reused. The row still
            // holds four blocks, with the head within 45 units of the first.
            Assert.True(laid.Distinct().Count() < laid.Count);
            Assert.Equal(4, way.CurrentBlock.Count);
            Assert.InRange(Vector3.Distance(Head.position, way.CurrentBlock[0].transform.position), 0f, 45f);
            Assert.True(TrainEngine.Instance.speed > 10f);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void TheTutorialFreezesAtTheStationLetsTheAutopilotStopThenHandsTheThrottleBackOnTheFirstTrain()
        {
            Play.Fresh("menu");
            // Although GameTrain names AYG-27, the tutorial spawns 81-717.5 instead.
            PlayerPrefs.SetString("GameTrain", "AYG-27");
            Play.Run("load tutorial");
            Assert.Null(Player.Program.Find("AYG-27(Clone)"));
            var driver = Play.Get<IKTutorialMachinist>("81-717.5(Clone)/Head/Cabin/Machinist");

            Drive(1f, 0f);
            Assert.True(UnityEngine.Engine.RunUntil(() => Play.Shown("Tutorial/Station/Prompt1"), 30f));
            // At the first prompt time stops and the handle hides. The head holds still through a
            // 2 s wait, and the driver's hand rests on its IK target.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Play.Shown("Canvas/Handle"));
            var z = Head.position.z;
            Play.Run("wait 2");
            Assert.Equal(z, Head.position.z);
            Assert.Equal(driver.Target.position, driver.Hand.position);

            // Clicking the prompt resumes time and hands control to the autopilot. Its button
            // shows but is disabled, and the doors hint stays off.
            Play.Run("click Tutorial/Station/Prompt1");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(ControlManager.ControlsType.Autopilot, Train.player.controlManager.GetControlsType());
            Assert.True(Play.Shown("Tutorial/Autopilot") && !Play.Get<Button>("Tutorial/Autopilot").enabled);
            Assert.False(Play.Get<Image>("Tutorial/DoorsHint").enabled);

            // At station A the autopilot has stopped with the doors closed and given back the
            // standard slider. The handle and doors hint show, and the autopilot button and the
            // driver's IK are off. Dismissing Prompt2 moves the tutorial to state 1.
            Assert.True(UnityEngine.Engine.RunUntil(() => Play.Shown("Tutorial/Station/Prompt2"), 90f));
            Assert.True(Train.player.currentStation.NameStation == "A" && !DoorsController.Instance.isOpenDoors());
            Assert.Equal(ControlManager.ControlsType.StandartSlider, Train.player.controlManager.GetControlsType());
            Assert.True(Play.Shown("Canvas/Handle") && Play.Get<Image>("Tutorial/DoorsHint").enabled);
            Assert.False(Play.Shown("Tutorial/Autopilot") || driver.isIKActive);
            Play.Run("click Tutorial/Station/Prompt2");
            Assert.False(Play.Shown("Tutorial/Station"));
            Assert.Equal(1, TutorialController.Instance.curentState);
        }
    }
}
