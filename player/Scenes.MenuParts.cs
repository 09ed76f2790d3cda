/*
 * Adds the game scene's menu-side components at edit time and saves each button wiring as a
 * persistent listener. It hangs the VIP pieces on the coin counter's choose window and builds the
 * remove-ads window, the pause window with SettingPanel's settings and the missions window. It
 * reads the UICoinCounter on windows, the NGameMenu on game and an existing CharacterMode, so the
 * passenger setup has to run first.
 */
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The game's side of the menu's jobs: the VIP offer and bonus in the end-of-trip window
        /// (VipEndGame, VipManager, ScreenshotItem) and the VIP route objects (VipLine); the
        /// remove-ads offer every five minutes (GetRemove, GameAdsController); the pause window with
        /// the in-game settings (NGameMenu, GameSettingPanel, TypeSpeed); the day's missions, which the
        /// way to the depot ends, saving the day's charts (MissionsInteface.DisableScene).
        /// </summary>
        static partial void GameMenuParts(Transform game, Transform canvas, Transform windows, Route route, Station[] stations, GameObject[] trains)
        {
            // The counter's ChooseWindow parents every VIP piece below.
            var counter = windows.GetComponent<UICoinCounter>();
            var choose = counter.ChooseWindow.transform;
            var bonus = windows.gameObject.AddComponent<VipEndGame>();
            bonus.Silver = counter.Silver;
            bonus.Tickets = counter.Tickets;
            bonus.Mood = counter.Mood;
            // Each counter gets a TweenScale that stays disabled until something enables it.
            foreach (var t in new[] { counter.Silver, counter.Tickets, counter.Mood })
                t.gameObject.AddComponent<TweenScale>().enabled = false;
            bonus.VipKoefs = new[] { Kit.Label(choose, "VipSilver", "+10%").gameObject, Kit.Label(choose, "VipMood", "+40").gameObject };
            foreach (var k in bonus.VipKoefs) k.SetActive(false);
            var vip = windows.gameObject.AddComponent<VipManager>();
            vip.VipDisabled = new[] { Kit.Button(choose, "GetVip", bonus.TryBuyVip).gameObject };
            vip.VipEnabled = new[] { Kit.Label(choose, "VipBadge", "VIP").gameObject };
            var shot = windows.gameObject.AddComponent<ScreenshotItem>();
            // ScreenshotItem gets the same buy-VIP button and badge instances that VipManager
            // holds.
            shot.BlockVip = vip.VipDisabled[0];
            shot.Vip = vip.VipEnabled[0];
            var line = route.gameObject.AddComponent<VipLine>();
            // Both halls hang under the first station, so stations must not be empty.
            line.VipObjects = new[] { Kit.Obj("VipHall", stations[0].transform) };
            line.StandartObjects = new[] { Kit.Obj("Hall", stations[0].transform) };

            game.gameObject.AddComponent<GetRemove>();
            var ads = Kit.Ui("AdsOffer", windows).AddComponent<GameAdsController>();
            ads.nameEventCheck = "RemoveAdsOffer";
            ads.SecondsTimer = 5f;
            // Created inactive, like the other windows; Close passes false to SetActive to hide it
            // again.
            ads.WindowAds = Kit.Ui("Window", ads.transform, false);
            ads.Timer = Kit.Label(ads.WindowAds.transform, "Timer");
            Kit.Button(ads.WindowAds.transform, "Buy", ads.TryBuyAds);
            Kit.Button(ads.WindowAds.transform, "Close", ads.WindowAds.SetActive, false);

            game.gameObject.AddComponent<TypeSpeed>();
            var menu = game.GetComponent<NGameMenu>();
            Kit.Button(canvas, "Pause", menu.OnPauseButton_Click);
            var pause = Kit.Ui("Pause", windows);
            menu.PauseWindow = Kit.Ui("Window", pause.transform, false);
            var w = menu.PauseWindow.transform;
            Kit.Button(w, "Resume", menu.OnPlayBackButton_Click);
            var settings = Kit.Ui("Settings", w);
            // The panel sits under the pause root, outside the window, while its widgets go into
            // the Settings object inside the window.
            var panel = Kit.Ui("SettingsPanel", pause.transform);
            SettingPanel(panel, settings.transform);
            var mode = Object.FindObjectOfType<CharacterMode>();
            // Appending keeps the passenger setup's list. FindObjectOfType returns null if no
            // CharacterMode exists yet, and this line then throws.
            mode.MachinistComponents = mode.MachinistComponents.Concat(new[] { settings, panel }).ToArray();

            DailyMissions(game);
            var missions = MissionsWindow(windows);
            // Find returns null if ChooseWindow has no Depot child.
            UnityEventTools.AddPersistentListener(choose.Find("Depot").GetComponent<Button>().onClick, missions.DisableScene);
        }
    }
}
