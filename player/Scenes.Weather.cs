/*
 * Builds the menu's weather window, camera views, start-screen girl, version badge and screen
 * helpers, and the game scene's weather, train effects, cameras, lamps, timer and QA tools, all by
 * creating objects and assigning component fields in code. Every UI and camera object is made
 * through Kit, and buttons are tied to component methods, so the wiring that a scene file would
 * hold lives here. Cam, View, Particle and Shows are small helpers used by both builders. Weathers
 * is the shared list whose order gives each weather its id, and every per-weather array assigned
 * below is listed in that same order.
 */
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The weathers by their saved id: 0-3 can be chosen, 4 and 5 are coming soon.</summary>
        static readonly string[] Weathers = { "cloud", "sun", "night", "rain", "snow", "storm" };

        /// <summary>
        /// The weather window (WeatherMenu; MainScreen/Weather opens it and shows the choice), the
        /// menu's views (FrontCamera, CutScenesMenu with one cut-scene a depot train), the girl on
        /// the start screen (GirlPlayButtonControl; her action is a party), the version with the
        /// store's badge (VersionApp, PlatformChecker), the coins counter (gold) and the screen helpers.
        /// </summary>
        static partial void MenuWeather(Transform canvas, Transform main)
        {
            // WeatherMenu sits on the outer object, which stays active, while its Window child
            // starts hidden, so the menu's component keeps running while the window is closed.
            var weather = Kit.Ui("Weather", canvas).AddComponent<WeatherMenu>();
            var window = Kit.Ui("Window", weather.transform, false);
            // The main-screen Weather button shows the window; open also parents the first icon
            // and name, so the current choice is visible on the start screen.
            var open = Kit.Button(main, "Weather", window.SetActive, true);
            // PauseAnimation gets one TweenScale whose from is zero, so playing it grows the
            // window from nothing to its set scale.
            window.AddComponent<PauseAnimation>().tweenAnim = new UITweener[] { Kit.Set(window.AddComponent<TweenScale>(), "from", Vector3.zero) };
            Kit.Label(window.transform, "Title").gameObject.AddComponent<TextLoc>().key = "weather_title";
            weather.WindowWeather = window;
            // Icons load from Resources/Weather/<name> in Weathers' order, so icon 3 is
            // Weather/rain.
            weather.WeatherIcn = Weathers.Select(w => Resources.Load<Sprite>("Weather/" + w)).ToArray();
            weather.WeatherTextKey = Weathers.Select(w => "weather_" + w).ToArray();
            // Temperatures and times run parallel to Weathers: id 2 (night) gets "+10°C" and
            // "23:00", id 4 (snow) "-10°C" and "09:00".
            weather.WeatherTempreture = new[] { "+15°C", "+25°C", "+10°C", "+12°C", "-10°C", "+20°C" };
            weather.TimeWeatherVariants = new[] { "12:00", "14:00", "23:00", "10:00", "09:00", "17:00" };
            // Entry 0 of both the icon and name arrays is on the main-screen button and entry 1 is
            // in the window.
            weather.IcnWeather = new[] { Kit.Add<Image>(open.transform, "Icon"), Kit.Add<Image>(window.transform, "Icon") };
            weather.TextWeather = new[] { Kit.Label(open.transform, "Name"), Kit.Label(window.transform, "Name") };
            weather.TimeWeather = Kit.Label(window.transform, "Time");
            weather.Tempreture = Kit.Label(window.transform, "Tempreture");
            // The coming-soon label is a localized text with a number, kept in ComingSoon so
            // WeatherMenu can show it.
            var soon = Kit.Label(window.transform, "ComingSoon").gameObject.AddComponent<LocWithNumber>();
            soon.KeyLocalize = "weather_soon";
            soon.Number = "2.0";
            weather.ComingSoon = soon.gameObject;
            // Select only hides the window; it is stored so WeatherMenu can reach it.
            weather.SelectBtn = Kit.Button(window.transform, "Select", window.SetActive, false).gameObject;
            // Prev passes false and Next passes true to SetWeather, so the bool picks the
            // direction.
            Kit.Button(window.transform, "Prev", weather.SetWeather, false);
            Kit.Button(window.transform, "Next", weather.SetWeather, true);
            // Close first calls CloseWindow through Kit.Button, then a second persistent listener
            // hides the window; persistent calls run in the order they were added.
            UnityEventTools.AddBoolPersistentListener(Kit.Button(window.transform, "Close", weather.CloseWindow).onClick, window.SetActive, false);

            var cams = Kit.Obj("Cameras").transform;
            var front = cams.gameObject.AddComponent<FrontCamera>();
            // Main starts active and Front inactive, so the menu first renders from Main.
            front.MainCam = Cam(cams, "Main", true);
            front.FrontCam = Cam(cams, "Front", false);
            // The front camera moves with a one-second position tween.
            front.FrontCam.AddComponent<TweenPosition>().duration = 1f;
            // One front position, 2 units up and 12 forward in the Cameras object's local space.
            front.frontCamPos = new[] { Kit.Obj("FrontPos", cams).transform };
            front.frontCamPos[0].localPosition = new Vector3(0f, 2f, 12f);
            var cuts = cams.gameObject.AddComponent<CutScenesMenu>();
            cuts.MainCam = front.MainCam;
            // One inactive cut-scene per depot train, named "Cut" plus the train's name, in
            // DepotTrains order.
            cuts.TrainsCut = DepotTrains.Select(t => Kit.Obj("Cut" + t.name, cams, false)).ToArray();
            cuts.cameraItems = cuts.TrainsCut.Select(c => c.AddComponent<CutSceneItem>()).ToArray();
            foreach (var item in cuts.cameraItems)
                item.Cams = Enumerable.Range(1, 3).Select(i => Cam(item.transform, "Cam" + i, false)).ToArray();
            // The Views panel starts hidden and the main-screen Views button shows it.
            var views = Kit.Ui("Views", canvas, false).transform;
            Kit.Button(main, "Views", views.gameObject.SetActive, true);
            Kit.Button(views, "Front", front.SetFrontCam);
            Kit.Button(views, "Main", front.Reset);
            for (int i = 0; i < cuts.TrainsCut.Length; i++)
                Kit.Button(views, "Cut" + (i + 1), cuts.SelectTrainCut, i);
            // Close resets to the main camera before hiding the panel.
            UnityEventTools.AddBoolPersistentListener(Kit.Button(views, "Close", front.Reset).onClick, views.gameObject.SetActive, false);

            var girl = Kit.Ui("Girl", canvas).AddComponent<GirlPlayButtonControl>();
            girl.GirlIdleBtn = Kit.Button(girl.transform, "Idle", girl.PlayGirl).gameObject;
            // The action button calls Replay with false and carries the PartyMaker, while the
            // Replay button below calls Replay with no argument.
            girl.GirlActionBtn = Kit.Button(girl.transform, "Action", girl.Replay, false).gameObject;
            girl.GirlActionBtn.AddComponent<PartyMaker>();
            Kit.Button(girl.transform, "Replay", girl.Replay);
            var dancer = Kit.Obj("Dancer", girl.transform);
            dancer.AddComponent<Animator>();
            // The dancer has its own Animator and a PartySubscriber.
            dancer.AddComponent<PartySubscriber>();

            var version = Kit.Label(main, "Version");
            version.gameObject.AddComponent<VersionApp>();
            var platform = version.gameObject.AddComponent<PlatformChecker>();
            // Each store badge is hidden at first and shown only by its platform's event: Google
            // Play for androidEvents, App Store for iosEvents.
            Kit.Set(platform, "androidEvents", Shows(Kit.Label(version.transform, "GooglePlay", "Google Play").gameObject));
            Kit.Set(platform, "iosEvents", Shows(Kit.Label(version.transform, "AppStore", "App Store").gameObject));
            Kit.Label(main, "Coins").gameObject.AddComponent<NewUICoins>();
            // iPhoneXFixer gets the main screen as the transform it adjusts.
            Kit.Set(main.gameObject.AddComponent<iPhoneXFixer>(), "m_Transform", main);
            canvas.gameObject.AddComponent<OrientationDevice>();
            canvas.gameObject.AddComponent<NotificationController>();
        }

        /// <summary>
        /// A named child with a Camera, active or not as asked; the views, cut-scenes and mirror
        /// are all made through it.
        /// </summary>
        static GameObject Cam(Transform parent, string name, bool active)
        {
            var g = Kit.Obj(name, parent, active);
            g.AddComponent<Camera>();
            return g;
        }

        /// <summary>An event that shows the object, hidden until then.</summary>
        static UnityEvent Shows(GameObject g)
        {
            // Hidden here so that only the returned event makes it visible.
            g.SetActive(false);
            var e = new UnityEvent();
            // A persistent listener with the bool true stored, so invoking the event calls
            // SetActive(true).
            UnityEventTools.AddBoolPersistentListener(e, g.SetActive, true);
            return e;
        }

        /// <summary>
        /// The game's weather, views and effects. Between z 150 and 300 the line runs in the open
        /// (ItemWeatherZone), with station B. Game/Weather: the sky and location materials
        /// (WeatherGame, ChangeTextures), the location particle of the line's weather data
        /// (ParticleLocation), the ambience (WeatherSoundsGame); on the train the wipers, the rain and
        /// the fog (WipesTrain, ParticleWeather, LerpLightsPlayer), the sway, the lamps and its last
        /// car turned round (QuakeTrainItem, TrainLights, ReverseVagon). Game/Cameras: the cab view
        /// (Main: FOVSpeed, QuakeSpeed), the opening view round the train (CutSceneAround), the
        /// station cut-scene (ItemCutScene on "DoubleCam" showing CamChallenger's views) and a
        /// mirror (CamFixFPS). Then the lamps and works lights on the line, a scrolling screen, the
        /// play timer, and the QA tools (Cheat, QaUnlocker).
        /// </summary>
        static partial void GameEffects(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            // Two weather zones on the route: at z 150 outside is true, at z 300 false, so the
            // open stretch lies between them.
            foreach (var z in new[] { 150, 300 })
            {
                var zone = Point(route, z).gameObject.AddComponent<ItemWeatherZone>();
                zone.outside = z == 150;
                // The zone is also added to that route point's components list as well as to its
                // object.
                Point(route, z).components.Add(zone);
            }

            var weather = Kit.Obj("Weather", game).transform;
            // One location material is shared by WeatherGame and entry 0 of ChangeTextures.
            var location = Resources.Load<Material>("Materials/Location");
            weather.gameObject.AddComponent<WeatherGame>().MaterialsLocation = new[] { location };
            var textures = weather.gameObject.AddComponent<ChangeTextures>();
            // MaterialsToChange, DayTextures, NightTextures and LightMap are parallel: entry 1 is
            // the lamps material, swapping LampsDay and LampsNight with LightMap true.
            textures.MaterialsToChange = new[] { location, Resources.Load<Material>("Materials/Lamps") };
            textures.DayTextures = new[] { "Textures/LocationDay", "Textures/LampsDay" };
            textures.NightTextures = new[] { "Textures/LocationNight", "Textures/LampsNight" };
            textures.LightMap = new[] { false, true };
            var rain = ScriptableObject.CreateInstance<ItemWeather>();
            Kit.Set(rain, "nameWeather", "Rain");
            Kit.Set(rain, "locationParticle", Particle("Puddles"));
            // The same rain asset is registered under six paths ending in "/3", rain's id in
            // Weathers; for i = 2 the path is ScriptableObjects/Weather/game2/3.
            for (int i = 0; i < 6; i++)
                Resources.Register("ScriptableObjects/Weather/game" + i + "/3", rain);
            var puddles = Kit.Obj("Location", weather).AddComponent<ParticleLocation>();
            // The puddle particle spawns at the Location object itself.
            Kit.Set(puddles, "spawnPoint", puddles.transform);
            var sounds = Kit.Obj("Sounds", weather).AddComponent<WeatherSoundsGame>();
            sounds.MainObjectSet = Kit.Obj("Main", sounds.transform);
            sounds.GameAudioObject = Kit.Obj("Audio", sounds.MainObjectSet.transform);
            sounds.InAudio = Kit.Obj("In", sounds.GameAudioObject.transform).AddComponent<AudioSource>();
            sounds.OutAudio = Kit.Obj("Out", sounds.GameAudioObject.transform).AddComponent<AudioSource>();
            // Both ambience sources loop.
            sounds.InAudio.loop = sounds.OutAudio.loop = true;
            Resources.Register("GamePrefabs/Weather/RainParticle", Particle("RainParticle"));

            foreach (var train in trains)
            {
                // Each train needs children Head (with Front), Car1 and Car2, and both cars need a
                // Train component; Transform.Find returns null for a missing child, and the next
                // line then throws.
                var head = train.transform.Find("Head");
                head.gameObject.AddComponent<WipesTrain>().WipesAnimation = Kit.Obj("Wipers", head).AddComponent<Animator>();
                head.gameObject.AddComponent<ParticleWeather>().PointSpawnParticle = head.Find("Front");
                head.gameObject.AddComponent<LerpLightsPlayer>();
                Kit.Obj("Lights", head).AddComponent<TrainLights>().gameObject.AddComponent<Light>();
                var body = Kit.Obj("Body", head);
                // The body's sway is a ping-pong rotation tween driven by QuakeTrainItem.
                body.AddComponent<QuakeTrainItem>().tR = Kit.Set(body.AddComponent<TweenRotation>(), "style", UITweener.Style.PingPong);
                foreach (var car in new[] { "Car1", "Car2" })
                {
                    var vagon = train.transform.Find(car);
                    vagon.gameObject.AddComponent<ReverseVagon>().Model = Kit.Obj("Model", vagon);
                    // Only Car2 is flagged reversed.
                    vagon.GetComponent<Train>().ReverseVagon = car == "Car2";
                }
                // The coupling's EventSenderEnable has its event name set to "ReverseVagon".
                Kit.Obj("Coupling", train.transform).AddComponent<EventSenderEnable>().nameEventSender = "ReverseVagon";
            }

            var cams = Kit.Obj("Cameras", game).transform;
            // The cab view starts inactive and the opening Around view starts active, so each run
            // opens on the view around the train, which knows Main as its main camera.
            var main = View(cams, "Main", ItemCam.TypeCam.Inside, false);
            main.AddComponent<FOVSpeed>();
            // The cab shake is a ping-pong position tween on the same camera that carries
            // FOVSpeed.
            main.AddComponent<QuakeSpeed>().tP = Kit.Set(main.AddComponent<TweenPosition>(), "style", UITweener.Style.PingPong);
            View(cams, "Around", ItemCam.TypeCam.Outside, true).AddComponent<CutSceneAround>().MainCam = main;
            // The challenger views start hidden and are shown only by the station cut-scene.
            var views = Kit.Obj("Views", cams, false).AddComponent<CamChallenger>();
            views.ForwardCams = View(views.transform, "Forward", ItemCam.TypeCam.Outside, false);
            views.BackwardCams = View(views.transform, "Backward", ItemCam.TypeCam.Outside, false);
            var cut = Kit.Obj("StationCut", cams).AddComponent<ItemCutScene>();
            // The cut-scene is keyed by the event id "DoubleCam"; it starts after 0.5 s and lasts
            // 3 s.
            cut.idEvent = "DoubleCam";
            cut.DelayStart = 0.5f;
            cut.DurationCut = 3f;
            cut.Events = new UnityEvent();
            // Events shows the forward and backward views and hides the cab camera.
            UnityEventTools.AddBoolPersistentListener(cut.Events, views.gameObject.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(cut.Events, main.SetActive, false);
            cut.AfterEvents = new UnityEvent();
            // AfterEvents undoes Events: cab camera back on, challenger views off.
            UnityEventTools.AddBoolPersistentListener(cut.AfterEvents, main.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(cut.AfterEvents, views.gameObject.SetActive, false);
            // The mirror camera is active and has a CamFixFPS time of 0.5.
            Cam(cams, "Mirror", true).AddComponent<CamFixFPS>().time = 0.5f;

            var lamps = Kit.Obj("Lamps", game).AddComponent<IntervalActivator>();
            lamps.Objects = new[] { Kit.Obj("Lamp1", lamps.transform), Kit.Obj("Lamp2", lamps.transform) };
            foreach (var lamp in lamps.Objects) lamp.AddComponent<Light>();
            // Both the first delay and the gap between lamps are 0.5 s.
            lamps.TimeBetween = lamps.StartDelay = 0.5f;
            // The works lights are a 4 by 4 by 1 box at z 30.
            Box(game, "WorksLights", new Vector3(0f, 0f, 30f), new Vector3(4f, 4f, 1f), true).gameObject.AddComponent<LightsTrain>();
            var screen = Kit.Obj("Screen", game);
            screen.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Materials/Screen");
            // The screen's material is animated by TextureOffsetAnim.
            screen.AddComponent<TextureOffsetAnim>();

            game.gameObject.AddComponent<Timer>();
            game.gameObject.AddComponent<LevelProgress>();
            // The Time label is the on-screen readout of the play timer.
            Kit.Label(canvas, "Time").gameObject.AddComponent<TimerItemText>();
            var qa = Kit.Ui("QA", canvas).transform;
            var cheat = qa.gameObject.AddComponent<Cheat>();
            cheat.CheatsBtn = new[] { Kit.Button(qa, "Nitro", cheat.NitroDown).gameObject, Kit.Button(qa, "Stop", cheat.StopDown).gameObject };
            var build = Kit.Label(qa, "Build", "QA build").gameObject;
            build.SetActive(false);
            // The QA build label starts hidden and is the only object QaUnlocker unlocks;
            // lockObjects is empty.
            var unlocker = Kit.Set(qa.gameObject.AddComponent<QaUnlocker>(), "unlockObjects", new[] { build });
            Kit.Set(unlocker, "lockObjects", new GameObject[0]);
        }

        /// <summary>
        /// A camera plus an ItemCam that marks it as an inside or outside view.
        /// </summary>
        static GameObject View(Transform parent, string name, ItemCam.TypeCam type, bool active)
        {
            var g = Cam(parent, name, active);
            g.AddComponent<ItemCam>().StateCam = type;
            return g;
        }

        /// <summary>
        /// An asset object from Asset with a ParticleSystem added; used for the puddles and the
        /// rain.
        /// </summary>
        static GameObject Particle(string name)
        {
            var g = Asset(name);
            g.AddComponent<ParticleSystem>();
            return g;
        }
    }
}
