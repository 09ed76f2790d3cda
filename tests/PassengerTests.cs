/*
 * Plays passenger mode, where the player walks on foot and boards a bot train. Movement is
 * repeated key commands, and waits are bounded by scene time. The tests assert which object holds
 * the player: a station's playerPassanger or the bot's PlayerPassanger. They also check the HUD
 * panels shown when the player walks onto the track, touches the contact rail or reaches the exit.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class PassengerTests
    {
        /// <summary>
        /// Looked up on each use, so it finds the bot that a Restart creates anew.
        /// </summary>
        static MainTrain Bot { get { return Play.Get<MainTrain>("Bots/Bot(Clone)/Head"); } }
        static FPSController Player { get { return PlayerPassanger.Instance.GetComponent<FPSController>(); } }

        /// <summary>
        /// Each step is one key command, so the counts below decide how far the player gets.
        /// </summary>
        static void Walk(string key, int steps)
        {
            for (int i = 0; i < steps; i++) Play.Run("key " + key);
        }

        static void BotStandsAt(string station)
        {
            // currentStation is checked before its name is read. The wait ends only when the bot
            // is at that station in the onStationStay state, or fails after 90 seconds.
            Assert.True(Engine.RunUntil(() => Bot.currentStation && Bot.currentStation.NameStation == station && Bot.trainState.GetCurentState() == TrainState.State.onStationStay, 90f));
        }

        [Fact]
        public void PassengerChosenInTheMenuBoardsRidesToTheNextStationAndGetsOffAnAdEveryFourthBoarding()
        {
            Play.Fresh("menu");
            PlayerPrefs.SetInt("Silver", 100);
            // With 3 boardings stored, the next is the fourth: one interstitial shows, the counter
            // resets to 0, and time stops at scale 0 until Resume.
            PlayerPrefs.SetInt("PlayerPassangerAds", 3);
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click Canvas/Map/Info/Access/Play");
            Play.Run("click Canvas/Map/Mode/Silver");
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "game0", 15f));
            Play.Run("wait 0.1");
            Assert.False(Play.Shown("Canvas") || Play.Shown("Game/Trains") || Train.player);
            Assert.True(Play.Shown("PassangerCanvas/Hud") && Play.Shown("StationA/Rails"));
            var stations = StationsManager.Instance.stations;
            Assert.Equal(Player, stations[0].playerPassanger);

            BotStandsAt("A");
            int ads = 0;
            AMEvents.Ad.Interstitial.Impression += () => ads++;
            Walk("A", 40);
            Assert.Equal("Car1", Player.currentTrain.name);
            Assert.Equal(Player, Bot.PlayerPassanger);
            Assert.Null(stations[0].playerPassanger);
            Assert.Equal(1, ads);
            Assert.Equal(0, PlayerPrefs.GetInt("PlayerPassangerAds"));
            Assert.Equal(0f, Time.timeScale);
            Play.Run("click Windows/Pause/Window/Resume");
            Assert.Equal(1f, Time.timeScale);

            // Getting off at B hands the player to station 1. The next boarding only raises the
            // counter to 1, with no new ad.
            BotStandsAt("B");
            Walk("D", 40);
            Assert.Null(Player.currentTrain);
            Assert.Null(Bot.PlayerPassanger);
            Assert.Equal(Player, stations[1].playerPassanger);
            Assert.InRange(Player.transform.position.z, 200f, 260f);
            Walk("A", 50);
            Assert.Equal(Player, Bot.PlayerPassanger);
            Assert.Equal(1, PlayerPrefs.GetInt("PlayerPassangerAds"));
            Assert.Equal(1, ads);
            Assert.False(Play.Shown("PassangerCanvas/Lost"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void OnTheTrackTheSirenSoundsAndTheGameIsLostTheContactRailKillsAtOnceTheExitEndsTheGame()
        {
            Play.Fresh("game");
            // These prefs are set after Fresh and read by the Restart, so the game scene starts in
            // passenger mode at station 2.
            PlayerPrefs.SetInt("CharacterMode", 1);
            PlayerPrefs.SetInt("SpawnStationPass", 2);
            Play.Restart("game");
            Assert.Equal(Player, StationsManager.Instance.stations[2].playerPassanger);
            Walk("A", 60);
            Assert.True(Play.Shown("PassangerCanvas/FadeWarning") && Play.Get<AudioSource>("PassangerCanvas/Sirena").isPlaying);
            // The loss follows the warning within a window: not shown at 4.5 seconds, shown by
            // 5.5.
            Play.Run("wait 4.5");
            Assert.False(Play.Shown("PassangerCanvas/Lost"));
            Play.Run("wait 1");
            Assert.True(Play.Shown("PassangerCanvas/Lost/Away") && !Play.Shown("PassangerCanvas/Hud"));

            Play.Restart("game");
            // Walking further reaches the contact rail, which kills at once. Later keys and
            // waiting do not move the player, and the Away loss does not follow.
            Walk("A", 130);
            Assert.True(Play.Shown("PassangerCanvas/Lost/Amperage") && PlayerPassanger.Instance.isDead);
            var at = Player.transform.position;
            Walk("A", 5);
            Play.Run("wait 6");
            Assert.Equal(at, Player.transform.position);
            Assert.False(Play.Shown("PassangerCanvas/Lost/Away"));

            Play.Restart("game");
            // Walking the other way reaches the exit, and its Menu button loads the menu scene at
            // once.
            Walk("D", 140);
            Assert.True(Play.Shown("PassangerCanvas/ExitStation") && !Play.Shown("PassangerCanvas/Hud"));
            Play.Run("click PassangerCanvas/ExitStation/Menu");
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Empty(Play.Errors);
        }
    }
}
