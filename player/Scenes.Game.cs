/*
 * Builds the game scene in code: a HUD canvas with speedometer, counters, horn and help panel; a
 * Game object holding the scene's managers; the results windows; a main line with three stations
 * and a cabin-change point; a depot line; and one train prefab per DepotTrains entry. Line, Point,
 * Spawner, Station and Box lay out the track and colliders. Route points sit every 10 m, and Point
 * turns a z into a list index, so every z passed in must be a multiple of 10 inside its line. The
 * Game* partial parts run last, and each receives the finished game, canvas, main line, stations
 * and train prefabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Implements the partial hook so the scene is registered under the key "game"; the tunnel,
        /// tutorial and per-line scenes reuse Game() and then change what it built.
        /// </summary>
        static partial void RegisterGame()
        {
            Engine.RegisterScene("game", Game);
        }

        // The parts of the game scene that each file builds (autopilot, signals, interval mode,
        // sounds, effects, passenger mode): game holds the scene's managers, canvas is
        // the HUD (EndGameNextButton.GameCanvas), route the line, stations its stations in order and
        // trains the train prefabs (root, Head with MainTrain, Car1, Car2) by the depot's names.
        static partial void GameAutopilot(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        static partial void GameSignals(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        static partial void GameInterval(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        static partial void GameSounds(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        static partial void GameEffects(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        static partial void GamePassenger(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains);
        // The game's side of the menu's jobs (VIP and ads, settings, missions, charts); windows holds
        // the results window (Windows/ChooseWindow).
        static partial void GameMenuParts(Transform game, Transform canvas, Transform windows, Route route, Station[] stations, GameObject[] trains);


        /// <summary>
        /// The game scene: a straight line along z (route points every 10 m) with stations A, B and
        /// the terminal C, a dead end after C where the cabin is changed, a depot track, the train
        /// the menu chose and the HUD. The line runs forward: A 40-100, B 200-260, C 360-420.
        /// </summary>
        public static void Game()
        {
            // Common() runs before anything else in this scene is created.
            Common();

            var canvas = Kit.Ui("Canvas").transform;
            // One statement adds both EndGameNextButton and the canvas's Canvas component, and
            // stores that Canvas in GameCanvas.
            canvas.gameObject.AddComponent<EndGameNextButton>().GameCanvas = canvas.gameObject.AddComponent<Canvas>();
            var speedometer = Kit.Add<UISpeedometer>(canvas, "Speedometer");
            Kit.Label(speedometer.transform, "Speed").gameObject.AddComponent<SpeedometerCanvas>();
            speedometer.Metric = Kit.Label(speedometer.transform, "Metric");
            // The Count label is parented by looking up the child "Passangers" by name, so this
            // string must match the name given to Kit.Add; the same holds for "Tickets" on the
            // next line.
            Kit.Add<UIPassangersCount>(canvas, "Passangers").Count = Kit.Label(canvas.Find("Passangers"), "Count", "0");
            Kit.Add<UITickets>(canvas, "Tickets").Count = Kit.Label(canvas.Find("Tickets"), "Count", "0");
            var horn = Kit.Add<Horn>(canvas, "Horn");
            horn.hornSource = horn.gameObject.AddComponent<AudioSource>();
            horn.hornSource.playOnAwake = false;
            horn.hornSource.clip = Kit.Clip("Sounds/horn_loop", 10f);
            // Holding the horn button plays the looping clip and releasing it calls Release. The
            // two trigger entries are read back by index, so PointerDown must be added first and
            // PointerUp second.
            var press = horn.gameObject.AddComponent<EventTrigger>();
            press.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
            press.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp });
            // These are persistent listeners, so they are stored on the trigger's event in the
            // same way as inspector wiring.
            UnityEventTools.AddVoidPersistentListener(press.triggers[0].callback, horn.PlayClip);
            UnityEventTools.AddVoidPersistentListener(press.triggers[1].callback, horn.Release);
            var help = Kit.Add<HelpSpeedUI>(canvas, "HelpSpeed");
            help.HelpPanel = Kit.Label(help.transform, "Panel", "Keep to the speed limit").gameObject;

            // The Game object holds the scene-wide managers. Other code finds it by name: the
            // tunnel and tutorial use GameObject.Find("Game") and then its child "Trains".
            var game = Kit.Obj("Game").transform;
            var controller = game.gameObject.AddComponent<GameController>();
            // The Handle UI object goes under the HUD canvas; the tutorial later finds it by the
            // path "Canvas/Handle".
            controller.Handle = Kit.Ui("Handle", canvas).gameObject;
            game.gameObject.AddComponent<NGameMenu>();
            game.gameObject.AddComponent<TrainSpeedControlManager>();
            game.gameObject.AddComponent<StationStopTrain_MiniGame>();
            game.gameObject.AddComponent<MoodManager>();
            game.gameObject.AddComponent<DoorsWait>();
            game.gameObject.AddComponent<SemaphoreController>();
            game.gameObject.AddComponent<FailContainer>();
            var passangers = game.gameObject.AddComponent<PassangersManager>();
            passangers.panikaSound = game.gameObject.AddComponent<AudioSource>();
            // The manager gets exactly one passenger prefab.
            passangers.passangerPrefabs = new[] { PassangerPrefab() };

            // The cabin-change button ends the run through FinishGame. It is handed to the change
            // point at z 440 below.
            var cabine = Kit.Button(canvas, "ChangeCabine", controller.FinishGame, false);
            var exitDepo = Kit.Button(canvas, "ExitDepo", controller.GoToDepo, false);
            // The results windows sit on a Canvas of their own. GameInterval's ads later look up
            // "Windows/ChooseWindow" by name.
            var windows = Kit.Ui("Windows");
            windows.AddComponent<Canvas>();
            var coins = windows.AddComponent<UICoinCounter>();
            coins.ExitButtonInDepo = exitDepo.gameObject;
            coins.ChooseWindow = Kit.Ui("ChooseWindow", windows.transform, false);
            var choose = coins.ChooseWindow.transform;
            coins.Silver = Kit.Label(choose, "Silver");
            coins.Tickets = Kit.Label(choose, "Tickets");
            coins.Mood = Kit.Label(choose, "Mood");
            var way = choose.gameObject.AddComponent<ChooseWayView>();
            // Kit.Set names the member with a string, so renaming nextRouteBtn or depoBtn in
            // ChooseWayView is not caught at compile time. Continue calls ResumeGame and Depot
            // calls GoDepo; the HUD's ExitDepo button calls GoToDepo instead.
            Kit.Set(way, "nextRouteBtn", Kit.Button(choose, "Continue", controller.ResumeGame));
            Kit.Set(way, "depoBtn", Kit.Button(choose, "Depot", controller.GoDepo));
            choose.gameObject.AddComponent<EndParams>();

            // The main line runs at x 0 from z -60 to 500, which gives 57 points.
            var route = Line("Line", 0f, 500f);
            var start = Spawner("Start", route, 0f);
            // The start spawner is its own next spawner.
            start.nextSpawner = start;
            // Stations are listed in driving order A, B, C. Each platform covers z to z + 60, so A
            // covers 40-100, B 200-260 and C 360-420.
            var stations = new[] { Station(route, "A", 40), Station(route, "B", 200), Station(route, "C", 360) };
            // Only the terminal C sets stopForward.
            stations[2].stopForward = true;
            // The cabin-change point is at z 440, 20 m past C's platform end; Point returns index
            // (440 + 60) / 10 = 50. It points back to the start spawner and ends the game there.
            var turn = Point(route, 440).gameObject.AddComponent<ItemChangeCabine>();
            turn.spawner = start;
            turn.btnChangeCabine = cabine;
            turn.EndGameHere = true;
            // Like StationEnter, the item is added to its route point's components list as well as
            // to the point's GameObject.
            Point(route, 440).components.Add(turn);
            game.gameObject.AddComponent<StationsManager>().stations = stations.ToList();

            // The depot line is parallel at x 50 and runs to z 200; its ItemDepo point is at z 60
            // (index 12).
            var depo = Line("DepoLine", 50f, 200f);
            Point(depo, 60).gameObject.AddComponent<ItemDepo>().forward = true;

            // The control view prefabs are registered before the trains are built.
            ViewPrefabs();
            var spawn = Kit.Obj("Trains", game).AddComponent<TrainSpawnManager>();
            // One train prefab is built per DepotTrains entry, in that order, using its name and
            // top speed.
            spawn.trainPrefabs = DepotTrains.Select(t => TrainPrefab(t.name, t.speed)).ToArray();
            spawn.spawners = new[] { start };
            // The depot spawner stands at the start of the depot line (x 50, z 0).
            spawn.toDepoSpawner = Spawner("ToDepo", depo, 0f);

            // In C#, a partial method with no implementing declaration is removed along with its
            // calls, so any of these parts may be absent. They run in this order, after the
            // prefabs exist, and each sees what the earlier ones added.
            GameAutopilot(game, canvas, route, stations, spawn.trainPrefabs);
            GameSignals(game, canvas, route, stations, spawn.trainPrefabs);
            GameInterval(game, canvas, route, stations, spawn.trainPrefabs);
            GameSounds(game, canvas, route, stations, spawn.trainPrefabs);
            GameEffects(game, canvas, route, stations, spawn.trainPrefabs);
            GamePassenger(game, canvas, route, stations, spawn.trainPrefabs);
            GameMenuParts(game, canvas, windows.transform, route, stations, spawn.trainPrefabs);
        }

        /// <summary>A prefab of the scene's data; it goes when the next scene loads.</summary>
        static GameObject Asset(string name)
        {
            return Engine.NewPrefab(name);
        }

        /// <summary>A route at x from z = -60 to end, a point P&lt;z&gt; every 10 m.</summary>
        static Route Line(string name, float x, float end)
        {
            var route = Kit.Obj(name).AddComponent<Route>();
            // Points are made from z -60 to end inclusive. Point z sits at list index (z + 60) /
            // 10 and is named "P" plus z, for example P-60 and P0.
            for (int z = -60; z <= end; z += 10)
            {
                var point = Kit.Obj("P" + z, route.transform);
                point.transform.position = new Vector3(x, 0f, z);
                route.points.Add(point.AddComponent<itemRoute>());
            }
            return route;
        }

        static itemRoute Point(Route route, int z)
        {
            // This is exact only for multiples of 10 from -60 to the line's end. For example, z
            // 360 gives index 42. Any other z lands on the wrong point or falls outside the list.
            return route.points[(z + 60) / 10];
        }

        static TrainSpawner Spawner(string name, Route route, float z)
        {
            var spawner = Kit.Obj(name).AddComponent<TrainSpawner>();
            // The spawner takes its x from the route's first point, so it stands on that line at
            // the given z.
            spawner.transform.position = new Vector3(route.points[0].transform.position.x, 0f, z);
            spawner.firstRoute = route;
            return spawner;
        }

        /// <summary>
        /// A station whose platform runs 60 m from z: StationEnter at both ends, the passengers'
        /// spawn point 40 m before it, the platform on the right with its exit.
        /// </summary>
        static Station Station(Route route, string name, int z)
        {
            var s = Kit.Obj("Station" + name).AddComponent<Station>();
            // The station's root sits at the platform's middle, z + 30, so its stop marks at ±25
            // fall at z + 5 and z + 55. For A that is 45 and 95.
            s.transform.position = new Vector3(0f, 0f, z + 30);
            s.NameStation = name;
            s.passangers = new List<PassangerController>();
            s.arrived = Kit.Obj("Arrived", s.transform).AddComponent<AudioSource>();
            s.arrived.playOnAwake = false;
            s.arrived.clip = Kit.Clip("Sounds/metroarrive", 3f);
            s.ambience = Kit.Obj("Ambience", s.transform, false).AddComponent<AudioSource>();
            s.stationCamera = Kit.Obj("StationCamera", s.transform);
            s.stationCamera.AddComponent<Camera>();
            s.stopPositionForward = Kit.Obj("StopForward", s.transform).transform;
            s.stopPositionForward.localPosition = new Vector3(0f, 0f, 25f);
            s.stopPositionBackward = Kit.Obj("StopBackward", s.transform).transform;
            s.stopPositionBackward.localPosition = new Vector3(0f, 0f, -25f);
            s.navMeshBuilder = s.gameObject.AddComponent<LocalNavMeshBuilder>();
            // The platform box lies 5 m to the right of the track and is 50 m long. It is
            // disabled, like the train cars' Stay box.
            s.passangerSpawnCollder = Box(s.transform, "Platform", new Vector3(5f, 0f, 0f), new Vector3(4f, 1f, 50f), false);
            s.passangerSpawnCollder.enabled = false;
            // The TrainScan trigger is centred on the track and covers the platform's full 60 m.
            s.trainScanCollider = Box(s.transform, "TrainScan", Vector3.zero, new Vector3(4f, 4f, 60f), true).gameObject.AddComponent<TrainScanCollider>();
            // The exit trigger, 10 m to the right, carries DeletePassanger linked to this station.
            // It is also listed in exitPoint.
            var exit = Box(s.transform, "Exit", new Vector3(10f, 0f, 0f), new Vector3(2f, 4f, 2f), true);
            exit.gameObject.AddComponent<DeletePassanger>().StationManager = s;
            s.exitPoint.Add(exit.transform);

            StationEnter way = null;
            // true builds the entry StationEnter at z and false builds the exit at z + 60. The
            // loop keeps the entry so the spawn point can refer to it.
            foreach (var end in new[] { true, false })
            {
                var point = Point(route, end ? z : z + 60);
                var se = point.gameObject.AddComponent<StationEnter>();
                se.enter = end;
                se.station = s;
                point.components.Add(se);
                if (end) way = se;
            }
            // The itemStation spawn point is 40 m before the platform, for example P0 for A at 40.
            // It must still be on the line, so z must be at least -20 and z + 60 no more than the
            // line's end.
            var spawn = Point(route, z - 40).gameObject.AddComponent<itemStation>();
            spawn.se = way;
            spawn.spawnPassangers = true;
            return s;
        }

        static BoxCollider Box(Transform parent, string name, Vector3 at, Vector3 size, bool trigger)
        {
            var box = Kit.Obj(name, parent).AddComponent<BoxCollider>();
            box.transform.localPosition = at;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>A passenger: walks by its NavMeshAgent, tagged for the station exits.</summary>
        static PassangerController PassangerPrefab()
        {
            var g = Asset("Passanger");
            g.tag = "Passanger";
            // The passenger moves with a NavMeshAgent. Its Rigidbody is kinematic, so physics does
            // not push it, yet its capsule can still register with the station and train triggers.
            g.AddComponent<NavMeshAgent>();
            g.AddComponent<Animator>();
            g.AddComponent<Rigidbody>().isKinematic = true;
            var p = g.AddComponent<PassangerController>();
            var col = g.AddComponent<CapsuleCollider>();
            col.radius = 0.3f;
            col.height = 1.8f;
            p.col = col;
            p.canSit = true;
            return p;
        }

        /// <summary>
        /// The player's train: a root holding the lead car Head and the cars Car1 and Car2, 20 m apart
        /// behind it, each car steering at the one ahead.
        /// </summary>
        static GameObject TrainPrefab(string name, float kmh)
        {
            var root = Asset(name);
            var head = Car<MainTrain>(root.transform, "Head", 0f);
            // Only the Head is marked as the player's train and given the engine, with maxSpeed
            // set to the kmh argument.
            head.isPlayer = true;
            head.NameTrain = name;
            head.gameObject.AddComponent<TrainEngine>().maxSpeed = kmh;
            head.gameObject.AddComponent<ControlManager>();
            head.gameObject.AddComponent<TrainState>();
            head.gameObject.AddComponent<DoorsController>();
            head.gameObject.AddComponent<RouteFollower>();
            head.gameObject.AddComponent<TrainSpeedLimits>();
            var cabin = Kit.Obj("Cabin", head.transform);
            cabin.AddComponent<TrainUserControls>().camInside = cabin.AddComponent<Camera>();
            Kit.Obj("Mood", head.transform).AddComponent<TrainPassangerMood>();
            head.PointFront = Kit.Obj("Front", head.transform).transform;
            // The front marker sits 9.5 m ahead of the Head's origin.
            head.PointFront.localPosition = new Vector3(0f, 0f, 9.5f);
            head.gameObject.AddComponent<TrainNavMeshLinks>().links.Add(Kit.Obj("Link", head.transform).AddComponent<NavMeshLink>());
            var ahead = head.transform;
            var vagons = new List<Train>();
            // Car1 is placed at -20 m and follows the Head; Car2 is placed at -40 m and follows
            // Car1. ahead advances each pass so that every car targets the one directly in front
            // of it.
            for (int i = 1; i <= 2; i++)
            {
                var car = Car<VagonTrain>(root.transform, "Car" + i, -20f * i);
                car.gameObject.AddComponent<VagonEngine>().target = ahead;
                car.gameObject.AddComponent<RouteFollower>();
                vagons.Add(car);
                ahead = car.transform;
            }
            // The Head's vagons array holds the cars in order, Car1 then Car2.
            head.vagons = vagons.ToArray();
            return root;
        }

        static T Car<T>(Transform root, string name, float z) where T : Train
        {
            var car = Kit.Obj(name, root).AddComponent<T>();
            car.transform.localPosition = new Vector3(0f, 0f, z);
            // Each car starts with canMove set and an empty passenger list. It gets a kinematic
            // Rigidbody so it is not driven by physics.
            car.canMove = true;
            car.passangersInTrain = new List<PassangerController>();
            car.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            // Stay is a disabled 16 m trigger. Inside is an 18 m trigger used to scan for
            // passengers aboard, and Seat is a 1 m trigger 5 m ahead of centre on the right.
            car.stayCollider = Box(car.transform, "Stay", Vector3.zero, new Vector3(2f, 1f, 16f), true);
            car.stayCollider.enabled = false;
            Box(car.transform, "Inside", Vector3.zero, new Vector3(3f, 4f, 18f), true).gameObject.AddComponent<PassangerInsideScan>();
            Box(car.transform, "Seat", new Vector3(1f, 0f, 5f), Vector3.one, true).gameObject.AddComponent<SitPoint>();
            return car;
        }

        /// <summary>The control views ControlManager's controls load from Resources/InterfacePrefabs.</summary>
        static void ViewPrefabs()
        {
            // false builds StandartControls and true builds FixedControlls. Only the fixed one
            // gets a FixedSlider on its slider.
            foreach (var fixedNotches in new[] { false, true })
            {
                var name = fixedNotches ? "FixedControlls" : "StandartControls";
                var view = View<TrainSliderView>(name);
                // This takes the root's UITweener, which is the scale-in tween that View<T> adds.
                view.tween = view.GetComponent<UITweener>();
                view.slider = Kit.Add<Slider>(view.transform, "Slider");
                if (fixedNotches) view.slider.gameObject.AddComponent<FixedSlider>();
                // Each view is registered under the InterfacePrefabs path and view name used in
                // the summary.
                Resources.Register("InterfacePrefabs/" + name, view.gameObject);
            }

            var lever = View<SwitchSliderView>("SwitchSliderView");
            lever.tween = lever.GetComponent<UITweener>();
            lever.CurrentSpeed = Kit.Label(lever.transform, "CurrentSpeed", "0");
            // The lever's two colours are green (0, 200, 0) and red (220, 0, 0).
            lever.AngularColor = new Color32(0, 200, 0, 255);
            lever.BreakingColor = new Color32(220, 0, 0, 255);
            Kit.Button(lever.transform, "Next", lever.NextSpeed);
            Kit.Button(lever.transform, "Prev", lever.PrevSpeed);
            Resources.Register("InterfacePrefabs/SwitchSliderView", lever.gameObject);

            var pilot = View<AutopilotView>("AutopilotView");
            var panel = Kit.Ui("PilotController", pilot.transform);
            panel.AddComponent<TweenTransform>();
            // The AutopilotView and DoorsBtnView fields are set by string name through Kit.Set, so
            // those names must match the view classes' members.
            Kit.Set(pilot, "PilotController", panel);
            var text = Kit.Label(panel.transform, "CommandText");
            text.gameObject.AddComponent<TweenColorCanvas>();
            Kit.Set(pilot, "CommandText", text.gameObject);
            Kit.Set(pilot, "Lamp", Kit.Add<TweenAlphaCanvas>(panel.transform, "Lamp"));
            Resources.Register("InterfacePrefabs/AutopilotView", pilot.gameObject);

            var doors = View<DoorsBtnView>("DoorsBtnView");
            // Open and Close have no action here; Open also gets a UIDoorsButton.
            var open = Kit.Button(doors.transform, "Open", null, false);
            open.gameObject.AddComponent<UIDoorsButton>();
            Kit.Set(doors, "open", open);
            Kit.Set(doors, "close", Kit.Button(doors.transform, "Close", null, false));
            Resources.Register("InterfacePrefabs/DoorsBtnView", doors.gameObject);
        }

        /// <summary>A HUD view prefab that scales in when it is shown.</summary>
        static T View<T>(string name) where T : Component
        {
            var root = Asset(name);
            // Each HUD view scales up from zero over 0.3 s. The method returns the T component, so
            // callers reach the root through its transform.
            var tween = root.AddComponent<TweenScale>();
            tween.from = Vector3.zero;
            tween.duration = 0.3f;
            return root.AddComponent<T>();
        }
    }
}
