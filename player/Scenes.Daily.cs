using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The daily rewards in the menu: the bonus button (RewardMenu: once every 30 minutes, while
        /// online) that opens the roulette after a rewarded video (DailyRoulette), and the day's
        /// missions listed in their window (GameMissions, TaskScrollSpawner).
        /// </summary>
        static partial void MenuDaily(Transform canvas, Transform main)
        {
            if (UnityEngine.Object.FindObjectOfType<ShopSubway>() == null)
                Kit.Wire(Kit.Ui("Shop", canvas).AddComponent<ShopSubway>());
            var roulette = Roulette(canvas);

            var bonus = Kit.Ui("Bonus", main).AddComponent<RewardMenu>();
            bonus.TimeWaitMin = 30;
            bonus.gt = bonus.gameObject.AddComponent<GetTime>();
            bonus.OnlineButtons = Kit.Ui("OnlineButtons", bonus.transform);
            bonus.StartBonusBtn = Kit.Button(bonus.OnlineButtons.transform, "StartBonusBtn", roulette.TryOpenWindow).gameObject;
            bonus.TimerBtn = Kit.Ui("TimerBtn", bonus.OnlineButtons.transform);
            bonus.TimerText = Kit.Label(bonus.TimerBtn.transform, "TimerText");
            bonus.NoInetButton = Kit.Label(bonus.transform, "NoInetButton", "No internet").gameObject;
            UnityEventTools.AddPersistentListener(roulette.SpinBtn.onClick, bonus.ConfirmRoulette);

            var window = Kit.Ui("Missions", canvas, false);
            Kit.Button(main, "MissionsBtn", window.SetActive, true);
            Kit.Button(window.transform, "Close", window.SetActive, false);
            // Outside the closed window, so that it wakes before GameMissions starts.
            var list = Kit.Ui("TaskList", canvas).AddComponent<TaskScrollSpawner>();
            list.Target = Kit.Ui("List", window.transform);
            list.TaskPrefab = Engine.NewPrefab("TaskItem");
            Kit.Wire(list.TaskPrefab.AddComponent<itemInterfaceTask>()).DoneMark.AddComponent<Text>().text = "Done";
            DailyMissions(canvas);
        }

        /// <summary>
        /// The roulette window: a strip of prize cards and a strip of multipliers that slide under
        /// their cursors when spun (the real cards, TargetPrize and TargetKoef, land there), then the
        /// prize is counted up, paid (ShopSubway.SetDailyBonus) and shown (RouletteFinal).
        /// </summary>
        static DailyRoulette Roulette(Transform canvas)
        {
            var r = Kit.Ui("Roulette", canvas).AddComponent<DailyRoulette>();
            r.Duration = 1f;
            r.MainWindow = Kit.Ui("MainWindow", r.transform, false);
            r.RouletteWindow = Kit.Ui("RouletteWindow", r.MainWindow.transform);
            var w = r.RouletteWindow.transform;
            r.TopRoulette = Strip(w, "Prizes", 200f);
            for (int i = 0; i < 4; i++)
                Kit.Wire(Kit.Add<PseudoCase>(r.TopRoulette.transform, "Case" + i)).transform.localPosition = new Vector3(i * 200f, 200f, 0f);
            Kit.Wire(Kit.Add<TargetPrize>(r.TopRoulette.transform, "Prize")).transform.localPosition = new Vector3(800f, 200f, 0f);
            r.DownRoulette = Strip(w, "Multipliers", -200f);
            for (int i = 0; i < 4; i++)
                Kit.Wire(Kit.Add<PseudoKoef>(r.DownRoulette.transform, "Koef" + i)).transform.localPosition = new Vector3(i * 200f, -200f, 0f);
            Kit.Wire(Kit.Add<TargetKoef>(r.DownRoulette.transform, "Koef")).transform.localPosition = new Vector3(800f, -200f, 0f);
            r.CursorsTarget = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                var cursor = Kit.Add<Image>(w, i == 0 ? "PrizeCursor" : "KoefCursor");
                cursor.transform.localPosition = new Vector3(0f, i == 0 ? 200f : -200f, 0f);
                var blink = cursor.gameObject.AddComponent<TweenAlphaCanvas>();
                blink.from = 0f;
                blink.style = UITweener.Style.PingPong;
                blink.enabled = false;
                r.CursorsTarget[i] = cursor.gameObject;
                r.TopRoulette.onFinished.Add(new EventDelegate(blink, "PlayForward"));
            }
            r.TopRoulette.onFinished.Add(new EventDelegate(r, "PlayFinalSound"));
            r.TopRoulette.onFinished.Add(new EventDelegate(r, "SetAnimationCoins"));
            r.SpinBtn = Kit.Button(w, "Spin", r.StartSpin);
            r.ResultCard = Kit.Label(w, "Result");
            r.GameSoundLoop = Kit.Ui("DrumRoll", w, false);
            var drum = r.GameSoundLoop.AddComponent<AudioSource>();
            drum.clip = Kit.Clip("Sounds/drum_roll", 1f);
            drum.loop = true;

            r.PrizeWindow = Kit.Ui("PrizeWindow", r.MainWindow.transform, false);
            Kit.Wire(r.PrizeWindow.AddComponent<RouletteFinal>());
            r.ActiveCoins = Kit.Button(r.PrizeWindow.transform, "Take", r.MainWindow.SetActive, false);
            UnityEventTools.AddBoolPersistentListener(r.ActiveCoins.onClick, Setter(r.ActiveCoins, "interactable"), false);
            UnityEventTools.AddBoolPersistentListener(r.ActiveCoins.onClick, Setter(r.SpinBtn, "interactable"), true);
            return r;
        }

        /// <summary>A strip that slides left over 3 s, bringing its fifth card to the cursor.</summary>
        static TweenTransform Strip(Transform window, string name, float y)
        {
            var strip = Kit.Add<TweenTransform>(window, name);
            strip.enabled = false;
            strip.duration = 3f;
            strip.method = UITweener.Method.EaseOut;
            strip.from = Kit.Ui(name + "From", window).transform;
            strip.to = Kit.Ui(name + "To", window).transform;
            strip.to.localPosition = new Vector3(-800f, 0f, 0f);
            return strip;
        }

        /// <summary>A property setter as the inspector lists it for a persistent listener.</summary>
        static UnityAction<bool> Setter(object target, string property)
        {
            return (UnityAction<bool>)Delegate.CreateDelegate(typeof(UnityAction<bool>), target, "set_" + property);
        }

        /// <summary>
        /// GameMissions with the seven tasks: each with its text key, the range its number is
        /// drawn from and its gold. The menu lists the day's draw; the game scene counts it.
        /// </summary>
        public static GameMissions DailyMissions(Transform parent)
        {
            var missions = Kit.Obj("GameMissions", parent).AddComponent<GameMissions>();
            Task<HornTask>(missions, 0, "TaskHorn", 3, 6, 10);
            Task<MicrophoneTask>(missions, 1, "TaskMic", 3, 6, 10);
            Task<MoreTripsTask>(missions, 2, "TaskTrips", 2, 4, 15);
            Task<NoneTicketsTask>(missions, 3, "TaskNoTickets", 0, 0, 10);
            Task<PassangersTask>(missions, 4, "TaskPassengers", 20, 50, 10);
            Task<SelectLineTask>(missions, 5, "TaskLine", 1, 4, 5);
            Task<SelectTrainTask>(missions, 6, "TaskTrain", 1, 4, 5);
            return missions;
        }

        static void Task<T>(GameMissions missions, int id, string key, int from, int to, int gold) where T : BaseTask
        {
            var task = Kit.Obj(typeof(T).Name, missions.transform).AddComponent<T>();
            task.id = id;
            task.Description = key;
            task.from = from;
            task.to = to;
            task.Gold = gold;
        }

        /// <summary>
        /// What the game scene holds for the missions to count during a trip: the window a done
        /// mission opens (MissionsInteface, which subscribes the day's missions as it starts) with
        /// its offer to double the gold for a rewarded video (RewardGameplay).
        /// </summary>
        public static MissionsInteface MissionsWindow(Transform canvas)
        {
            var m = Kit.Ui("MissionDone", canvas).AddComponent<MissionsInteface>();
            m.WindowTask = Kit.Ui("WindowTask", m.transform, false);
            m.Description = Kit.Label(m.WindowTask.transform, "Description");
            m.Gold = Kit.Label(m.WindowTask.transform, "Gold");
            Kit.Button(m.WindowTask.transform, "Close", m.WindowTask.SetActive, false);
            m.reward = m.gameObject.AddComponent<RewardGameplay>();
            m.reward.RewardButton = Kit.Button(m.WindowTask.transform, "Double", m.reward.GetReward).gameObject;
            return m;
        }
    }
}
