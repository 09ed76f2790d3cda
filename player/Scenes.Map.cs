/*
 * Sets out the map's six lines in parallel arrays and registers the loading screen plus one game
 * scene per line. It also builds the map menu, which has line points, per-line station info, an
 * info panel with play, lock and buy panels, and two run set-up windows. Each scene key "game" + i
 * matches the IdScene stored on line i's map point and the scene name set on its Go button.
 * MenuMap uses RunSetup and Starting to build the two set-up windows the same way. It then wires
 * every opener to hide the line points and arrows, and every Close to show them again.
 */
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The map's lines, in MapController's order: line i plays scene "game" + i; line 4 is the paid route, line 5 is coming soon.</summary>
        static readonly string[] LineKeys = { "line_green", "line_blue", "line_red", "line_purple", "line_yellow", "line_orange" };
        static readonly int[] LineLevels = { 1, 1, 2, 3, 1, 5 };
        static readonly int[] LineKm = { 7, 8, 9, 14, 10, 6 };
        static readonly int[] LineTraffic = { 60, 70, 90, 130, 80, 0 };
        static readonly string[][] LineStations =
        {
            new[] { "st_park", "st_square", "st_river" },
            new[] { "st_bridge", "st_harbour", "st_airport" },
            new[] { "st_university", "st_library", "st_theatre" },
            new[] { "st_market", "st_stadium", "st_factory", "st_garden" },
            new[] { "st_oldtown", "st_castle", "st_lake" },
            new[] { "st_north", "st_south" },
        };

        /// <summary>
        /// The loading screen (CustomLevelLoader, DelayLoad, LoadProgressBar, InterfaceBundle) and the
        /// scene of each line that it loads.
        /// </summary>
        static partial void RegisterLoading()
        {
            // The loading screen is registered as "loadingAsset".
            Engine.RegisterScene("loadingAsset", Loading);
            for (int i = 0; i < LineKeys.Length; i++)
            {
                // This registers "game0" to "game5". Every one builds the same scene through
                // GameForLine, so a line is identified only by the scene name that is loaded.
                string line = "game" + i;
                Engine.RegisterScene(line, GameForLine);
            }
        }

        /// <summary>A line's game scene: the game scene, which unloads the line's asset when it ends.</summary>
        static void GameForLine()
        {
            Game();
            // The UnloadAsset object is added after the full game scene has been built.
            Kit.Obj("UnloadAsset").AddComponent<UnloadAsset>();
        }

        static void Loading()
        {
            Common();
            Kit.Obj("BundleContainer").AddComponent<BundleContainer>();
            var loader = Kit.Obj("Loader").AddComponent<CustomLevelLoader>();
            loader.gameObject.AddComponent<DelayLoad>().loader = loader;
            var canvas = Kit.Ui("Canvas");
            canvas.AddComponent<Canvas>();
            var bundle = canvas.AddComponent<InterfaceBundle>();
            var usual = Kit.Ui("UsualLoad", canvas.transform);
            Kit.Set(bundle, "UsualLoad", usual);
            var bar = usual.AddComponent<LoadProgressBar>();
            bar.loadIm = Kit.Add<Image>(usual.transform, "Bar");
            // The progress bar's fill starts empty.
            bar.loadIm.fillAmount = 0f;
            Kit.Wire(bar);
            canvas.AddComponent<InAppSubway>();
            Kit.Button(usual.transform, "RemoveAds", bar.RemoveAds);
            var error = Kit.Ui("ErrorWindow", canvas.transform, false);
            Kit.Set(bundle, "ErrorWindow", error);
            // The error label starts with a fixed prefix text.
            Kit.Set(bundle, "ErrorCode", Kit.Label(error.transform, "ErrorCode", "Could not load the line: "));
            Kit.Set(bundle, "DownloadObject", Kit.Ui("DownloadObject", canvas.transform, false));
            Kit.Wire(bundle);
        }

        /// <summary>
        /// The line map (MapController) that the depot's Play opens, raising "PlayBtn" (the menu moves
        /// from the train to the line): the line points, each line's route with its stations, the
        /// line's info with its play, lock and buy panels, and the two set-up windows before a run:
        /// MapController's (Mode) and PreGameWindow's, which a line point's Go opens (itemSimpleLine,
        /// SimpleLineSelector). A set-up window covers the line points and arrows: the buttons that
        /// open one hide them, its Close shows them again.
        /// </summary>
        static partial void MenuMap(Transform canvas, Transform main)
        {
            canvas.gameObject.AddComponent<MenuController>();
            var map = Kit.Ui("Map", canvas, false).AddComponent<MapController>();
            // Enabling the map raises the "PlayBtn" event.
            map.gameObject.AddComponent<EventSenderEnable>().nameEventSender = "PlayBtn";
            // The buy panel's price labels below are built from these gold and silver prices, so
            // they must be set first.
            map.PriceMapGold = 100;
            map.PriceMapSilver = 5000;
            map.PriceGoldToken = 10;
            map.PriceSilverToken = 50;
            // behind starts with the Prev and Next arrows, and each line point is added to it in
            // the loop. openers collects the buttons that open a set-up window.
            var behind = new List<GameObject> { Kit.Button(map.transform, "Prev", map.PrevMap).gameObject, Kit.Button(map.transform, "Next", map.NextMap).gameObject };
            var openers = new List<Button>();
            var linesData = Kit.Wire(Kit.Ui("LinesData", map.transform).AddComponent<LinesData>());
            var station = Kit.Wire(Kit.Ui("Station", map.transform).AddComponent<StationInterface>());

            var pre = Kit.Ui("PreGame", map.transform, false).AddComponent<PreGameWindow>();
            pre.gameObject.AddComponent<IntervalAds>();
            // RunSetup creates the "Driver" button without an action. This window then finds that
            // button by name and adds SetCharacterMode(0), followed by StartPreGameAnimation.
            pre.CurrentStationDeparture = RunSetup(pre.transform, pre.SelectStationPassenger, pre.TryPayGold, pre.TryPaySilver);
            UnityEventTools.AddIntPersistentListener(pre.transform.Find("Driver").GetComponent<Button>().onClick, pre.SetCharacterMode, 0);
            UnityEventTools.AddPersistentListener(pre.transform.Find("Driver").GetComponent<Button>().onClick, pre.StartPreGameAnimation);
            pre.PreGameAnimation = Starting(pre.transform, pre, "StartGame");

            int n = LineKeys.Length;
            map.LinesUI = new GameObject[n];
            map.LinesInfo = new LineInfoMenu[n];
            map.TweenLinePoint = new TweenScale[n];
            map.LinesTween = new Transform[n];
            map.ActiveLines = new GameObject[n - 1];
            map.NonActiveLines = new GameObject[n - 1];
            var points = new itemLineInterface[n];
            for (int i = 0; i < n; i++)
            {
                var route = Kit.Ui("Route" + i, map.transform, false);
                var info = route.AddComponent<LineInfoMenu>();
                info.NameLineKey = LineKeys[i];
                info.TargetLevel = LineLevels[i];
                info.LenghtLine = LineKm[i];
                info.PassangersTraffic = LineTraffic[i];
                info.NameStations = LineStations[i];
                info.NumStations = LineStations[i].Length;
                // Two photo slots are created but not filled here.
                info.PhotosStation = new Sprite[2];
                info.Stations = new StationInfoMenu[info.NumStations];
                for (int s = 0; s < info.NumStations; s++)
                {
                    var st = Kit.Ui("Station" + s, route.transform).AddComponent<StationInfoMenu>();
                    st.NameStation = LineStations[i][s];
                    // The opening year is computed from the indices: 10 years later for each line
                    // and 1 for each station.
                    st.DateBirthday = (1935 + 10 * i + s).ToString();
                    // Depth rises by 5 m per station; for example, station 2 gives "30 m".
                    st.LenghtDeep = (20 + 5 * s) + " m";
                    st.NumPlatforms = "1";
                    st.MainInterface = station;
                    // Tapping a station calls its SetInfo, which is linked to the shared Station
                    // panel.
                    UnityEventTools.AddPersistentListener(st.gameObject.AddComponent<Button>().onClick, st.SetInfo);
                    info.Stations[s] = st;
                }
                map.LinesUI[i] = route;
                map.LinesInfo[i] = info;
                map.LinesTween[i] = route.transform;

                var point = Kit.Button(map.transform, "Line" + i, map.ManualSelect, i);
                if (i < 4) UnityEventTools.AddIntPersistentListener(point.onClick, linesData.SetLineData, i);
                var tween = point.gameObject.AddComponent<TweenScale>();
                tween.to = Vector3.one * 1.3f;
                tween.duration = 0.3f;
                map.TweenLinePoint[i] = tween;
                behind.Add(point.gameObject);
                // The point's LineData records the scene "game" + i, the required level and the
                // station keys.
                points[i] = point.gameObject.AddComponent<itemLineInterface>();
                points[i].PointScaleMap = tween;
                points[i].DataLine = new LineData { IdScene = "game" + i, TargetLevel = LineLevels[i] };
                points[i].DataLine.KeysStations.AddRange(LineStations[i]);
                points[i].UnlockLogoMap = Kit.Label(point.transform, "Open", "Open").gameObject;
                points[i].LockLogoMap = Kit.Label(point.transform, "Locked", "Locked").gameObject;
                if (i > 0)
                {
                    map.ActiveLines[i - 1] = points[i].UnlockLogoMap;
                    map.NonActiveLines[i - 1] = points[i].LockLogoMap;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                var go = Kit.Button(points[i].UnlockLogoMap.transform, "Go", pre.gameObject.SetActive, true);
                var simple = go.gameObject.AddComponent<itemSimpleLine>();
                // itemSimpleLine receives all six line points and is told which one it belongs to.
                simple.itemsMap.AddRange(points);
                Kit.Set(simple, "currentLine", i);
                var selector = go.gameObject.AddComponent<SimpleLineSelector>();
                // The scene name and line info are set by string member name through Kit.Set.
                Kit.Set(selector, "nameScene", "game" + i);
                Kit.Set(selector, "DataLine", map.LinesInfo[i]);
                UnityEventTools.AddPersistentListener(go.onClick, simple.LaunchSelectedLine);
                UnityEventTools.AddPersistentListener(go.onClick, selector.SelectGame);
                openers.Add(go);
            }

            var lineInfo = Kit.Ui("Info", map.transform);
            map.InfoLineObject = lineInfo;
            map.PhotosLine = new[] { Kit.Add<Image>(lineInfo.transform, "Photo1"), Kit.Add<Image>(lineInfo.transform, "Photo2") };
            map.AccessContainer = Kit.Ui("Access", lineInfo.transform);
            var mode = Kit.Ui("Mode", map.transform, false);
            // Play calls SetLineStations and then shows the Mode set-up window.
            var play = Kit.Button(map.AccessContainer.transform, "Play", map.SetLineStations);
            UnityEventTools.AddBoolPersistentListener(play.onClick, mode.SetActive, true);
            map.AccessButton = play.gameObject;
            openers.Add(play);
            map.LockContent = Kit.Ui("Lock", lineInfo.transform);
            map.LockText = Kit.Label(map.LockContent.transform, "LockText");
            map.BuyRoutePanel = Kit.Ui("BuyRoute", lineInfo.transform);
            Kit.Label(Kit.Button(map.BuyRoutePanel.transform, "BuyGold", map.BuyGold).transform, "Price", map.PriceMapGold + " gold");
            Kit.Label(Kit.Button(map.BuyRoutePanel.transform, "BuySilver", map.BuySilver).transform, "Price", map.PriceMapSilver + " silver");
            map.ComingSoon = Kit.Label(map.transform, "ComingSoon", "Coming soon").gameObject;

            // The Mode window repeats the PreGame window's build. Its Driver button runs
            // SetMode(true) and then StartPreGameAnimation, and its Gold and Silver token buttons
            // are looked up by the names RunSetup gave them.
            map.CurrentStationDeparture = RunSetup(mode.transform, map.SelectStationPassenger, map.TryPaidGoldPassanger, map.TryPaidSilverPassanger);
            UnityEventTools.AddBoolPersistentListener(mode.transform.Find("Driver").GetComponent<Button>().onClick, map.SetMode, true);
            UnityEventTools.AddPersistentListener(mode.transform.Find("Driver").GetComponent<Button>().onClick, map.StartPreGameAnimation);
            map.GoldPayPassanger = mode.transform.Find("Gold").gameObject;
            map.SilverPayPassanger = mode.transform.Find("Silver").gameObject;
            map.PreGameAnimation = Starting(mode.transform, map, "StartGame");
            map.CurrentLine = map.LinesInfo[0];
            // The objects in behind are 2 arrows plus 6 line points, and the openers are 4 Go
            // buttons plus Play. That gives 8 × 5 = 40 hide listeners. Each window's Close gets 8
            // show listeners, 16 in all.
            foreach (var g in behind)
            {
                foreach (var opener in openers)
                    UnityEventTools.AddBoolPersistentListener(opener.onClick, g.SetActive, false);
                foreach (var window in new[] { pre.transform, mode.transform })
                    UnityEventTools.AddBoolPersistentListener(window.Find("Close").GetComponent<Button>().onClick, g.SetActive, true);
            }
            Kit.Wire(map);
        }

        /// <summary>A run's set-up window: Close, the departure station with its arrows, Driver, and the gold and silver passenger tokens (each shakes when refused).</summary>
        static Text RunSetup(Transform window, UnityAction<bool> station, UnityAction gold, UnityAction silver)
        {
            // Close hides its own window. PrevStation passes false and NextStation passes true to
            // the station action.
            Kit.Button(window, "Close", window.gameObject.SetActive, false);
            Kit.Button(window, "PrevStation", station, false);
            Kit.Button(window, "NextStation", station, true);
            Kit.Button(window, "Driver", null);
            // Each token button gets a disabled shake tween that starts from 1.2× scale.
            foreach (var pay in new[] { Kit.Button(window, "Gold", gold), Kit.Button(window, "Silver", silver) })
            {
                var shake = pay.gameObject.AddComponent<TweenScale>();
                shake.from = Vector3.one * 1.2f;
                shake.duration = 0.3f;
                shake.enabled = false;
            }
            // The returned Departure label becomes the window's CurrentStationDeparture.
            return Kit.Label(window, "Departure");
        }

        /// <summary>The animation before a run; when it ends it calls the window's StartGame, as its inspector event does.</summary>
        static GameObject Starting(Transform window, MonoBehaviour target, string method)
        {
            // The "Departure!" label starts hidden and scales up from 0.8×.
            var starting = Kit.Label(window, "Starting", "Departure!").gameObject;
            starting.SetActive(false);
            var tween = starting.AddComponent<TweenScale>();
            tween.from = Vector3.one * 0.8f;
            // The method is named by string, so the target must have a method with that name, such
            // as StartGame.
            tween.onFinished.Add(new EventDelegate(target, method));
            return starting;
        }
    }
}
