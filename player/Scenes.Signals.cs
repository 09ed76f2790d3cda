using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The signals on the line (z) and the limit in km/h of the zone after each.</summary>
        static readonly (int z, float limit)[] LineSignals = { (0, 40f), (160, 70f), (300, 70f) };

        /// <summary>
        /// Signals and crashes: the line's signals with their zones on the route points (as
        /// SemaphoreRoute.UpdateSemaphorePoints leaves them), the speeding warning, the crash parts of
        /// every train, a one-car train standing in the depot, the lost window, and the crash mini-game
        /// (off until a level turns it on) whose fire cut scene starts at the depot.
        /// </summary>
        static partial void GameSignals(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            var signals = Kit.Obj("Signals").AddComponent<SemaphoreRoute>();
            signals.route = route;
            signals.forward = true;
            signals.Items = LineSignals.Select(s => Signal(signals.transform, route, s.z, s.limit)).ToArray();
            for (int i = 1; i < signals.Items.Length; i++)
            {
                signals.Items[i].previosNode = signals.Items[i - 1];
                signals.Items[i - 1].nextNode = signals.Items[i];
            }

            var warning = Kit.Add<WarningWindow>(canvas, "Warning");
            warning.Warnings = new[] { Kit.Label(warning.transform, "OverSpeed", "Speed limit exceeded!").gameObject };
            warning.Warnings[0].SetActive(false);

            foreach (var t in trains) CrashParts(t);
            var bot = TrainPrefab("Bot", 90f);
            var head = bot.GetComponentInChildren<MainTrain>(true);
            head.isPlayer = false;
            head.GetComponent<TrainEngine>().Unbreakable = true;
            Kit.Set(head.GetComponent<TrainState>(), "curentState", TrainState.State.onDepoEnter);
            Object.DestroyImmediate(head.transform.Find("Cabin").gameObject);
            foreach (var car in head.vagons) Object.DestroyImmediate(car.gameObject);
            head.vagons = new Train[0];
            CrashParts(bot);
            var depo = game.Find("Trains").GetComponent<TrainSpawnManager>().toDepoSpawner.firstRoute;
            Object.Instantiate(bot).transform.position = Point(depo, 150).transform.position;

            var lost = Kit.Ui("LostWindow", canvas, false);
            Kit.Label(lost.transform, "Text", "The train crashed");
            Kit.Button(lost.transform, "Menu", game.GetComponent<GameController>().GoToDepo);
            game.GetComponent<NGameMenu>().LostWindow = lost;

            var miniGame = Kit.Obj("CrashMiniGame", game, false);
            miniGame.AddComponent<MiniGameCrashController>();
            miniGame.AddComponent<CrashChecker>();
            var cut = Kit.Obj("FireCut", game).AddComponent<FireCrashCut>();
            cut.idEventSubscribe = "FireDepo";
            cut.idStatus = "FireCrashStatus";
            cut.TimeCut = new[] { 1f, 2f, 3f };
            cut.EventCrash = new UnityEvent(); cut.Event2 = new UnityEvent(); cut.Event3 = new UnityEvent(); cut.EventsAfter = new UnityEvent();
            var camera = Kit.Obj("FireCamera", cut.transform, false);
            camera.AddComponent<Camera>();
            UnityEventTools.AddBoolPersistentListener(cut.EventCrash, camera.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(cut.EventsAfter, camera.SetActive, false);
            UnityEventTools.AddBoolPersistentListener(cut.EventsAfter, miniGame.SetActive, false);
            var fire = Point(depo, 50).gameObject.AddComponent<fireDepo>();
            fire.forwardRoute = true;
            fire.FireWorkers = Kit.Obj("FireWorkers", fire.transform, false);
            fire.FireWorkers.AddComponent<EventSenderEnable>().nameEventSender = cut.idEventSubscribe;
            Point(depo, 50).components.Add(fire);
        }

        /// <summary>A signal beside the line at z with its three lamps; its zone starts at the route point there.</summary>
        static SemItem Signal(Transform parent, Route route, int z, float limit)
        {
            var sem = Kit.Obj("Signal" + z, parent).AddComponent<SemItem>();
            sem.transform.position = new Vector3(2f, 0f, z);
            sem.timeB = 0.5f;
            sem.WarningSpeed = limit;
            sem.Green = Kit.Obj("Green", sem.transform);
            sem.Orange = Kit.Obj("Orange", sem.transform);
            sem.Red = Kit.Obj("Red", sem.transform);
            var point = Point(route, z).gameObject.AddComponent<SemaphorPoint>();
            point.forward = true;
            point.semItem = sem;
            return sem;
        }

        /// <summary>The train's crash (CrashTrain with its effect on the lead car) and a crash trigger on every car.</summary>
        static void CrashParts(GameObject train)
        {
            var head = train.GetComponentInChildren<MainTrain>(true);
            head.gameObject.AddComponent<CrashTrain>().crashEffect = Kit.Obj("CrashEffect", head.transform, false);
            foreach (var car in train.GetComponentsInChildren<Train>(true))
            {
                var box = Box(car.transform, "Crash", Vector3.zero, new Vector3(3f, 4f, 19f), true);
                box.gameObject.tag = "CrashCollider";
                box.gameObject.AddComponent<CrashCollider>();
            }
        }
    }
}
