/*
 * Builds the menu's statistics, news, goods, palette and paint screens in code, creating UI
 * objects under the canvas or the start screen and filling component fields directly or through
 * Kit.Set by field name. Window gives Stats, Goods and Paint the same pattern: a hidden window, an
 * opening button on the start screen and a Close button inside. Charts builds one set of seven day
 * bars that GraphsManager, ItemData and RepostManager share through the same arrays and objects,
 * plus a second seven-day layout for sharing. Buttons are wired with persistent listeners, and
 * where two are added to one button, both run on the same tap.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The seven-day charts with their share layout, the news board, the cabin goods, the
        /// train palette and the custom paint window.
        /// </summary>
        static partial void MenuStats(Transform canvas, Transform main)
        {
            Kit.Obj("DataGraph").AddComponent<DataGraphManager>();
            Charts(canvas, main);
            News(main);
            Goods(canvas, main);
            Palette(canvas);
            Paint(canvas, main);
        }

        /// <summary>A window under the canvas, opened from the start screen and closed by its own button.</summary>
        static Transform Window(Transform canvas, Transform main, string name)
        {
            // The window is created with false, while the opening button on main is named name +
            // "Button" and calls SetActive(true); Close calls SetActive(false).
            var w = Kit.Ui(name, canvas, false);
            Kit.Button(main, name + "Button", w.SetActive, true);
            Kit.Button(w.transform, "Close", w.SetActive, false);
            return w.transform;
        }

        /// <summary>
        /// Statistics, opened on its charts page with the tab last chosen: tabs for mood, trips and
        /// tickets (CursorAnimate), seven bars (ItemData) with their dates (GraphsManager), the share
        /// button and the layout RepostManager copies the trips chart into, and TestGraph's sample week.
        /// </summary>
        static void Charts(Transform canvas, Transform main)
        {
            // The opening button this creates is "StatsButton", which the start screen's Find
            // below relies on.
            var w = Window(canvas, main, "Stats");
            var graphs = w.gameObject.AddComponent<GraphsManager>();
            var cursor = w.gameObject.AddComponent<CursorAnimate>();
            var repost = w.gameObject.AddComponent<RepostManager>();
            w.gameObject.AddComponent<ShareActivator>();
            var test = w.gameObject.AddComponent<TestGraph>();
            // Each array has one value per day, in the order of the bars' Day index 0 to 6.
            test.AddMoodDay = new float[] { 80, 95, 60, 0, 70, 100, 50 };
            test.AddTripsDay = new float[] { 3, 5, 2, 0, 4, 8, 1 };
            test.AddTicketsDay = new float[] { 40, 75, 20, 0, 55, 90, 10 };

            // Argument 1 picks the second entry of Pages, ChartsPage, whenever the window is
            // opened from the start screen.
            UnityEventTools.AddIntPersistentListener(main.Find("StatsButton").GetComponent<Button>().onClick, cursor.OpenPage, 1);
            cursor.Pages = new[] { Kit.Label(w, "StatisticPage", "Statistic"), Kit.Label(w, "ChartsPage", "Charts") };
            string[] tabs = { "Mood", "Trips", "Tickets" };
            cursor.Labels = new Text[3];
            // The active tab colour is the same orange the trips bars use.
            cursor.Active = new Color32(255, 165, 0, 255);
            cursor.NonActive = Color.white;
            for (int i = 0; i < 3; i++)
            {
                // The tab index goes to ClickCursor: 0 Mood, 1 Trips, 2 Tickets, matching
                // Labels[i].
                var tab = Kit.Button(w, tabs[i], cursor.ClickCursor, i);
                cursor.Labels[i] = tab.gameObject.AddComponent<Text>();
                cursor.Labels[i].text = tabs[i];
            }
            cursor.Mood = cursor.Labels[0].transform;
            cursor.Trips = cursor.Labels[1].transform;
            cursor.Ticket = cursor.Labels[2].transform;
            Kit.Button(w, "Prev", cursor.PrevSubPage);
            Kit.Button(w, "Next", cursor.NextSubPage);
            // The cursor tween starts disabled, lasts 0.3, and is first aimed at the Trips label.
            cursor.tweenItem = Kit.Add<TweenTransform>(w, "Cursor");
            cursor.tweenItem.enabled = false;
            cursor.tweenItem.duration = 0.3f;
            cursor.tweenItem.to = cursor.Trips;

            graphs.MoodContainer = new[] { Kit.Label(w, "MoodTitle", "Passengers' mood").gameObject };
            graphs.TripsContainer = new[] { Kit.Label(w, "TripsTitle", "Trips").gameObject };
            graphs.TicketsContainer = new[] { Kit.Label(w, "TicketsTitle", "Tickets sold").gameObject };
            // One Text serves both components, so a maximum shown by the graphs is the same object
            // the repost layout reads.
            graphs.MaxGraph = repost.InputMax = Kit.Label(w, "Max");
            graphs.Sliders = new GameObject[7];
            // The two fields hold one array, so filling graphs.Dates[i] in the loop also fills
            // repost.InputDates[i].
            graphs.Dates = repost.InputDates = new Text[7];
            repost.InputTrips = new Slider[7];
            repost.InputHandleData = new Text[7];
            var bars = Kit.Ui("Bars", w).transform;
            for (int i = 0; i < 7; i++)
            {
                var bar = Kit.Add<ItemData>(bars, "Day" + i);
                bar.Day = i;
                // Each bar's slider and value label are the same objects RepostManager reads as
                // its input for that day.
                bar.SliderData = repost.InputTrips[i] = bar.gameObject.AddComponent<Slider>();
                bar.HandleData = repost.InputHandleData[i] = Kit.Label(bar.transform, "Value");
                graphs.Dates[i] = Kit.Label(bar.transform, "Date");
                bar.HandleColor = Kit.Add<Image>(bar.transform, "Handle");
                bar.MoodColor = new Color32(80, 200, 120, 255);
                bar.TripsColor = new Color32(255, 165, 0, 255);
                bar.TicketColor = new Color32(70, 130, 255, 255);
                graphs.Sliders[i] = bar.gameObject;
            }

            // Share calls SetData with false; the layout below is a separate seven-day copy with
            // its own sliders, values and dates.
            repost.RepostBtn = Kit.Button(w, "Share", repost.SetData, false).gameObject;
            var layout = Kit.Ui("Repost", w).transform;
            repost.RepostDates = new Text[7];
            repost.RepostTrips = new Slider[7];
            repost.RepostHandleData = new Text[7];
            for (int i = 0; i < 7; i++)
            {
                repost.RepostTrips[i] = Kit.Add<Slider>(layout, "Day" + i);
                repost.RepostHandleData[i] = Kit.Label(repost.RepostTrips[i].transform, "Value");
                repost.RepostDates[i] = Kit.Label(repost.RepostTrips[i].transform, "Date");
            }
            repost.RepostMax = Kit.Label(layout, "Max");
            repost.TotalTrips = Kit.Label(layout, "Total");
            repost.Pers_Images = new[] { Kit.Ui("Driver", layout) };
        }

        /// <summary>The news board of the start screen: each item rated like or dislike, the badge lit while one is unrated.</summary>
        static void News(Transform main)
        {
            // The "!" label is the badge NewsManager shows or hides.
            var news = Kit.Ui("News", main).AddComponent<NewsManager>();
            news.Notification = Kit.Label(news.transform, "Badge", "!").gameObject;
            string[] texts = { "New line: the Circle line is open", "Winter has come to the metro" };
            news.Items = new NewsItem[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                var item = news.Items[i] = Kit.Add<NewsItem>(news.transform, "Item" + (i + 1));
                // News ids are "1" and "2", one more than the index.
                item.idNews = (i + 1).ToString();
                Kit.Label(item.transform, "Text", texts[i]);
                item.Like = Kit.Label(item.transform, "Liked", "You like it").gameObject;
                item.Dislike = Kit.Label(item.transform, "Disliked", "You don't like it").gameObject;
                // Each item gets Like and Dislike buttons; each calls Rate with its flag and then
                // also news.UpdateInfo, so the board is refreshed after the rating.
                foreach (bool like in new[] { true, false })
                    UnityEventTools.AddPersistentListener(Kit.Button(item.transform, like ? "Like" : "Dislike", item.Rate, like).onClick, news.UpdateInfo);
            }
        }

        /// <summary>Cabin goods: each one chosen for the cabin (InterfaceGoods.SetGoods), Clear takes it out.</summary>
        static void Goods(Transform canvas, Transform main)
        {
            var w = Window(canvas, main, "Goods");
            // Each row holds an id and the name shown; with these rows, tile 0 is "cup".
            string[,] goods = { { "cup", "Coffee cup" }, { "icon", "Icon" }, { "flowers", "Flowers" } };
            InterfaceGoods first = null;
            for (int i = 0; i < goods.GetLength(0); i++)
            {
                var item = Kit.Add<InterfaceGoods>(w, goods[i, 0]);
                // The id is written into a new GoodsObject by field name.
                item.DataGoods = Kit.Set(ScriptableObject.CreateInstance<GoodsObject>(), "id", goods[i, 0]);
                Kit.Label(item.transform, "Name", goods[i, 1]);
                item.Install = Kit.Label(item.transform, "Installed", "In the cabin").gameObject;
                item.Remove = Kit.Button(item.transform, "Choose", item.SetGoods).gameObject;
                // first keeps the first tile built.
                first = first ?? item;
            }
            // Clear calls Reset on the first tile only; with no rows first stays null and this
            // line throws.
            Kit.Button(w, "Clear", first.Reset);
        }

        /// <summary>
        /// The palette (ColorManager): first under the canvas, so it is awake before any train
        /// shown in the menu. The depot's trains carry their ColorParams (Colourable).
        /// </summary>
        static void Palette(Transform canvas)
        {
            var colors = Kit.Ui("Colors", canvas);
            colors.transform.SetAsFirstSibling();
            var manager = colors.AddComponent<ColorManager>();
            // The palette gets a new, empty ColorSelect event of its own.
            manager.EventColor = new ColorManager.ColorSelect();
            manager.ColorContainer = Kit.Ui("Palette", colors.transform, false);
            manager.ColorParticle = Kit.Ui("Dust", colors.transform, false);
            manager.ColorParticle.AddComponent<ParticleSystem>();
            string[] names = { "Red", "Blue", "Green", "White" };
            manager.ColorButtons = new Image[names.Length];
            manager.CurrentColor = new Image[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // The button's index i goes to SelectColor, and ColorButtons[i] and
                // CurrentColor[i] belong to that same button.
                var button = Kit.Button(manager.ColorContainer.transform, names[i], manager.SelectColor, i);
                manager.ColorButtons[i] = button.gameObject.AddComponent<Image>();
                manager.CurrentColor[i] = Kit.Add<Image>(button.transform, "Current");
            }
        }

        /// <summary>A depot train that the palette paints: its body skins, one a palette colour.</summary>
        static void Colourable(ColorParams train)
        {
            train.ColoredTrain = true;
            // Slot 1 is the "Body" material in the two-entry array below.
            train.NumSlot = 1;
            train.MeshTrain = train.gameObject.AddComponent<MeshRenderer>();
            train.MeshTrain.sharedMaterials = new[] { new Material { name = "Cabin" }, new Material { name = "Body" } };
            // The four interface colours and textures follow the palette's Red, Blue, Green, White
            // order; a train named "Train1" gets textures "Train1_Red" to "Train1_White".
            train.ColorsInterface = new Color32[] { new Color32(200, 30, 30, 255), new Color32(30, 90, 200, 255), new Color32(40, 160, 60, 255), new Color32(230, 230, 230, 255) };
            train.TrainTextures = new[] { "Red", "Blue", "Green", "White" }.Select(c => (Texture)new Texture2D(4, 4) { name = train.NameTrain + "_" + c }).ToArray();
        }

        /// <summary>
        /// Custom paint: colour slots, masks, the picker for the main and the line colour, Save
        /// (ColorChangerView, ColorChangerController, TrainColor), and the photo mode that shares
        /// a screenshot of the train (TrainColorShare).
        /// </summary>
        static void Paint(Transform canvas, Transform main)
        {
            var w = Window(canvas, main, "Paint");
            var controller = w.gameObject.AddComponent<ColorChangerController>();
            var view = w.gameObject.AddComponent<ColorChangerView>();
            var train = Kit.Obj("Train", w).AddComponent<TrainColor>();
            // ExteriorMaterial is set by field name, while the other TrainColor fields are set
            // directly.
            Kit.Set(train, "ExteriorMaterial", new Material { name = "Exterior" });
            train.trainName = "Train1";
            // Two mask lines, each pairing a livery texture with its mask: "Livery0" with "Mask0",
            // "Livery1" with "Mask1".
            train.masks = new TrainColor.MaskLine[2];
            for (int i = 0; i < 2; i++)
                train.masks[i] = new TrainColor.MaskLine { texture = new Texture2D(4, 4) { name = "Livery" + i }, mask = new Texture2D(4, 4) { name = "Mask" + i } };
            train.defaultMaterial = new TrainColor.TrainMaterial { baseColor = Color.white, lineColor = Color.blue };
            controller.trainColor = train;

            var controls = Kit.Ui("Controls", w).transform;
            view.colorPicker = Kit.Add<CUIColorPicker>(controls, "Picker");
            // These buttons get no action here; the view only receives them by field name.
            Kit.Set(view, "buttonMainColor", Kit.Button(controls, "MainColor", null));
            Kit.Set(view, "buttonLineColor", Kit.Button(controls, "LineColor", null));
            Kit.Set(view, "buttonSave", Kit.Button(controls, "Save", null));
            var slots = new List<Button>();
            var masks = new List<Button>();
            // Three slots, each with an Image and "Main" and "Line" child images, plus one mask
            // button per slot; the two lists are passed in slot order.
            for (int i = 0; i < 3; i++)
            {
                var slot = Kit.Button(controls, "Slot" + i, null);
                slot.gameObject.AddComponent<Image>();
                Kit.Add<Image>(slot.transform, "Main");
                Kit.Add<Image>(slot.transform, "Line");
                slots.Add(slot);
                masks.Add(Kit.Button(controls, "Mask" + i, null));
            }
            Kit.Set(view, "buttonSlots", slots);
            Kit.Set(view, "buttonsMask", masks);

            // The photo panel starts hidden and opens from PhotoButton.
            var photo = Kit.Ui("Photo", w, false).AddComponent<TrainColorShare>();
            Kit.Button(w, "PhotoButton", photo.Show);
            // The hidden Logo goes in enabledObj; the paint controls and the Shoot and Back
            // buttons go in disabledObj.
            photo.enabledObj.Add(Kit.Add<Image>(photo.transform, "Logo", false).gameObject);
            photo.disabledObj.Add(controls.gameObject);
            photo.disabledObj.Add(Kit.Button(photo.transform, "Shoot", photo.Share).gameObject);
            photo.disabledObj.Add(Kit.Button(photo.transform, "Back", photo.Hide).gameObject);
        }
    }
}
