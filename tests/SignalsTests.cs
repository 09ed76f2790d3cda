/*
 * Checks speed enforcement, signal and speed limit logic, collisions and the depot fire scene in
 * the game scene. Each test drives the player's train by setting the throttle control and then
 * running the engine until a condition holds or a timeout expires. Limits are read from the player
 * train's current speed limit and compared with the engine speed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using State = SemItem.State;

namespace Tests
{
    public class SignalsTests
    {
        /// <summary>
        /// UI object shown while the train is over the limit.
        /// </summary>
        const string Warning = "Canvas/Warning/OverSpeed";

        /// <summary>
        /// Head of the player train, whose z position measures progress along the line.
        /// </summary>
        static Transform Head { get { return Play.Get<Transform>("81-717.5(Clone)/Head"); } }
        /// <summary>
        /// Speed limit currently in force for the player train, in the same units as
        /// TrainEngine.Instance.speed.
        /// </summary>
        static float Limit { get { return Train.player.trainSpeedLimits.GetCurrentLimit(); } }

        /// <summary>
        /// Sets the throttle and asserts that the condition becomes true within the given seconds,
        /// so a run that never reaches its target fails here.
        /// </summary>
        static void Drive(float throttle, Func<bool> until, float seconds = 60f)
        {
            Play.Run("set " + DrivingTests.Throttle + " " + throttle);
            Assert.True(UnityEngine.Engine.RunUntil(until, seconds));
        }

        [Fact]
        public void SpeedingPastItsGraceTimeShowsTheWarningAndCountsATicketAndUnderTheLimitNoneCome()
        {
            Play.Fresh("game");
            Play.Run("wait 0.1");
            // The starting limit is 40/3.6, about 11.111, compared to three decimal places.
            Assert.Equal(40f / 3.6f, Limit, 3);
            Drive(1f, () => TrainEngine.Instance.speed > Limit);
            Assert.Equal(0, FailContainer.Instance.OverSpeed);
            Assert.False(Play.Shown(Warning));
            // Time at which the train first went over the limit. The first ticket comes between 4
            // and 5.1 s later, not at once.
            var over = Time.time;
            Drive(1f, () => FailContainer.Instance.OverSpeed == 1, 10f);
            Assert.InRange(Time.time - over, 4f, 5.1f);
            Assert.True(Play.Shown(Warning));
            // After that first overspeed, both the counter text and the saved "Tickets" value read
            // 2.
            Assert.Equal("2", Play.Get<Text>("Canvas/Tickets/Count").text);
            Assert.Equal(2, PlayerPrefs.GetInt("Tickets"));

            // With no grace delay, the next overspeed is counted within 2.1 s. Dropping to
            // throttle 0.3 until under the limit, then waiting 5 s, adds no third count and hides
            // the warning.
            TrainSpeedControlManager.Instance.overSpeedDelay = 0;
            Drive(1f, () => FailContainer.Instance.OverSpeed == 2, 2.1f);
            Drive(0.3f, () => TrainEngine.Instance.speed < Limit);
            Play.Run("wait 5");
            Assert.Equal(2, FailContainer.Instance.OverSpeed);
            Assert.False(Play.Shown(Warning));
        }

        [Fact]
        public void SignalsShowTheTrainsInTheZonesAheadAndTheLimitFollowsTheZoneAndARedSignalAhead()
        {
            Play.Fresh("game");
            var bot = Play.Get<MainTrain>("Bot(Clone)/Head");
            // Places the bot train on route "Line" at z 300 and sends it toward the depot, so it
            // stands in a zone ahead of the player.
            var spawner = new GameObject("BotOnTheLine").AddComponent<TrainSpawner>();
            spawner.firstRoute = Play.Get<Route>("Line");
            spawner.transform.position = new Vector3(0f, 0f, 300f);
            spawner.RespawnTrain(bot);
            bot.trainState.SetState(TrainState.State.onDepoEnter);
            Play.Run("wait 0.1");
            var signals = Play.Get<SemaphoreRoute>("Signals").Items;
            // Each signal's state reflects the zones ahead, and the third signal starts inactive.
            Assert.Equal(new[] { State.Red, State.Orange, State.Red }, signals.Select(s => s.stateSem));
            Assert.False(signals[2].gameObject.activeSelf);

            // Past z 165 the states shift by one and the limit becomes 70/3.6, about 19.444.
            Drive(1f, () => Head.position.z > 165f);
            Assert.Equal(new[] { State.Orange, State.Red, State.Red }, signals.Select(s => s.stateSem));
            Assert.Equal(70f / 3.6f, Limit, 3);
            var lamps = new[] { signals[2].Green, signals[2].Orange, signals[2].Red };
            // The third signal's red lamp blinks: after 0.5 s it has flipped from whatever it was,
            // and green and orange stay off.
            var lit = lamps[2].activeSelf;
            Play.Run("wait 0.5");
            Assert.Equal(new[] { false, false, !lit }, lamps.Select(l => l.activeSelf));

            // Close to the bot ahead at z 300, past z 276, the limit drops to 0.
            Drive(1f, () => Head.position.z > 276f);
            Assert.Equal(0f, Limit);
        }

        [Fact]
        public void RunningIntoAnotherTrainCrashesBothLosesTheTripAndWearsTheTrain()
        {
            Play.Fresh("game");
            // Sends the bot toward the depot in the player's path, so full throttle ends in a
            // collision.
            Play.Run("call Game GameController.GoDepo");
            Drive(1f, () => Play.Shown("Canvas/LostWindow"), 30f);
            Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
            // Both trains show the crash effect, the player train saves 20 damage, and its
            // controller is turned off.
            Assert.True(Play.Shown("81-717.5(Clone)/Head/CrashEffect"));
            Assert.True(Play.Shown("Bot(Clone)/Head/CrashEffect"));
            Assert.Equal(20, PlayerPrefs.GetInt("DamageTrain_81-717.5"));
            Assert.False(Train.player.trainController.enabled);

            // Leaving through the lost window returns to the menu with time running at normal
            // speed and no errors logged.
            Play.Run("click Canvas/LostWindow/Menu");
            Play.Run("wait 0.1");
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void FireWorkersAndTheirCutSceneComeAtTheDepotOnlyDuringTheCrashMiniGame()
        {
            Play.Fresh("game");
            const string Workers = "DepoLine/P50/FireWorkers";
            Play.Run("call Game GameController.GoDepo");
            Drive(0.5f, () => Head.position.z > 55f);
            Assert.False(Play.Shown(Workers));

            // Turning the crash mini-game object on starts the mini-game. Only then does the same
            // drive to z 55 show the fire workers and the fire camera.
            Play.Get<Transform>("Game").Find("CrashMiniGame").gameObject.SetActive(true);
            Assert.True(MiniGameCrashController.isPlaing);
            Play.Run("call Game GameController.GoDepo");
            Drive(0.5f, () => Head.position.z > 55f);
            Assert.True(Play.Shown(Workers));
            Assert.True(Play.Shown("Game/FireCut/FireCamera"));
            // The fire camera closes after about 3 s, and the mini-game ends with it.
            Play.Run("wait 3.1");
            Assert.False(Play.Shown("Game/FireCut/FireCamera"));
            Assert.False(MiniGameCrashController.isPlaing);
        }
    }
}
