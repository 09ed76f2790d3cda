/*
 * Play-mode checks of presentation: choosing and saving a weather, rain and night effects along
 * the track, menu cut-scene and front cameras, in-game camera switches, train and scene effects,
 * small UI texts with the level's star rating, and QA tools by build type. Tests move the train
 * with Drive, then use short waits so timed effects settle before asserting. PlayerPrefs, Stats
 * and build parameters are set directly before a scene load, and the build type is put back in
 * finally.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WeatherTests
    {
        const string W = "Canvas/Weather/Window/";
        const string Audio = "Game/Weather/Sounds/Main/Audio";

        /// <summary>
        /// Looked up on every read rather than cached, so it finds the train in whichever game
        /// scene is currently loaded.
        /// </summary>
        static Transform Head { get { return Play.Get<Transform>("81-717.5(Clone)/Head"); } }

        static string Text(string path) { return Play.Get<Text>(path).text; }

        /// <summary>
        /// Sets the throttle to 1 and fails the test unless RunUntil reports that until became true
        /// within its 60f limit; the throttle stays at 1, so later calls keep the train moving from
        /// where it is.
        /// </summary>
        static void Drive(Func<bool> until)
        {
            Play.Run("set " + DrivingTests.Throttle + " 1");
            Assert.True(Engine.RunUntil(until, 60f));
        }

        [Fact]
        public void ChosenWeatherIsSavedALockedOneIsNotAndTheGameRainsInTheOpenWithTheAmbienceOfTheView()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/Weather");
            // One Prev from the starting weather reaches Snow, which is locked: ComingSoon
            // replaces Select, so closing leaves CurrentWeather at 0.
            Play.Run("click " + W + "Prev");
            Assert.Equal("Snow", Text(W + "Name"));
            Assert.True(Play.Shown(W + "ComingSoon"));
            Assert.False(Play.Shown(W + "Select"));
            Play.Run("click " + W + "Close");
            Assert.False(Play.Shown(W));
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentWeather"));

            Play.Run("click Canvas/MainScreen/Weather");
            Play.Run("click " + W + "Prev");
            // Two Prev steps reach Rain, which is saved as index 3 and echoed on the main screen
            // button.
            Play.Run("click " + W + "Prev");
            Play.Run("click " + W + "Select");
            Assert.Equal(3, PlayerPrefs.GetInt("CurrentWeather"));
            Assert.Equal("Rain", Text("Canvas/MainScreen/Weather/Name"));

            PlayerPrefs.SetString("LevelAsset", "game0");
            Play.Run("load game");
            Assert.Equal("Rainy", RenderSettings.skybox.name);
            Assert.Equal(0.8f, Resources.Load<Material>("Materials/Location").GetFloat("_Koef"));
            Assert.True(Play.Shown("Game/Weather/Location/Puddles(Clone)"));
            const string rain = "81-717.5(Clone)/Head/Front/RainParticle(Clone)";
            var wipers = Play.Get<Animator>("81-717.5(Clone)/Head/Wipers");
            // At spawn no rain particles, wipers or weather audio run; the drives below show that
            // they start past z 160 and stop past z 305, where fog returns to 0.04.
            Assert.False(Play.Shown(rain) || wipers.enabled || Play.Shown(Audio));

            Drive(() => Head.position.z > 160f);
            Play.Run("wait 0.2");
            Assert.True(Play.Shown(rain) && wipers.enabled);
            Assert.Equal(0f, RenderSettings.fogDensity);
            var inside = Play.Get<AudioSource>(Audio + "/In");
            var outside = Play.Get<AudioSource>(Audio + "/Out");
            Assert.Equal(new[] { "rain_inside" }, inside.Sounding().Select(c => c.name));
            // In the cab the outside source already plays but is muted, while the inside one is
            // audible.
            Assert.True(outside.isPlaying && outside.mute && !inside.mute);
            // Past z 200 the camera moves to an outer view for a few seconds: within 0.6 s the
            // mute flags swap, and 3 s later they swap back.
            Drive(() => Head.position.z > 200f);
            Play.Run("wait 0.6");
            Assert.True(inside.mute && !outside.mute);
            Play.Run("wait 3");
            Assert.True(outside.mute && !inside.mute);

            Drive(() => Head.position.z > 305f);
            Play.Run("wait 0.2");
            Assert.False(Play.Shown(rain) || wipers.enabled || Play.Shown(Audio));
            Assert.Equal(0.04f, RenderSettings.fogDensity);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void NightSwapsTheTexturesAndDarkensTheLocationUntilTheSceneEndsAndOnlyRainRunsTheWipers()
        {
            Play.Fresh("menu");
            // Index 2 loads Night: a dark skybox, _Koef 0.25 and night textures on the shared
            // Location and Lamps materials.
            PlayerPrefs.SetInt("CurrentWeather", 2);
            Play.Run("load game");
            var location = Resources.Load<Material>("Materials/Location");
            var lamps = Resources.Load<Material>("Materials/Lamps");
            Assert.Equal("Night", RenderSettings.skybox.name);
            Assert.Equal(0.25f, location.GetFloat("_Koef"));
            Assert.Equal("LocationNight", location.mainTexture.name);
            Assert.Equal("LampsNight", lamps.GetTexture("_Light").name);
            Assert.Equal("night_outside", Play.Get<AudioSource>(Audio + "/Out").clip.name);
            // Raising WeatherStatus true under night still leaves the wipers off and creates no
            // rain particle.
            EventAgregator.Invoke("WeatherStatus", true);
            Assert.False(Play.Get<Animator>("81-717.5(Clone)/Head/Wipers").enabled);
            Assert.Null(Player.Program.Find("81-717.5(Clone)/Head/Front/RainParticle(Clone)"));

            // The same material objects are read after the menu loads, so the night values must
            // have been undone when the game scene ended; 1.2 is the day _Koef.
            Play.Run("load menu");
            Assert.Equal(1.2f, location.GetFloat("_Koef"));
            Assert.Equal("LocationDay", location.mainTexture.name);
            Assert.Equal("LampsDay", lamps.GetTexture("_Light").name);
        }

        [Fact]
        public void MenuCutScenesAndFrontViewRunAndTheGameSwitchesBetweenCabAndOutsideViews()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/Views");
            Play.Run("click Canvas/Views/Cut2");
            var cams = Play.Get<Transform>("Cameras");
            // GetComponentsInChildren skips inactive objects by default, so this counts only
            // cameras whose GameObjects are active.
            Func<int> shown = () => cams.GetComponentsInChildren<Camera>().Length;
            Assert.True(Play.Shown("Cameras/Cut81-720") && !Play.Shown("Cameras/Cut81-717.5") && !Play.Shown("Cameras/Main"));
            Assert.Equal(1, shown());
            Play.Run("wait 5.1");
            Assert.Equal(1, shown());
            Play.Run("click Canvas/Views/Front");
            Assert.False(Play.Shown("Cameras/Cut81-720") || Play.Shown("Cameras/Main"));
            Play.Run("wait 1.1");
            Assert.Equal(new Vector3(0f, 2f, 12f), Play.Get<Transform>("Cameras/Front").localPosition);
            Play.Run("click Canvas/Views/Close");
            Assert.True(Play.Shown("Cameras/Main") && !Play.Shown("Cameras/Front") && !Play.Shown("Canvas/Views"));

            Play.Run("load game");
            const string C = "Game/Cameras/";
            Assert.True(Play.Shown(C + "Around") && !Play.Shown(C + "Main"));
            var mirror = Play.Get<Camera>(C + "Mirror");
            // Baseline for counting mirror renders across the drive and the 1 s wait; the test
            // allows a rise of only 2 or 3 over that span.
            var renders = mirror.renderCount;
            Drive(() => TrainEngine.Instance.speed > 0f);
            Play.Run("wait 1");
            // Once the train moves, the Around camera is destroyed rather than hidden, and Main
            // takes over with a field of view above 50.
            Assert.Null(Player.Program.Find(C + "Around"));
            Assert.True(Play.Shown(C + "Main"));
            Assert.InRange(mirror.renderCount - renders, 2, 3);
            Assert.True(Play.Get<Camera>(C + "Main").fieldOfView > 50f);
            Drive(() => Head.position.z > 40f);
            // Past z 40 the Forward view replaces Main within 0.6 s, and Main returns 3 s later.
            Play.Run("wait 0.6");
            Assert.True(Play.Shown(C + "Views/Forward") && !Play.Shown(C + "Views/Backward") && !Play.Shown(C + "Main"));
            Play.Run("wait 3");
            Assert.True(Play.Shown(C + "Main") && !Play.Shown(C + "Views"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void EffectsFollowTheTrainAndTheGirlsActionIsAParty()
        {
            Play.Fresh("game");
            Assert.Equal(180f, Play.Get<Transform>("81-717.5(Clone)/Car2/Model").localEulerAngles.y, 1);
            Assert.Equal(0f, Play.Get<Transform>("81-717.5(Clone)/Car1/Model").localEulerAngles.y, 1);
            var lamp = Play.Get<Transform>("Game/Lamps/Lamp1").gameObject;
            Play.Run("wait 0.5");
            // The lamps are off at 0.5 s and on by 1 s.
            Assert.False(lamp.activeSelf || Play.Shown("Game/Lamps/Lamp2"));
            Play.Run("wait 0.5");
            Assert.True(lamp.activeSelf && Play.Shown("Game/Lamps/Lamp2"));
            var screen = Play.Get<Renderer>("Game/Screen").material;
            // The screen texture scrolls at -0.5 per second, so at Time.time 2 the x offset is -1,
            // compared to two decimals.
            Assert.Equal(Time.time * -0.5f, screen.mainTextureOffset.x, 2);

            Drive(() => Head.position.z > 39f);
            Play.Run("wait 0.2");
            Assert.Null(Player.Program.Find("Game/WorksLights"));
            Assert.Equal(0.0001f, RenderSettings.fogDensity);
            var speed = TrainEngine.Instance.speed;
            // Body tilt grows with speed and is capped: speed 5 gives 0.35, while speed 10 gives
            // 0.7, cut to 0.45. Camera sway is 0.0005 per unit of speed, so 0.005 at speed 10.
            Assert.Equal(Mathf.Min(0.07f * speed, 0.45f), Play.Get<TweenRotation>("81-717.5(Clone)/Head/Body").to.z, 2);
            Assert.Equal(0.0005f * speed, Play.Get<TweenPosition>("Game/Cameras/Main").to.y, 3);
            Drive(() => Head.position.z > 105f);
            Play.Run("wait 0.2");
            Assert.Equal(0.04f, RenderSettings.fogDensity);

            Play.Run("load menu");
            var dancer = Play.Get<Animator>("Canvas/Girl/Dancer");
            Play.Run("click Canvas/Girl/Idle");
            // Clicking Idle starts the dance; 3 s later it has stopped and both Action and Idle
            // are hidden until Replay brings Idle back.
            Assert.True(dancer.GetBool("Dance"));
            Play.Run("wait 3");
            Assert.False(dancer.GetBool("Dance") || Play.Shown("Canvas/Girl/Action") || Play.Shown("Canvas/Girl/Idle"));
            Play.Run("click Canvas/Girl/Replay");
            Assert.True(Play.Shown("Canvas/Girl/Idle"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void SmallUiShowsVersionStoreCoinsTextsAndPlayTimeAndStarsFollowTheBadPoints()
        {
            Play.Fresh("menu");
            Stats.Gold = 250;
            Play.Run("click Canvas/MainScreen/Weather");
            Play.Run("click " + W + "Prev");
            Play.Run("wait 0.3");
            Assert.Equal(Application.version, Text("Canvas/MainScreen/Version"));
            Assert.True(Play.Shown("Canvas/MainScreen/Version/GooglePlay") && !Play.Shown("Canvas/MainScreen/Version/AppStore"));
            Assert.Equal("250", Text("Canvas/MainScreen/Coins"));
            Assert.Equal("Weather", Text(W + "Title"));
            Assert.Equal("Coming in version 2.0", Text(W + "ComingSoon"));

            Play.Run("load game");
            Play.Run("wait 2.1");
            // Play time shows as hh:mm:ss in whole seconds, so 2.1 s reads 00:00:02.
            Assert.Equal("00:00:02", Text("Canvas/Time"));
            var level = Play.Get<LevelProgress>("Game");
            // With no passengers the level rates 1 star and one passenger raises it to 3; bad
            // points add up, so 20 gives 2 stars and 30 in total gives 1.
            Assert.Equal(1, level.CalculateStars());
            level.AddPassanger();
            Assert.Equal(3, level.CalculateStars());
            level.AddBadPoints(20f);
            Assert.Equal(2, level.CalculateStars());
            level.AddBadPoints(10f);
            Assert.Equal(1, level.CalculateStars());
        }

        [Fact]
        public void QaToolsStayHiddenAndUnlockNothingInAStoreBuildAndShowInAScreenshotBuild()
        {
            Play.Fresh("game");
            Assert.False(Play.Shown("Canvas/QA/Nitro") || Play.Shown("Canvas/QA/Stop") || Play.Shown("Canvas/QA/Build"));
            Assert.Equal(0, Stats.Exp);

            var build = AMConfigsParser.AMBuildParamsInside;
            // Setting build_type to screenshot shows the QA tools after a restart, still without
            // granting experience; finally restores release for other tests.
            build.build_type = "screenshot";
            try
            {
                Play.Restart("game");
                Assert.True(Play.Shown("Canvas/QA/Nitro") && Play.Shown("Canvas/QA/Stop") && Play.Shown("Canvas/QA/Build"));
                Assert.Equal(0, Stats.Exp);
            }
            finally { build.build_type = "release"; }
        }
    }
}
