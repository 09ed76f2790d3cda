using System.Linq;
using PELLATOR.Store;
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
        /// Play closes the garage for the start screen, where the line is chosen; MainScreen/Depot
        /// opens it again. Then the older depot screens (MenuOldDepot).
        /// </summary>
        static partial void MenuDepot(Transform canvas, Transform main)
        {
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
            Trains.PlayButton = Kit.Button(depot, "Play", depot.gameObject.SetActive, false).gameObject;
            Kit.Button(main, "Depot", depot.gameObject.SetActive, true);
            Trains.BuyButton = Kit.Button(depot, "Buy", shop.BuyTrain).gameObject;
            Trains.PriceText = Kit.Label(Trains.BuyButton.transform, "Price");
            Trains.LockedObject = Kit.Label(depot, "Locked", "Locked").gameObject;
            Trains.RepairButton = Kit.Button(depot, "Repair", repair.StartRepair).gameObject;

            var logo = Kit.Add<LogosTrains>(depot, "Logo");
            logo.MainIcn = logo.gameObject.AddComponent<Image>();
            logo.IcnTrains = Enumerable.Range(0, 19).Select(i => Resources.Load<Sprite>("TrainIcons/" + i)).ToArray();
            var bio = Kit.Add<BiographyManager>(depot, "Bio");
            var bioWindow = Kit.Ui("Window", bio.transform, false).transform;
            bio.BioBtn = Kit.Button(bio.transform, "Open", bioWindow.gameObject.SetActive, true).gameObject;
            Kit.Button(bioWindow, "Close", bioWindow.gameObject.SetActive, false);
            bio.FlagImages = new[] { Kit.Add<Image>(bioWindow, "Flag") };
            bio.PhotoImages = new[] { Kit.Add<Image>(bioWindow, "Photo1"), Kit.Add<Image>(bioWindow, "Photo2") };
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
            for (int i = 0; i < 3; i++)
            {
                var t = DepotTrains[i];
                var tile = Engine.NewPrefab(t.name);
                tile.AddComponent<RectTransform>();
                Kit.Wire(tile.AddComponent<MenuTrain>());
                var spec = tile.AddComponent<ParamsTrain>();
                spec.NameTrain = t.name; spec.MaxSpeed = t.speed; spec.MaxOutPut = t.power; spec.Weight = t.weight; spec.PeopleCapacity = t.people;
                Kit.Button(tile.transform, "Pick", ui.ClickTrain, i);
                ui.TrainPrefabs[i] = tile;

                var model = Engine.NewPrefab(t.name);
                Kit.Wire(model.AddComponent<MenuTrain>());
                var paint = model.AddComponent<ColorParams>();
                paint.NameTrain = t.name;
                if (i == 0)
                    Colourable(paint);
                if (i == 1)
                    model.AddComponent<inAppLocker>().idInApp = "train_81720";
                else
                    model.AddComponent<TrainLocker>().FreeTrain = i == 0;
                if (i == 2)
                {
                    var videos = model.AddComponent<RewardSaleCostili>();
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
                    card.Access = new GameObject[0];
                    card.Locked = new GameObject[0];
                }
                var item = model.AddComponent<BioItem>();
                item.BioEnable = i < 2;
                item.KeyBio = "Bio" + t.name;
                item.Power = t.power + " MW"; item.Lenght = "19 m"; item.Capacity = t.people.ToString(); item.Weight = t.weight + " t";
                item.Flags = new[] { Resources.Load<Sprite>("Flags/RU") };
                item.Photos = new[] { Resources.Load<Sprite>("Bio/" + t.name) };
                model.AddComponent<EventSenderEnable>().nameEventSender = "ClickTrainUp";
                garage.PrefabTrains[i] = model;
            }
            info.FirstTrain = ui.TrainPrefabs[0];
            Kit.Wire(info);
            MenuOldDepot(canvas, main);
        }

        /// <summary>
        /// The older depot screens on one DepoController, which sells trains and lines for
        /// experience. NewMainMenu leads from its own start screen to its garage and lines
        /// ("Classic"); the NGUI MainMenu does the same on its own panels ("Depo"), where
        /// DepoInterface's arrows step through the trains and its counter shows the experience.
        /// </summary>
        static void MenuOldDepot(Transform canvas, Transform main)
        {
            var panels = Kit.Ui("Depo", canvas).transform;
            var depo = panels.gameObject.AddComponent<DepoController>();
            depo.textureMode = true;
            depo.trainPrices = new[] { 0, 1500, 4000 };
            depo.levelPrices = new[] { 0, 1000, 2500 };
            depo.trainTextures = DepotTrains.Select(t => Resources.Load<Texture2D>("Depot/" + t.name)).ToArray();
            depo.levelTextures = Enumerable.Range(1, 3).Select(i => Resources.Load<Texture2D>("Depot/Line" + i)).ToArray();
            var menu = panels.gameObject.AddComponent<MainMenu>();
            var arrows = panels.gameObject.AddComponent<DepoInterface>();
            menu.startScreen = Kit.Add<UIWidget>(panels, "Start");
            menu.garage = Kit.Add<UIWidget>(panels, "Garage");
            menu.map = Kit.Add<UIWidget>(panels, "Lines");
            menu.loading = Kit.Add<UIWidget>(panels, "Loading");
            depo.trainTextureHolder = Kit.Add<UITexture>(menu.garage.transform, "Train");
            depo.levelImageHolder = Kit.Add<UITexture>(menu.map.transform, "Line");
            menu.garageButtons = Enumerable.Range(0, 3).Select(i => NButton(menu.garage.transform, "Train" + (i + 1), menu, "ChooseTrain" + i)).ToArray();
            menu.mapButtons = Enumerable.Range(0, 3).Select(i => NButton(menu.map.transform, "Line" + (i + 1), menu, "ChooseLevel" + i)).ToArray();
            NButton(menu.garage.transform, "Left", arrows, "OnLeftButtonClick");
            NButton(menu.garage.transform, "Right", arrows, "OnRightButtonClick");
            arrows.money = Kit.Add<UILabel>(panels, "Exp").gameObject;
            menu.buyButton = NButton(panels, "Buy", menu, "BuyButton").gameObject.AddComponent<UIWidget>();
            menu.buyLabel = Kit.Add<LocalizedUILabel>(menu.buyButton.transform, "Price");
            menu.playButton = NButton(panels, "Play", menu, "PlayButton").gameObject.AddComponent<UIWidget>();
            NButton(panels, "Back", menu, "BackButton");
            NButton(main, "Depo", menu, "PlayButton");
            arrows.buyButton = menu.buyButton.gameObject;
            arrows.playButton = menu.playButton.gameObject;
            arrows.levelChooserWidget = menu.map.gameObject;

            var classic = Kit.Ui("Classic", canvas).AddComponent<NewMainMenu>();
            classic.startScreen = Kit.Ui("Start", classic.transform);
            classic.garageScreen = Kit.Ui("Garage", classic.transform);
            classic.mapScreen = Kit.Ui("Lines", classic.transform);
            classic.trains = DepotTrains.Select((t, i) => Kit.Label(classic.garageScreen.transform, "Model" + (i + 1), t.name).gameObject).ToArray();
            classic.maps = Enumerable.Range(1, 3).Select(i => Kit.Label(classic.mapScreen.transform, "Map" + i, "Line " + i).gameObject).ToArray();
            for (int i = 0; i < 3; i++)
            {
                Kit.Button(classic.garageScreen.transform, "Train" + (i + 1), classic.EnableTrain, i);
                Kit.Button(classic.mapScreen.transform, "Line" + (i + 1), classic.EnableMap, i);
            }
            classic.play = Kit.Button(classic.transform, "Play", classic.Play).gameObject;
            classic.buy = Kit.Button(classic.transform, "Buy", classic.Buy).gameObject;
            classic.buyText = Kit.Label(classic.buy.transform, "Price");
            Kit.Button(main, "Classic", classic.OnStartGame);
        }

        /// <summary>An NGUI button that calls the target's method.</summary>
        static UIButton NButton(Transform parent, string name, MonoBehaviour target, string method)
        {
            var b = Kit.Add<UIButton>(parent, name);
            b.onClick.Add(new EventDelegate(target, method));
            return b;
        }
    }
}
