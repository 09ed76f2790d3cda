using PELLATOR.Store;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    /// <summary>
    /// The scenes, built in code: the objects and components the jobs use and the data a scene
    /// file would hold. Each part of a scene is built by its own method.
    /// </summary>
    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            Engine.RegisterScene("menu", Menu);
            RegisterLoading();
            RegisterGame();
            RegisterIntervalScenes();
        }

        // The parts each job adds; a part not written yet is left out.
        static partial void RegisterLoading();
        static partial void RegisterGame();
        static partial void MenuStore(Transform canvas, Transform main);
        static partial void MenuMap(Transform canvas, Transform main);
        static partial void MenuDepot(Transform canvas, Transform main);
        static partial void MenuSettings(Transform canvas, Transform main);
        static partial void MenuDaily(Transform canvas, Transform main);
        static partial void MenuStats(Transform canvas, Transform main);
        static partial void MenuWeather(Transform canvas, Transform main);

        /// <summary>What every scene holds: the sound and music players (kept across loads) and the event system.</summary>
        static void Common()
        {
            if (SoundPlayer.Instance == null)
            {
                Kit.Clip("Sounds/click", 0.1f);
                var sound = Kit.Obj("SoundPlayer");
                sound.AddComponent<AudioSource>().playOnAwake = false;
                sound.AddComponent<SoundPlayer>();
                var music = Kit.Obj("MusicPlayer");
                var source = music.AddComponent<AudioSource>();
                source.clip = Kit.Clip("Music/Menu", 120f);
                music.AddComponent<MusicPlayer>();
                MusicPieces(music.transform);
            }
            Kit.Obj("EventSystem").AddComponent<EventSystem>();
        }

        /// <summary>The menu's store; its catalogue is what the store console sells.</summary>
        static PELLATORStoreManager Store;
        /// <summary>The menu's train shop and garage state.</summary>
        static TrainsManagerInterface Trains;

        /// <summary>
        /// The menu: the store and the train manager, a canvas with the start screen (MainScreen)
        /// and the windows each part adds.
        /// </summary>
        static void Menu()
        {
            Common();
            Store = Kit.Obj("Store").AddComponent<PELLATORStoreManager>();
            Store.consumables = new[] { Kit.Item<PELLATORItemConsumable>("coins", "$0.99") };
            Store.nonconsumables = new[] { Kit.Item<PELLATORItemNonconsumable>("vip", "$4.99"), Kit.Item<PELLATORItemNonconsumable>("noads", "$2.99") };
            Store.subscriptions = new[] { Kit.Set(Kit.Item<PELLATORItemSubscription>("subscription", "$1.99/week"), "subscriptionDuration", new SubscriptionDuration(SubscriptionDuration.Duration.Weekly, 7)) };
            Trains = Kit.Obj("TrainsManager").AddComponent<TrainsManagerInterface>();
            var canvas = Kit.Ui("Canvas");
            canvas.AddComponent<Canvas>();
            var main = Kit.Ui("MainScreen", canvas.transform);
            MenuStore(canvas.transform, main.transform);
            MenuMap(canvas.transform, main.transform);
            MenuDepot(canvas.transform, main.transform);
            MenuSettings(canvas.transform, main.transform);
            MenuDaily(canvas.transform, main.transform);
            MenuStats(canvas.transform, main.transform);
            MenuWeather(canvas.transform, main.transform);
            MenuRateUs(canvas.transform, main.transform);
            MenuContract(canvas.transform, main.transform);
            MenuSounds();
            Kit.Wire(Trains);
        }

        /// <summary>
        /// The rating prompt (RateUsPromo: its window opens from the start screen's Play once the
        /// prompt is due) and the rating stars (RateUsManager).
        /// </summary>
        static void MenuRateUs(Transform canvas, Transform main)
        {
            var promo = Kit.Ui("RatePromo", canvas).AddComponent<RateUsPromo>();
            promo.ShowRateNum = 3;
            promo.urlLink = "market://details?id=" + Application.identifier;
            var window = Kit.Ui("RateWindow", canvas, false);
            promo.RateWindow = window;
            Kit.Label(window.transform, "Title", "Do you like the game?");
            Kit.Button(window.transform, "Rate", promo.OpenURL);
            var later = Kit.Button(window.transform, "Later", promo.Later);
            UnityEventTools.AddBoolPersistentListener(later.onClick, window.SetActive, false);
            var no = Kit.Button(window.transform, "NoThanks", promo.NoThanks);
            UnityEventTools.AddBoolPersistentListener(no.onClick, window.SetActive, false);
            Kit.Button(main, "Play", promo.TryOpenRateUs);

            var rate = Kit.Ui("RateUs", main).AddComponent<RateUsManager>();
            rate.GPTarget = true;
            rate.urlGooglePlay = promo.urlLink;
            rate.StarsContainer = Kit.Ui("Stars", rate.transform);
            rate.Stars = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                var star = Kit.Button(rate.StarsContainer.transform, "Star" + (i + 1), rate.SetStar, i + 1);
                rate.Stars[i] = Kit.Label(star.transform, "Lit", "*").gameObject;
                rate.Stars[i].SetActive(false);
            }
            Kit.Wire(rate);
        }
    }
}
