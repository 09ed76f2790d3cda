using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Interval mode and the station ads in the game scene: the start spawner's timetable
        /// (CheckpointManager: a checkpoint at each station's stop, the last one ends it), its HUD
        /// (CheckpointInterface: the timetable button with the timers, the start window and the
        /// timetable window), the notification line, and an interstitial every NumberForAds
        /// stations (AdsStation).
        /// </summary>
        static partial void GameInterval(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            for (int i = 0; i < stations.Length; i++)
            {
                var stop = Point(route, (int)stations[i].transform.position.z + 20).gameObject;
                if (i < stations.Length - 1) stop.AddComponent<StationStopPoint>();
                else stop.AddComponent<StopIntervalPoint>();
            }
            var timetable = Kit.Obj("Timetable").AddComponent<CheckpointManager>();
            timetable.SpawnerTrain = game.GetComponent<TrainSpawnManager>().spawners[0];
            timetable.ForwardDirection = true;
            timetable.sheludeOnStartGame = true;
            timetable.StationsStopTime = new List<int> { 0, 20, 20 };
            timetable.AdditionalTime = new List<int> { 14, 14, 14 };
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
    }
}
