/*
 * Runs the game scene through Play commands to check the autopilot button. In the first test the
 * autopilot is switched on just before a station. It types its state to the console, halts the
 * train, opens and closes the doors and departs. The Autopilot pref turns it back on after a
 * restart, where it obeys a new speed limit, and switching it off returns control to the throttle.
 * The second test drives to the route end, where the autopilot opens the route choice and, sent to
 * the depot, stops by the depot exit, which leads back to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class AutopilotTests
    {
        const string Button = "Canvas/Autopilot";
        const string Console = "Canvas/AutopilotView(Clone)/PilotController/CommandText";

        static bool RunUntil(System.Func<bool> until, float seconds) { return UnityEngine.Engine.RunUntil(until, seconds); }

        [Fact]
        public void AutopilotStopsInTheStationZoneWorksTheDoorsDepartsSurvivesARestartKeepsTheLimitAndGivesTheThrottleBack()
        {
            Play.Fresh("game");
            Play.Run("wait 0.5");
            var seen = DrivingTests.Record("OpenDoors", "CloseDoors", "ExitStation");
            var head = Play.Get<Transform>("81-717.5(Clone)/Head");
            Play.Run("set " + DrivingTests.Throttle + " 1");
            // Full throttle until the head passes z 34 leaves the train a few units short of the
            // station, so the autopilot takes over for the stop itself.
            Assert.True(RunUntil(() => head.position.z > 34f, 30f));
            Play.Run("click " + Button);
            Assert.Equal(1, PlayerPrefs.GetInt("Autopilot"));
            Assert.Equal("autopilotEnable", Play.Get<Image>(Button).sprite.name);
            // The train enters the station (z 38.5) while the first message is still being typed.
            Play.Run("wait 2.5");
            Assert.Equal(">_Autopilot: stopping", Play.Get<Text>(Console).text);

            var front = Play.Get<Transform>("81-717.5(Clone)/Head/Front");
            Assert.True(RunUntil(() => seen.Count == 1, 60f));
            Assert.Equal(0f, TrainEngine.Instance.speed);
            // The front of the head must halt 1 to 3 units short of z 95; for example, a front at
            // 93 gives 2.
            Assert.InRange(95f - front.position.z, 1f, 3f);
            Play.Run("wait 2");
            Assert.Equal(">_Autopilot: boarding", Play.Get<Text>(Console).text);
            // CloseDoors must not come within 12 s, so the doors stay open for boarding at least
            // that long, yet the whole sequence must end within another 20 s.
            Assert.False(RunUntil(() => seen.Count == 2, 12f));
            Assert.True(RunUntil(() => seen.Count == 3, 20f));
            Assert.Equal(new[] { "OpenDoors", "CloseDoors", "ExitStation" }, seen);
            Assert.True(TrainEngine.Instance.speed > 1f);

            Play.Restart("game");
            Play.Run("wait 1");
            Assert.Equal(ControlManager.ControlsType.Autopilot, Train.player.controlManager.GetControlsType());
            // The expected range of 3.5 to 5 tops out at 18 / 3.6 = 5.
            Train.player.trainSpeedLimits.SetNewLimit(18f, 3.6f);
            Play.Run("wait 7");
            Assert.InRange(TrainEngine.Instance.speed, 3.5f, 5f);

            Play.Run("click " + Button);
            Assert.Equal(0, PlayerPrefs.GetInt("Autopilot"));
            Assert.Equal("autopilotDisable", Play.Get<Image>(Button).sprite.name);
            // With the autopilot off, throttle 0 must bring the train to a stop and throttle 1
            // must move it again, so the slider drives once more.
            Play.Run("set " + DrivingTests.Throttle + " 0");
            Assert.True(RunUntil(() => TrainEngine.Instance.speed == 0f, 20f));
            Play.Run("set " + DrivingTests.Throttle + " 1");
            Play.Run("wait 3");
            Assert.True(TrainEngine.Instance.speed > 1f);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void AtTheRouteEndTheAutopilotChangesTheCabinItselfAndOnTheDepotTrackStopsAtTheDepot()
        {
            Play.Fresh("game");
            Play.Run("wait 0.1");
            var head = Play.Get<Transform>("81-717.5(Clone)/Head");
            Play.Run("set " + DrivingTests.Throttle + " 1");
            // The train is driven by hand past z 425 to reach the route end; Trips reading 1
            // afterwards shows the finished run was counted.
            Assert.True(RunUntil(() => head.position.z > 425f, 90f));
            Play.Run("click " + Button);
            Assert.True(RunUntil(() => Play.Shown("Windows/ChooseWindow"), 30f));
            Assert.Equal(1, PlayerPrefs.GetInt("Trips"));

            Play.Run("click Windows/ChooseWindow/Depot");
            Assert.True(RunUntil(() => Play.Shown("Canvas/ExitDepo"), 60f));
            Assert.Equal(0f, TrainEngine.Instance.speed);
            Assert.InRange(head.position.z, 60f, 90f);
            Play.Run("click Canvas/ExitDepo");
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Empty(Play.Errors);
        }
    }
}
