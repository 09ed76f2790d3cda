/*
 * Exercises the menu's settings and game-modes panels, and the pause settings in the game scene.
 * Values are changed with click, set and swipe commands. They are then read back from
 * UserSettings, Stats, PlayerPrefs, labels and audio sources, mostly after Play.Restart to show
 * they were saved. One test builds two bare trains with Engine.Build and invokes the Speed button
 * directly. Another adds EventAgregator listeners around the whole test and removes them in
 * finally, so they do not outlive it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        const string S = "Canvas/Settings/";

        /// <summary>
        /// Gives the panel 0.3 seconds of game time after opening, before its controls are used.
        /// </summary>
        static void OpenSettings()
        {
            Play.Run("click Canvas/MainScreen/SettingsButton");
            Play.Run("wait 0.3");
        }

        static string Label(string path) { return Play.Get<Text>(path).text; }

        static float MusicVolume() { return MusicPlayer.Instance.GetComponent<AudioSource>().volume; }

        [Fact]
        public void VolumeBarAndSwitchesAreSavedAndAppliedToTheSourcesAfterRestart()
        {
            Play.Fresh("menu");
            OpenSettings();
            // The volume reaches the music source at once. Turning Sound off drops the click from
            // the show output.
            Play.Run("set " + S + "Volume 0.4");
            Play.Run("wait 0.1");
            Assert.Equal(0.4f, UserSettings.SoundVolume);
            Assert.Equal(0.4f, MusicVolume());
            Play.Run("click " + S + "Sound");
            Assert.False(UserSettings.SoundEnabled);
            Assert.DoesNotContain("♪click", Play.Run("show"));

            Play.Restart("menu");
            OpenSettings();
            Assert.Equal(0.4f, Play.Get<Slider>(S + "Volume").value);
            Assert.Equal(0.4f, MusicVolume());
            // After Restart, the saved off state shows SoundOff on the main screen. Clicking it
            // turns sound on, and the click sound plays again.
            Assert.True(Play.Shown("Canvas/MainScreen/Sounds/SoundOff"));
            Play.Run("click Canvas/MainScreen/Sounds/SoundOff");
            Assert.True(UserSettings.SoundEnabled);
            Assert.True(Play.Shown("Canvas/MainScreen/Sounds/SoundOn"));
            Assert.Contains("SoundPlayer ♪click", Play.Run("show"));

            // The music switch sets the music volume to 0, and it stays 0 after Restart.
            Play.Run("click " + S + "MusicPanel/Music");
            Assert.Equal(0f, MusicVolume());
            Play.Restart("menu");
            Assert.Equal(0f, MusicVolume());
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void SpeedModeAndUnitsAreSavedAndRaisedByThePanel()
        {
            var raised = new List<string>();
            var handlers = new Dictionary<string, Action>();
            // Listeners are added before Fresh so they hear the panel's events. Each delegate is
            // kept in handlers so finally removes the same one.
            foreach (var e in new[] { "GradSpeed", "StandartSpeed", "KphActive", "MphActive" })
                EventAgregator.AddListener(e, handlers[e] = () => raised.Add(e));
            try
            {
                Play.Fresh("menu");
                OpenSettings();
                Play.Run("click " + S + "Speed");
                Play.Run("click " + S + "Metric");
                // Each click raises one event, in click order.
                Assert.Equal(new[] { "GradSpeed", "MphActive" }, raised);
                // After Restart, the labels and Stats show the choices again, read from prefs.
                Play.Restart("menu");
                OpenSettings();
                Assert.Equal("Graded", Label(S + "Speed"));
                Assert.Equal("mph", Label(S + "Metric"));
                Assert.Equal(1.65f, Stats.GetMetric());
            }
            finally
            {
                foreach (var h in handlers) EventAgregator.RemoveListener(h.Key, h.Value);
            }
        }

        [Fact]
        public void ControlTypeChoiceSwitchesThePlayersTrainOnly()
        {
            Play.Fresh("menu");
            OpenSettings();
            ControlManager player = null, bot = null;
            // No frame runs, so the two trains exist only as these components.
            Engine.Build(() =>
            {
                player = Train("Player", true);
                bot = Train("Bot", false);
            });
            // No frame runs after: the controls' views live in the game scene's HUD.
            Play.Get<Button>(S + "Speed").onClick.Invoke();
            // One click changes the type only on the train whose MainTrain has isPlayer set. The
            // bot gets no fixed-slider component.
            Assert.Equal("GradSpeed", Stats.GetTypeSpeed());
            Assert.Equal(ControlManager.ControlsType.FixedSlider, player.GetControlsType());
            Assert.True(player.GetComponent<TrainFixedSliderControls>().enabled);
            Assert.Null(bot.GetComponent<TrainFixedSliderControls>());
        }

        [Fact]
        public void SavedControlTypeDrivesTheGameAndThePauseSettingsSwitchItAndTheUnits()
        {
            Play.Fresh("menu");
            OpenSettings();
            Play.Run("click " + S + "Speed");
            // The control type saved in the menu is applied when the game scene loads.
            Play.Run("load game");
            Play.Run("wait 0.5");
            var controls = Play.Get<ControlManager>("81-717.5(Clone)/Head");
            Assert.Equal(ControlManager.ControlsType.FixedSlider, controls.GetControlsType());
            Assert.True(TrainEngine.Instance.GradSpeed);

            // Pause stops time, and its settings have no MusicPanel. Changes there reach the
            // running train and the speedometer at once.
            Play.Run("click Canvas/Pause");
            Assert.Equal(0f, Time.timeScale);
            const string P = "Windows/Pause/Window/Settings/";
            Assert.Equal("Graded", Label(P + "Speed"));
            Assert.False(Play.Shown(P + "MusicPanel"));
            Play.Run("click " + P + "Speed");
            Play.Run("click " + P + "Metric");
            Assert.Equal(ControlManager.ControlsType.StandartSlider, controls.GetControlsType());
            Assert.False(TrainEngine.Instance.GradSpeed);
            Assert.Equal("mph", Label("Canvas/Speedometer/Metric"));
            Play.Run("click Windows/Pause/Window/Resume");
            Assert.Equal(1f, Time.timeScale);
            // Resume restores time and hides the pause settings.
            Assert.False(Play.Shown(P + "Speed"));

            // Restarting the game keeps the type changed in pause, stored as TypeSpeed.
            Play.Restart("game");
            Play.Run("wait 0.5");
            Assert.Equal(ControlManager.ControlsType.StandartSlider, Play.Get<ControlManager>("81-717.5(Clone)/Head").GetControlsType());
            Assert.Equal("StandartSpeed", PlayerPrefs.GetString("TypeSpeed"));
            Assert.Empty(Play.Errors);
        }

        /// <summary>
        /// A bare train: MainTrain with the player flag and an empty vagons array, plus the
        /// ControlManager that is returned.
        /// </summary>
        static ControlManager Train(string name, bool isPlayer)
        {
            var g = new GameObject(name);
            var t = g.AddComponent<MainTrain>();
            t.isPlayer = isPlayer;
            t.vagons = new Train[0];
            return g.AddComponent<ControlManager>();
        }

        [Fact]
        public void QualityPassengersTrafficAndIntervalsWrapAndAreSaved()
        {
            Play.Fresh("menu");
            OpenSettings();
            // Clicking the label sets level 0. Two Prev clicks wrap past the start and land on
            // level 1, shown as Medium after Restart.
            Play.Run("click " + S + "Quality");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Play.Run("click " + S + "Quality/Prev");
            Play.Run("click " + S + "Quality/Prev");
            // The Passengers choice is shared between settings and the game-modes Pass page.
            Play.Run("click " + S + "Passengers/Prev");
            Assert.Equal("Few", Label(S + "Passengers"));

            Play.Run("click Canvas/MainScreen/GameModesButton");
            const string P = "Canvas/GameModes/Pages/Pass/";
            Assert.Equal("Few", Label(P + "Passengers"));
            // Traffic Prev sets Asia on both the Single and Pass pages and shows the warning. A
            // later click on the label moves to Russia and hides it.
            Play.Run("click " + P + "Traffic/Prev");
            Assert.Equal("Asia", Label("Canvas/GameModes/Pages/Single/Traffic"));
            Assert.True(Play.Shown("Canvas/GameModes/WarningContent"));
            // Prev from Few wraps round to Many.
            Play.Run("click " + P + "Passengers/Prev");
            // The Intervals toggle saves true and puts its knob at x 20.
            Play.Run("click Canvas/GameModes/Intervals");

            Play.Restart("menu");
            OpenSettings();
            Assert.Equal("Medium", Label(S + "Quality"));
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal("Many", Label(S + "Passengers"));
            Play.Run("click Canvas/MainScreen/GameModesButton");
            Play.Run("wait 0.3");
            Assert.Equal("Asia", Label(P + "Traffic"));
            Assert.True(Stats.GetIntervals());
            Assert.Equal(20f, Play.Get<Transform>("Canvas/GameModes/Intervals/Knob").localPosition.x, 3);
            Play.Run("click " + P + "Traffic");
            Assert.Equal("Russia", Label(P + "Traffic"));
            Assert.False(Play.Shown("Canvas/GameModes/WarningContent"));
        }

        [Fact]
        public void ChosenLanguageSetsTheTextsFromTheNextStart()
        {
            Play.Fresh("menu");
            OpenSettings();
            Assert.Equal("Settings", Label(S + "Title"));
            // Prev from English picks Russian and stores RU. The new texts are checked after
            // Restart.
            Play.Run("click " + S + "Language/Prev");
            Assert.Equal("Русский", Label(S + "Language"));
            Assert.Equal("RU", PlayerPrefs.GetString("CurLang"));

            Play.Restart("menu");
            OpenSettings();
            Assert.Equal("Настройки", Label(S + "Title"));
            Assert.Equal("Стандартное", Label(S + "Speed"));
            Play.Run("click " + S + "Language");
            Assert.Equal("EN", PlayerPrefs.GetString("CurLang"));
        }

        [Fact]
        public void PlayersNameIsSavedAndShownAfterRestart()
        {
            Play.Fresh("menu");
            OpenSettings();
            Assert.Equal("Enter your name...", Label(S + "Name/Placeholder"));
            // The typed name is saved and after Restart fills both the text and the placeholder.
            Play.Run("set " + S + "Name Ivan");
            Play.Restart("menu");
            OpenSettings();
            Assert.Equal("Ivan", Label(S + "Name/Placeholder"));
            Assert.Equal("Ivan", Label(S + "Name/Text"));
        }

        [Fact]
        public void HorizontalSwipesTurnTheModePagesAndOthersDoNot()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/GameModesButton");
            // A -200 swipe turns from Single to Pass. A vertical swipe and a 50 swipe leave the
            // page as it is, and a 200 swipe goes back with the selector at x -100.
            Play.Run("swipe Canvas/GameModes/Pages -200");
            Play.Run("wait 0.5");
            Assert.Equal(0f, Play.Get<CanvasGroup>("Canvas/GameModes/Pages/Single").alpha);
            Assert.Equal(1f, Play.Get<CanvasGroup>("Canvas/GameModes/Pages/Pass").alpha);

            Play.Run("swipe Canvas/GameModes/Tabs 0 300");
            Play.Run("swipe Canvas/GameModes/Tabs 50");
            Play.Run("wait 0.5");
            Assert.Equal(1f, Play.Get<CanvasGroup>("Canvas/GameModes/Pages/Pass").alpha);

            Play.Run("swipe Canvas/GameModes/Tabs 200");
            Play.Run("wait 0.5");
            Assert.Equal(1f, Play.Get<CanvasGroup>("Canvas/GameModes/Pages/Single").alpha);
            Assert.Equal(-100f, Play.Get<Transform>("Canvas/GameModes/Tabs/Selector").localPosition.x, 3);
            Assert.Empty(Play.Errors);
        }
    }
}
