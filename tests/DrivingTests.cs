/*
 * Checks driving in the game scene. The standard throttle moves the head with a car 40 units
 * behind and raises TrainStarted and TrainStoped. The notched controls and the switch slider both
 * drive and brake. The horn sounds only with sound on, and wear from the DamageTrain pref lowers
 * the top speed. Record collects named EventAgregator events in firing order, and Prefs writes one
 * pref from the menu and restarts into a scene so the value is read on load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DrivingTests
    {
        public const string Throttle = "Canvas/StandartControls(Clone)/Slider";

        /// <summary>
        /// The list is returned at once and stays empty until events fire; each listener appends
        /// its own event name, so the list grows while the test runs.
        /// </summary>
        public static List<string> Record(params string[] names)
        {
            var seen = new List<string>();
            foreach (var n in names)
            {
                var name = n;
                EventAgregator.AddListener(name, () => seen.Add(name));
            }
            return seen;
        }

        static void Prefs(string scene, string key, object value)
        {
            Play.Fresh("menu");
            // Only strings and ints are handled; any other boxed type, such as a float, fails the
            // (int) unboxing with an InvalidCastException.
            if (value is string s) PlayerPrefs.SetString(key, s);
            else PlayerPrefs.SetInt(key, (int)value);
            PlayerPrefs.Save();
            Play.Restart(scene);
        }

        [Fact]
        public void ThrottleDrivesTheTrainItsCarsFollowAndBrakingStopsIt()
        {
            Play.Fresh("game");
            Play.Run("wait 0.1");
            var seen = Record("TrainStarted", "TrainStoped");
            var head = Play.Get<Transform>("81-717.5(Clone)/Head");
            var car2 = Play.Get<Transform>("81-717.5(Clone)/Car2");
            Play.Run("set " + Throttle + " 1");
            Play.Run("wait 10");
            var speed = TrainEngine.Instance.speed;
            Assert.InRange(head.position.z, 30f, 60f);
            // Car2 keeps 40 units behind the head, to one decimal place.
            Assert.Equal(head.position.z - 40f, car2.position.z, 1);
            // The speedometer shows m/s × 3.6 truncated to whole km/h and printed with one
            // decimal; for example, 12.5 m/s gives 45 and "45.0".
            Assert.Equal(((int)(speed * 3.6f)).ToString("N1"), Play.Get<Text>("Canvas/Speedometer/Speed").text);
            Assert.Equal(new[] { "TrainStarted" }, seen);

            Play.Run("set " + Throttle + " 0");
            Assert.True(UnityEngine.Engine.RunUntil(() => TrainEngine.Instance.speed == 0f, 20f));
            var stop = head.position.z;
            Play.Run("wait 2");
            Assert.Equal(stop, head.position.z);
            // Stopping adds TrainStoped once after TrainStarted, and the head then stays still
            // through a 2 s wait.
            Assert.Equal(new[] { "TrainStarted", "TrainStoped" }, seen);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void NotchedThrottleAndLeverDriveAndBrakeAndTheSpeedometerShowsMph()
        {
            // GradSpeed selects the notched controls and hides the standard slider. Metric 1.65
            // then divides the km/h figure; for example, 45 / 1.65 shows "27.3" with "mph".
            Prefs("game", "TypeSpeed", "GradSpeed");
            Assert.False(Play.Shown(Throttle));
            PlayerPrefs.SetFloat("Metric", 1.65f);
            Play.Restart("game");
            Play.Run("set Canvas/FixedControlls(Clone)/Slider 0.9");
            Play.Run("wait 5");
            var speed = TrainEngine.Instance.speed;
            Assert.True(speed > 3f);
            Assert.Equal(((int)(speed * 3.6f) / 1.65f).ToString("N1"), Play.Get<Text>("Canvas/Speedometer/Speed").text);
            Assert.Equal("mph", Play.Get<Text>("Canvas/Speedometer/Metric").text);
            Play.Run("set Canvas/FixedControlls(Clone)/Slider 0.19");
            Play.Run("wait 10");
            Assert.True(TrainEngine.Instance.speed < 4f, "the strongest brake notch brakes below the 4.75 m/s a 0.19 throttle holds");
            Play.Run("set Canvas/FixedControlls(Clone)/Slider 0");
            Assert.True(UnityEngine.Engine.RunUntil(() => TrainEngine.Instance.speed == 0f, 20f));

            // Switches to switch-slider controls through a call command. Two Next presses reach
            // X2, and five Prev presses from there reach B2, which must brake the train to a stop.
            Play.Run("call 81-717.5(Clone)/Head ControlManager.SetControlsType SwitchSlider");
            Play.Run("click Canvas/SwitchSliderView(Clone)/Next");
            Play.Run("click Canvas/SwitchSliderView(Clone)/Next");
            Assert.Equal("X2", Play.Get<Text>("Canvas/SwitchSliderView(Clone)/CurrentSpeed").text);
            Play.Run("wait 5");
            Assert.True(TrainEngine.Instance.speed > 1f);
            for (int i = 0; i < 5; i++)
                Play.Run("click Canvas/SwitchSliderView(Clone)/Prev");
            Assert.Equal("B2", Play.Get<Text>("Canvas/SwitchSliderView(Clone)/CurrentSpeed").text);
            Assert.True(UnityEngine.Engine.RunUntil(() => TrainEngine.Instance.speed == 0f, 20f));
        }

        [Fact]
        public void HornSoundsOnAPressFadesAfterReleaseAndStaysSilentWithSoundOff()
        {
            Play.Fresh("game");
            var seen = Record("Horn");
            var horn = Play.Get<AudioSource>("Canvas/Horn");
            Play.Run("click Canvas/Horn");
            Assert.True(horn.isPlaying);
            Play.Run("wait 0.6");
            // The horn volume falls below 0.1 within 0.6 s of the click, and playback ends by 2.1
            // s; the Horn event fires once.
            Assert.True(horn.volume < 0.1f);
            Play.Run("wait 1.5");
            Assert.False(horn.isPlaying);
            Assert.Single(seen);

            // With sound off, a click neither plays the horn nor raises Horn again.
            UserSettings.SetSoundEnabled(false);
            Play.Run("click Canvas/Horn");
            Assert.False(horn.isPlaying);
            Assert.Single(seen);
        }

        [Fact]
        public void WearLowersTheTopSpeedAndMarksTheTrainDamaged()
        {
            // Damage 30 caps the top speed at 60 km/h (about 16.667 m/s). One CrashDamage adds 20,
            // giving 50, a 30 km/h cap, a SpeedTrain of 1.25 and the Damaged flag.
            Prefs("game", "DamageTrain_81-717.5", 30);
            Assert.Equal(60f / 3.6f, TrainEngine.Instance.maxSpeed, 3);
            Assert.Equal(0, PlayerPrefs.GetInt("Damaged_81-717.5"));
            EventAgregator.Invoke("CrashDamage");
            Assert.Equal(50, PlayerPrefs.GetInt("DamageTrain_81-717.5"));
            Assert.Equal(30f / 3.6f, TrainEngine.Instance.maxSpeed, 3);
            Assert.Equal(1.25f, PlayerPrefs.GetFloat("SpeedTrain_81-717.5"));
            Assert.Equal(1, PlayerPrefs.GetInt("Damaged_81-717.5"));

            // A train at 75 damage is marked damaged on load, and a crash leaves the damage at 75.
            Prefs("game", "DamageTrain_81-717.5", 75);
            Assert.Equal(1, PlayerPrefs.GetInt("Damaged_81-717.5"));
            EventAgregator.Invoke("CrashDamage");
            Assert.Equal(75, PlayerPrefs.GetInt("DamageTrain_81-717.5"));
        }
    }
}
