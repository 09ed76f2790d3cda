/*
 * Checks which sounds play, and when, by reading the sound list that Play's "show" command prints
 * for an object. Each entry starts with "♪", an entry ending in "(silent)" plays at zero volume,
 * and a list without "♪" means nothing is playing. Tests drive the train or click UI, then wait
 * fixed times that match the length of each announcement clip.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundTests
    {
        /// <summary>
        /// Path prefix of the player train head; the informator, engine and wheel sound objects sit
        /// below it.
        /// </summary>
        const string Head = "81-717.5(Clone)/Head/";
        const string Informator = Head + "MaleInformator(Clone)";
        /// <summary>
        /// Door buttons live on a spawned UI clone under the canvas.
        /// </summary>
        const string Doors = "Canvas/DoorsBtnView(Clone)/";

        /// <summary>The sounds an object plays, as the start's show prints them.</summary>
        static string Sounds(string path)
        {
            return Play.Run("show " + path).Split('@')[0];
        }

        /// <summary>
        /// Sets the throttle and fails the test if the condition is not met within 90 s.
        /// </summary>
        static void DriveUntil(float throttle, System.Func<bool> until)
        {
            Play.Run("set " + DrivingTests.Throttle + " " + throttle);
            Assert.True(Engine.RunUntil(until, 90f));
        }

        /// <summary>
        /// Drives past z 50 into station A, then coasts with throttle 0 until the speed is exactly
        /// 0. It is internal so that other tests can stop at station A the same way.
        /// </summary>
        internal static void StopInStationA()
        {
            DriveUntil(1f, () => Play.Get<Transform>(Head).position.z > 50f);
            DriveUntil(0f, () => TrainEngine.Instance.speed == 0f);
        }

        [Fact]
        public void BothInformatorButtonsAnnounceTheNextStationInTheSavedVoice()
        {
            Play.Fresh("game");
            // The cabin Informator button plays "next station" and about 1.6 s later the station
            // name, with the male voice as the default.
            Play.Run("click Canvas/Informator");
            Assert.Contains("♪male_next_en", Sounds(Informator));
            Play.Run("wait 1.6");
            Assert.Contains("♪male_A_en", Sounds(Informator));

            // The NextStation button runs a chain on Game/Informator: next, station name, doors
            // side, each about 1.55 s apart, then silence. A second click starts the chain again.
            Play.Run("click Canvas/NextStation");
            Assert.Contains("♪male_next_en", Sounds("Game/Informator"));
            Play.Run("wait 1.55");
            Assert.Contains("♪male_B_en", Sounds("Game/Informator"));
            Play.Run("wait 1.55");
            Assert.Contains("♪male_right_doors_en", Sounds("Game/Informator"));
            Play.Run("wait 1.55");
            Assert.DoesNotContain("♪", Sounds("Game/Informator"));
            Play.Run("click Canvas/NextStation");
            Assert.Contains("♪male_next_en", Sounds("Game/Informator"));

            // At the end of the line, past z 350, the chain is doors side and then end of the
            // line.
            Play.Restart("game");
            DriveUntil(1f, () => Play.Get<Transform>(Head).position.z > 350f);
            DriveUntil(0f, () => TrainEngine.Instance.speed == 0f);
            Play.Run("click Canvas/NextStation");
            Play.Run("wait 3.1");
            Assert.Contains("♪male_right_doors_en", Sounds("Game/Informator"));
            Play.Run("wait 1.55");
            Assert.Contains("♪male_end_en", Sounds("Game/Informator"));
            Play.Run("wait 1.55");
            Play.Run("click Canvas/NextStation");
            Assert.Contains("♪male_next_en", Sounds("Game/Informator"));

            // The saved voice is read on the next load: the female informator clone plays, and the
            // NextStation chain uses female clips.
            PlayerPrefs.SetString("InformatorVoice", "female");
            PlayerPrefs.Save();
            Play.Restart("game");
            Play.Run("click Canvas/Informator");
            Assert.Contains("♪female_next_en", Sounds(Head + "FemaleInformator(Clone)"));
            Play.Run("click Canvas/NextStation");
            Assert.Contains("♪female_next_en", Sounds("Game/Informator"));
            Assert.Empty(Play.Errors);
        }
    
        [Fact]
        public void ArrivalDoorsAndTheAnnouncementsThatFollowPlayByThemselves()
        {
            Play.Fresh("game");
            // Arriving at station A plays the arrival sound, the station ambience and the station
            // name, with no button pressed.
            DriveUntil(1f, () => Play.Shown("StationA/Ambience"));
            Assert.Contains("♪metroarrive", Sounds("StationA/Arrived"));
            Assert.Contains("♪station_ambience", Sounds("StationA/Ambience"));
            Assert.Contains("♪male_A_en", Sounds(Informator));
            StopInStationA();
            Play.Run("click " + Doors + "Open");
            Assert.Contains("♪doors_open", Sounds("Game/Trains/Doors/Open"));
            // Closing the doors plays the door sound and a doors-closing announcement. Then, about
            // 4 s apart, the next station name plays and after that a door-side clip on the global
            // SoundPlayer.
            Play.Run("wait 8");
            Play.Run("click " + Doors + "Close");
            Assert.Contains("♪doors_close", Sounds("Game/Trains/Doors/Close"));
            Assert.Contains("♪male_doors_close_en", Sounds(Informator));
            Play.Run("wait 4");
            Assert.Contains("♪male_B_en", Sounds(Informator));
            Play.Run("wait 1.5");
            Assert.Contains("♪RightEN", Sounds("SoundPlayer"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void AfterAStationPassedWithoutAStopTheArrivalNamesTheNextOne()
        {
            Play.Fresh("game");
            // The arrival announcement names station B when the train passes station A without
            // stopping.
            DriveUntil(1f, () => Play.Shown("StationB/Ambience"));
            Assert.Contains("♪male_B_en", Sounds(Informator));
        }

        [Fact]
        public void TheStartHintPlaysTwiceWhileIdleAndOnceTheDriverMovedACrawlAsksToSpeedUp()
        {
            Play.Fresh("game");
            // The start hint plays at about 5.5 s and again 5 s later, but not a third time.
            Play.Run("wait 5.5");
            Assert.Contains("♪hint_start", Sounds("Game/Hints"));
            Play.Run("wait 5");
            Assert.Contains("♪hint_start", Sounds("Game/Hints"));
            Play.Run("wait 5");
            Assert.DoesNotContain("♪", Sounds("Game/Hints"));
            // Moving the throttle up and back to 0 counts as the driver having moved. A crawl then
            // brings the speed-up hint after 6 s.
            Play.Run("set " + DrivingTests.Throttle + " 1");
            Play.Run("set " + DrivingTests.Throttle + " 0");
            Play.Run("wait 6");
            Assert.Contains("♪hint_speed_up", Sounds("Game/Hints"));
        }

        [Fact]
        public void VolumeZeroInTheSettingsSilencesTheMusicAndTheGamesSounds()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/SettingsButton");
            // Volume 0 does not stop sources: music, UI, announcements, ambience and wheels still
            // list their clips, marked "(silent)". The arrival sound is the exception and does not
            // appear at all.
            Play.Run("set Canvas/Settings/Volume 0");
            Assert.Contains("♪Menu (silent)", Sounds("MusicPlayer"));
            Assert.Contains("♪menu_music (silent)", Sounds("MusicPlayer/MenuMusic"));
            Play.Run("load game");
            Play.Run("click Canvas/Informator");
            Assert.Contains("♪male_next_en (silent)", Sounds(Informator));
            Assert.Contains("♪click (silent)", Sounds("SoundPlayer"));
            DriveUntil(1f, () => Play.Shown("StationA/Ambience"));
            Assert.DoesNotContain("♪", Sounds("StationA/Arrived"));
            Assert.Contains("♪station_ambience (silent)", Sounds("StationA/Ambience"));
            Assert.Contains("♪knock_81-717.5 (silent)", Sounds(Head + "Wheels"));
            StopInStationA();
            Play.Run("click " + Doors + "Open");
            Assert.Contains("♪doors_open (silent)", Sounds("Game/Trains/Doors/Open"));
        }

        [Fact]
        public void RadioTalksUntilSwitchedOffPauseMutesTheTrainAndARestartSpinsTheEngineUp()
        {
            Play.Fresh("game");
            Play.Run("click Canvas/Radio");
            Assert.Contains("♪radio_on", Sounds("SoundPlayer"));
            // Once switched on, the radio starts talking within 20 s.
            Assert.True(Engine.RunUntil(() => Sounds("Game/Radio").Contains("♪"), 20f));

            // Pause keeps the engine loop but mutes it, plays the pause sound and hides the music
            // player. Returning hides the pause object and brings the menu music back.
            Play.Run("call Game NGameMenu.OnPauseButton_Click");
            Assert.Contains("♪EngineLoop (silent)", Sounds(Head + "Engine"));
            Assert.Contains("♪pause", Sounds("Game/Pause"));
            Assert.False(Play.Shown("MusicPlayer"));
            Play.Run("call Game NGameMenu.OnPlayBackButton_Click");
            Assert.False(Play.Shown("Game/Pause"));
            Assert.Contains("♪Menu", Sounds("MusicPlayer"));

            Play.Run("click Canvas/Radio");
            Assert.Contains("♪radio_off", Sounds("SoundPlayer"));
            // RunUntil returns false on timeout, so this asserts that the radio stays silent for
            // the full 30 s after being switched off.
            Assert.False(Engine.RunUntil(() => Sounds("Game/Radio").Contains("♪"), 30f));

            var engine = Play.Get<AudioSource>(Head + "Engine");
            // Resuming restarts the engine at a pitch of at most 0.1, which rises to between 0.95
            // and 1 over 3 s.
            Play.Run("call Canvas EndGameNextButton.OnResume");
            Assert.InRange(engine.pitch, 0f, 0.1f);
            Play.Run("wait 3");
            Assert.InRange(engine.pitch, 0.95f, 1f);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void AnInterstitialSilencesTheMusicUntilTheNextTapOrTheGame()
        {
            Play.Fresh("game");
            Play.Run("load menu");
            Assert.Contains("♪Menu", Sounds("MusicPlayer"));
            Assert.Contains("♪menu_music", Sounds("MusicPlayer/MenuMusic"));
            // An unpaid Buy in the menu shows an interstitial, which hides the music player until
            // the next Mouse0 tap.
            Play.Run("click Canvas/TrainSale/Window/Buy");
            Play.Run("wait 1");
            Assert.False(Play.Shown("MusicPlayer"));
            Play.Run("key Mouse0");
            Assert.Contains("♪Menu", Sounds("MusicPlayer"));
            Assert.Contains("♪menu_music", Sounds("MusicPlayer/MenuMusic"));

            // The music also comes back when the game scene loads, with no tap.
            Play.Run("click Canvas/TrainSale/Window/Buy");
            Assert.False(Play.Shown("MusicPlayer"));
            Play.Run("load game");
            Assert.Contains("♪Menu", Sounds("MusicPlayer"));
        }
    }
}
