using System.Linq;
using PELLATOR.Store;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The depot's trains: name, top speed, power, weight, passengers.</summary>
        static readonly (string name, float speed, float power, float weight, float people)[] DepotTrains =
        {
            ("81-717.5", 90f, 4f, 35f, 330f),
            ("81-720", 100f, 5f, 38f, 350f),
            ("AYG-27", 110f, 6f, 40f, 300f),
        };

        /// <summary>
        /// The garage (window "Depot" over the 3D depot "Garage"): the train list and arrows
        /// (TrainUISpawner), one model a train (TrainModelSpawner) with its lock: the first is free,
        /// the second is sold in the store, the third opens after rewarded videos. The garage
        /// buttons (TrainsManagerInterface), specs, repair, biography and sale badge sit beside.
        /// Play, shown only for a train that can run, closes the garage and opens the map, where the
        /// line is chosen; MainScreen/Depot opens the garage again and closes the map.
        /// </summary>
        static partial void MenuDepot(Transform canvas, Transform main)
        {
            // The 81-720 is appended to the store's nonconsumables at $1.99. Its id "train_81720"
            // must equal the idInApp given to that train's lock below.
            Store.nonconsumables = Store.nonconsumables.Concat(new[] { Kit.Item<PELLATORItemNonconsumable>("train_81720", "$1.99") }).ToArray();
            var depot = Kit.Ui("Depot", canvas).transform;
            depot.gameObject.AddComponent<SalesManager>();
            var info = Kit.Add<InfoTrainsData>(depot, "Info");
            Kit.Wire(Kit.Add<TrainStatistic>(depot, "Bars"));
            var ui = Kit.Add<TrainUISpawner>(depot, "List");
            ui.eventSelect = new TrainUISpawner.SelectTrainEvent();
            ui.Target = ui.transform;
            Kit.Button(depot, "Prev", ui.PrevTrain);
            Kit.Button(depot, "Next", ui.NextTrain);

            var shop = canvas.Find("Shop").GetComponent<ShopSubway>();
            var repair = Kit.Add<RepairManager>(depot, "Workshop");
            repair.TimerWindow = Kit.Ui("Timer", repair.transform, false);
            repair.TimerText = Kit.Label(repair.TimerWindow.transform, "Left");
            var map = canvas.Find("Map").gameObject;
            // Play hides the garage and shows the map. The Depot button on the main screen does
            // the reverse. Both use persistent listeners, so they are part of the button's wiring
            // like editor-made ones.
            var play = Kit.Button(depot, "Play", depot.gameObject.SetActive, false);
            UnityEventTools.AddBoolPersistentListener(play.onClick, map.SetActive, true);
            Trains.PlayButton = play.gameObject;
            var open = Kit.Button(main, "Depot", depot.gameObject.SetActive, true);
            UnityEventTools.AddBoolPersistentListener(open.onClick, map.SetActive, false);
            Trains.BuyButton = Kit.Button(depot, "Buy", shop.BuyTrain).gameObject;
            Trains.PriceText = Kit.Label(Trains.BuyButton.transform, "Price");
            Trains.LockedObject = Kit.Label(depot, "Locked", "Locked").gameObject;
            Trains.RepairButton = Kit.Button(depot, "Repair", repair.StartRepair).gameObject;

            var logo = Kit.Add<LogosTrains>(depot, "Logo");
            logo.MainIcn = logo.gameObject.AddComponent<Image>();
            // Icons TrainIcons/0 to TrainIcons/18, nineteen in all.
            logo.IcnTrains = Enumerable.Range(0, 19).Select(i => Resources.Load<Sprite>("TrainIcons/" + i)).ToArray();
            var bio = Kit.Add<BiographyManager>(depot, "Bio");
            var bioWindow = Kit.Ui("Window", bio.transform, false).transform;
            bio.BioBtn = Kit.Button(bio.transform, "Open", bioWindow.gameObject.SetActive, true).gameObject;
            Kit.Button(bioWindow, "Close", bioWindow.gameObject.SetActive, false);
            bio.FlagImages = new[] { Kit.Add<Image>(bioWindow, "Flag") };
            bio.PhotoImages = new[] { Kit.Add<Image>(bioWindow, "Photo1"), Kit.Add<Image>(bioWindow, "Photo2") };
            // Fields are set by name, so these strings must match BiographyManager's fields as
            // spelt there, "LenghtText" included.
            foreach (var f in new[] { "BioText", "PowerText", "LenghtText", "CapacityText", "WeightText" })
                Kit.Set(bio, f, Kit.Label(bioWindow, f));
            Kit.Wire(Kit.Add<LimitedActivator>(depot, "Sale"));

            var garage = Kit.Obj("Garage").AddComponent<TrainModelSpawner>();
            garage.PointSpawn = garage.transform;
            var background = Kit.Obj("Background", garage.transform).AddComponent<RandomizeTrains>();
            background.Train = new[] { Kit.Obj("Train1", background.transform).AddComponent<MeshRenderer>(), Kit.Obj("Train2", background.transform).AddComponent<MeshRenderer>() };
            foreach (var r in background.Train) r.sharedMaterial = new Material();
            background.Train1 = Enumerable.Range(0, 4).Select(i => Resources.Load<Texture2D>("Depot/Train1_" + i)).ToArray();
            background.Train2 = Enumerable.Range(0, 4).Select(i => Resources.Load<Texture2D>("Depot/Train2_" + i)).ToArray();

            ui.TrainPrefabs = new GameObject[3];
            garage.PrefabTrains = new GameObject[3];
            // Exactly three trains are built, so DepotTrains needs at least three entries. The
            // list tile and the 3D model of a train share its name and index.
            for (int i = 0; i < 3; i++)
            {
                var t = DepotTrains[i];
                var tile = Engine.NewPrefab(t.name);
                tile.AddComponent<RectTransform>();
                Kit.Wire(tile.AddComponent<MenuTrain>());
                var spec = tile.AddComponent<ParamsTrain>();
                spec.NameTrain = t.name; spec.MaxSpeed = t.speed; spec.MaxOutPut = t.power; spec.Weight = t.weight; spec.PeopleCapacity = t.people;
                // Pick passes the train's index to the list.
                Kit.Button(tile.transform, "Pick", ui.ClickTrain, i);
                ui.TrainPrefabs[i] = tile;

                var model = Engine.NewPrefab(t.name);
                Kit.Wire(model.AddComponent<MenuTrain>());
                var paint = model.AddComponent<ColorParams>();
                paint.NameTrain = t.name;
                // Locks by index: 0 is a TrainLocker marked free, 1 is locked behind the store
                // item, 2 is a TrainLocker that is not free and opens after rewarded videos.
                if (i == 0)
                    Colourable(paint);
                if (i == 1)
                    model.AddComponent<inAppLocker>().idInApp = "train_81720";
                else
                    model.AddComponent<TrainLocker>().FreeTrain = i == 0;
                if (i == 2)
                {
                    var videos = model.AddComponent<RewardSaleCostili>();
                    // Three videos open the third train, matching the "3 videos" price on its
                    // card.
                    videos.needRewards = 3;
                    var watch = Kit.Button(model.transform, "Watch", videos.GetReward);
                    watch.gameObject.AddComponent<Image>();
                    videos.rewardButtons.Add(watch);
                    videos.countRewardText.Add(Kit.Label(model.transform, "Watched"));
                    videos.noInetObjects.Add(Kit.Label(model.transform, "Offline", "No internet").gameObject);
                    var card = tile.AddComponent<uiTrainInfo>();
                    card.NameTrain = t.name;
                    card.Silver = "3 videos";
                    card.SilverPrice = Kit.Label(tile.transform, "Price");
                    card.Lock = Kit.Label(tile.transform, "Lock", "Locked").gameObject;
                    card.IconTrain = tile.AddComponent<Image>();
                    // The card's lists are empty arrays rather than null.
                    card.Access = new GameObject[0];
                    card.Locked = new GameObject[0];
                }
                var item = model.AddComponent<BioItem>();
                // Only the first two trains open a biography.
                item.BioEnable = i < 2;
                item.KeyBio = "Bio" + t.name;
                // Built from the table, so the 81-717.5 shows "4 MW", "330" and "35 t". The length
                // is "19 m" for every train.
                item.Power = t.power + " MW"; item.Lenght = "19 m"; item.Capacity = t.people.ToString(); item.Weight = t.weight + " t";
                item.Flags = new[] { Resources.Load<Sprite>("Flags/RU") };
                item.Photos = new[] { Resources.Load<Sprite>("Bio/" + t.name) };
                model.AddComponent<EventSenderEnable>().nameEventSender = "ClickTrainUp";
                garage.PrefabTrains[i] = model;
            }
            // The info panel's first train is the free one's list tile.
            info.FirstTrain = ui.TrainPrefabs[0];
            Kit.Wire(info);
        }
    }
}
