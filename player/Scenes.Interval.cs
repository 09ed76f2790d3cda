using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Interval mode and the station ads in the game scene: the start spawner's timetable
        /// (CheckpointManager: a checkpoint at each station's stop point 10 m into its platform,
        /// the last one ends it), its HUD
        /// (CheckpointInterface: the timetable button with the timers, the start window and the
        /// timetable window), the notification line, and an interstitial every NumberForAds
        /// stations (AdsStation).
        /// </summary>
        static partial void GameInterval(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            for (int i = 0; i < stations.Length; i++)
            {
                var stop = Point(route, (int)stations[i].transform.position.z - 20);
                if (i < stations.Length - 1) stop.components.Add(stop.gameObject.AddComponent<StationStopPoint>());
                else stop.gameObject.AddComponent<StopIntervalPoint>();
            }
            var timetable = Kit.Obj("Timetable").AddComponent<CheckpointManager>();
            timetable.SpawnerTrain = game.Find("Trains").GetComponent<TrainSpawnManager>().spawners[0];
            timetable.ForwardDirection = true;
            timetable.sheludeOnStartGame = true;
            timetable.StationsStopTime = new List<int> { 0, 20, 20 };
            timetable.AdditionalTime = new List<int> { 16, 14, 14 };
            timetable.CreateCheckpointsOnEditor();

            var ui = Kit.Ui("Shelude", canvas).AddComponent<CheckpointInterface>();
            ui.gameObject.AddComponent<GameTimer>();
            ui.GoodColor = new Color32(0, 200, 0, 255);
            ui.NotEnoughColor = new Color32(230, 200, 0, 255);
            ui.BadColor = new Color32(220, 0, 0, 255);
            var button = Kit.Button(ui.transform, "SheludeBtn", ui.OnWindowSheludeHandler, true);
            ui.SheludeBtn = button.gameObject;
            ui.TextTimer = Kit.Label(button.transform, "TextTimer");
            ui.TextTimer.gameObject.AddComponent<TweenScale>().from = Vector3.one * 1.5f;
            ui.DelaySheludeWindow = Kit.Ui("DelaySheludeWindow", button.transform);
            ui.DelaySheludeTimer = Kit.Label(ui.DelaySheludeWindow.transform, "DelaySheludeTimer");

            ui.StartSheludeWindow = Kit.Ui("StartSheludeWindow", ui.transform, false);
            var start = ui.StartSheludeWindow.transform;
            ui.DepartureText = Kit.Label(start, "DepartureText");
            ui.ArrivalText = Kit.Label(start, "ArrivalText");
            ui.ArrivalStation = Kit.Label(start, "ArrivalStation");
            Kit.Button(start, "Start", ui.OnWindowStartSheludeHandler, false);

            ui.SheludeWindow = Kit.Ui("SheludeWindow", ui.transform, false);
            ui.PointSpawnIntervals = Kit.Ui("Rows", ui.SheludeWindow.transform).transform;
            Kit.Button(ui.SheludeWindow.transform, "Close", ui.OnWindowSheludeHandler, false);
            Kit.Button(ui.SheludeWindow.transform, "New", ui.StartNewShelude);
            ui.PrefabIntervals = Asset("Interval");
            Kit.Wire(ui.PrefabIntervals.AddComponent<ItemInterfaceInterval>());

            var notes = Kit.Ui("Notification", canvas).AddComponent<NotificationManager>();
            notes.NotificationText = Kit.Label(notes.transform, "Text");
            notes.NotificationText.gameObject.SetActive(false);

            var ads = game.gameObject.AddComponent<AdsStation>();
            ads.NumberForAds = 2;
            ads.EndChooseWindow = GameObject.Find("Windows").transform.Find("ChooseWindow").gameObject;
        }

        /// <summary>The scenes of their own: the endless tunnel and the tutorial.</summary>
        static void RegisterIntervalScenes()
        {
            Engine.RegisterScene("tunnel", Tunnel);
            Engine.RegisterScene("tutorial", Tutorial);
        }

        /// <summary>
        /// The endless tunnel: the game scene's train starts on a start line at x = -100 that ends at
        /// LastBlock (z = 5); WayController lays 40 m blocks after it from its pools (straight ones,
        /// turns of 10 degrees either way after every three, a station after every three), each with a route
        /// point in its middle, and moves the block the train has left ahead again.
        /// </summary>
        static void Tunnel()
        {
            Game();
            var route = Line("Tunnel", -100f, 0f);
            var start = Spawner("TunnelStart", route, -40f);
            start.nextSpawner = start;
            GameObject.Find("Game").transform.Find("Trains").GetComponent<TrainSpawnManager>().spawners = new[] { start };

            var way = Kit.Obj("Way").AddComponent<WayController>();
            way.LastBlock = Kit.Obj("LastBlock").transform;
            way.LastBlock.position = new Vector3(-100f, 0f, 5f);
            way.EndBuild = Kit.Obj("EndBuild").transform;
            way.LenghtTunnel = 3;
            way.StartBlocks = 4;
            way.LenghtStations = 2;
            way.LenghtLinear = 3;
            for (int i = 0; i < 8; i++) way.frontTunnel.Add(Block(route, "Tunnel" + i, TileBlock.TypeBlock.Linear, 0f));
            for (int i = 0; i < 2; i++) way.turnTunnel.Add(Block(route, "Turn" + i, TileBlock.TypeBlock.Turn, i == 0 ? 10f : -10f));
            for (int i = 0; i < 2; i++) way.StationBlock.Add(Block(route, "Station" + i, TileBlock.TypeBlock.Station, 0f));
        }

        /// <summary>A 40 m block kept aside under the route, turning by yaw degrees at its end.</summary>
        static TileBlock Block(Route route, string name, TileBlock.TypeBlock type, float yaw)
        {
            var block = Kit.Obj(name, route.transform).AddComponent<TileBlock>();
            block.transform.position = new Vector3(-500f, 0f, -500f);
            block.type = type;
            var box = block.gameObject.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 0f, 20f);
            box.size = new Vector3(6f, 6f, 40f);
            box.isTrigger = true;
            block.endPoint = Kit.Obj("End", block.transform).transform;
            block.endPoint.localPosition = Quaternion.Euler(0f, yaw / 2f, 0f) * new Vector3(0f, 0f, 40f);
            block.endPoint.localRotation = Quaternion.Euler(0f, yaw, 0f);
            Kit.Obj("Point", block.transform).AddComponent<itemRoute>().transform.localPosition = Quaternion.Euler(0f, yaw / 4f, 0f) * new Vector3(0f, 0f, 20f);
            return block;
        }

        /// <summary>
        /// The tutorial: the game scene with the tutorial's train spawner (always the first train,
        /// whose cab gets the driver figure) and the tutorial's steps on a canvas of their own: at
        /// the first station the game stops for the first prompt, the autopilot takes the train
        /// through the stop, then the second prompt hands the throttle back.
        /// </summary>
        static void Tutorial()
        {
            Game();
            var game = GameObject.Find("Game").transform.Find("Trains").gameObject;
            var old = game.GetComponent<TrainSpawnManager>();
            var spawn = game.AddComponent<TutorialTrainSpawner>();
            spawn.trainPrefabs = old.trainPrefabs;
            spawn.spawners = old.spawners;
            spawn.toDepoSpawner = old.toDepoSpawner;
            Object.DestroyImmediate(old);

            var cabin = spawn.trainPrefabs[0].transform.Find("Head/Cabin");
            var driver = Kit.Obj("Machinist", cabin).AddComponent<IKTutorialMachinist>();
            driver.Hand = Kit.Obj("Hand", driver.transform).transform;
            driver.Target = Kit.Obj("AutopilotLever", cabin).transform;
            driver.Target.localPosition = new Vector3(0.5f, 1f, 8f);

            var ui = Kit.Ui("Tutorial");
            ui.AddComponent<Canvas>();
            var steps = ui.AddComponent<TutorialController>();
            var station = Kit.Ui("Station", ui.transform, false).AddComponent<Tutorial9_Station>();
            station.tutorUI_1 = Kit.Button(station.transform, "Prompt1", null, false).gameObject;
            Kit.Label(station.tutorUI_1.transform, "Text", "A station! Tap, and the autopilot stops the train and works the doors.");
            station.tutorUI_2 = Kit.Button(station.transform, "Prompt2", null, false).gameObject;
            Kit.Label(station.tutorUI_2.transform, "Text", "Doors closed. Drive on with the throttle.");
            station.autopilotBtn = Kit.Button(ui.transform, "Autopilot", null, false);
            station.handleSlider = GameObject.Find("Canvas/Handle");
            station.doorsImg = new[] { Kit.Add<Image>(ui.transform, "DoorsHint") };
            steps.states.Add(station);
        }
    }
}
