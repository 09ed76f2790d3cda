/*
 * Builds the settings and game-mode widgets at edit time, storing each click handler with
 * UnityEventTools as a persistent listener in the scene. SettingPanel serves both the pause window
 * and the start screen's settings window. The helpers give every widget the same shape: Cycler
 * makes a label that is its own button, Fade and Slide add 0.2-second tweens left disabled, and
 * Swap makes a pair of buttons hide themselves and show each other.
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
        /// <summary>The settings panel's switches and choices (GameSettingPanel on holder, its widgets in w).</summary>
        static GameSettingPanel SettingPanel(GameObject holder, Transform w)
        {
            var panel = holder.AddComponent<GameSettingPanel>();
            // The sound button's background fades from 1 to 0, and its knob slides from x 20 to x
            // -20.
            var sound = Kit.Button(w, "Sound", panel.SetSoundVolume);
            panel.SoundBgOn = Fade(sound.gameObject, 1f, 0f);
            panel.SoundTween = Slide(sound.transform, "Knob", 20f, -20f);
            // The music button and its knob sit under MusicPanel, so that one object holds the
            // whole music switch.
            panel.MusicPanel = Kit.Ui("MusicPanel", w);
            var music = Kit.Button(panel.MusicPanel.transform, "Music", panel.SetMusicVolume);
            panel.MusicBgOn = Fade(music.gameObject, 1f, 0f);
            panel.MusicTween = Slide(music.transform, "Knob", 20f, -20f);
            // Each cycler returns the Text that shows the current choice.
            panel.Speed = Cycler(w, "Speed", panel.NextSpeed);
            panel.Metric = Cycler(w, "Metric", panel.NextMetric);
            return panel;
        }

        /// <summary>
        /// The settings window (GameSettingPanel: sound, music, throttle type, speed unit; the
        /// volume bar; Quality; LanguageSelector; InputName), the start screen's sound buttons
        /// (MenuButtonSounds) and the game-mode window (ParamsGameWindow) whose two pages are
        /// swiped (SwipeModes on the pages, SwipeUI on the tabs).
        /// </summary>
        static partial void MenuSettings(Transform canvas, Transform main)
        {
            var w = Kit.Ui("Settings", canvas, false).transform;
            // The opening button passes true to SetActive and Close passes false.
            Kit.Button(main, "SettingsButton", w.gameObject.SetActive, true);
            Kit.Button(w, "Close", w.gameObject.SetActive, false);
            Kit.Label(w, "Title").gameObject.AddComponent<TextLoc>().key = "ss_settings";

            // Here the GameSettingPanel goes on the window itself, unlike the pause window, where
            // it sits on a separate holder.
            var panel = SettingPanel(w.gameObject, w);
            var volume = Kit.Add<Slider>(w, "Volume");
            // A void listener: the slider's float is not passed to OnValueChange.
            UnityEventTools.AddVoidPersistentListener(volume.onValueChanged, volume.gameObject.AddComponent<NewSoundMusicBar>().OnValueChange);

            var quality = w.gameObject.AddComponent<Quality>();
            // Three keys per list, one per quality or passenger level.
            quality.qualityParameters = new[] { "[q_low]", "[q_medium]", "[q_high]" };
            quality.passangerParameters = new[] { "[pass_low]", "[pass_normal]", "[pass_high]" };
            quality.nowQualityText = Cycler(w, "Quality", quality.NextQuality, quality.PreviosQuality);
            // This finds the fade tween that Cycler added to the same object.
            quality.QualityTwn = quality.nowQualityText.GetComponent<UITweener>();
            quality.nowPassangerText = Cycler(w, "Passengers", quality.NextPass, quality.PreviousPass);
            quality.PassangerTwn = quality.nowPassangerText.GetComponent<UITweener>();

            var lang = w.gameObject.AddComponent<LanguageSelector>();
            lang.Langs = new[] { "English", "Русский" };
            lang.CurrentLang = Cycler(w, "Language", lang.NextLang, lang.PrevLang);

            var name = w.gameObject.AddComponent<InputName>();
            name.inputParam = Kit.Add<InputField>(w, "Name");
            // One label serves as both inputName and the field's textComponent.
            name.inputName = name.inputParam.textComponent = Kit.Label(name.inputParam.transform, "Text");
            name.placeHolder = Kit.Label(name.inputParam.transform, "Placeholder");
            name.inputParam.placeholder = name.placeHolder;
            // Registered as a void call, so SetInfo is not given the edited string.
            UnityEventTools.AddVoidPersistentListener(name.inputParam.onEndEdit, name.SetInfo);

            var sounds = Kit.Ui("Sounds", main).AddComponent<MenuButtonSounds>();
            sounds.EnableBtn = Kit.Button(sounds.transform, "SoundOn", panel.SetSoundVolume, false).gameObject;
            sounds.DisableBtn = Kit.Button(sounds.transform, "SoundOff", panel.SetSoundVolume, false).gameObject;
            // Swap is applied both ways: a click on either button runs SetSoundVolume first, then
            // hides that button and shows the other one.
            Swap(sounds.EnableBtn, sounds.DisableBtn);
            Swap(sounds.DisableBtn, sounds.EnableBtn);

            MenuGameModes(canvas, main);
        }

        static void MenuGameModes(Transform canvas, Transform main)
        {
            var w = Kit.Ui("GameModes", canvas, false).transform;
            Kit.Button(main, "GameModesButton", w.gameObject.SetActive, true);
            Kit.Button(w, "Close", w.gameObject.SetActive, false);
            var modes = w.gameObject.AddComponent<ParamsGameWindow>();
            // Four traffic keys and three density keys.
            modes.TypesTraffic = new List<string> { "traffic_ru", "traffic_eu", "traffic_us", "traffic_asia" };
            modes.PassDensityKeys = new List<string> { "pass_low", "pass_normal", "pass_high" };

            var tabs = Kit.Ui("Tabs", w);
            // The tab selector knob slides from x -100 to x 100.
            modes.PageSelector = Slide(tabs.transform, "Selector", -100f, 100f);
            var swipe = tabs.AddComponent<SwipeUI>();
            swipe.horizontal = true;
            swipe.LenghtSwipe = 80f;
            // A right swipe opens the Pass page and a left swipe opens the Single page.
            swipe.onFinishedRight.Add(new EventDelegate(modes.OpenPass));
            swipe.onFinishedLeft.Add(new EventDelegate(modes.OpenSingle));

            var pages = Kit.Ui("Pages", w);
            pages.AddComponent<SwipeModes>().pgs = modes;
            // Each array has one slot per page, index 0 for Single and 1 for Pass.
            modes.pages = new TweenAlphaCanvas[2];
            modes.TrafficStatus = new Text[2];
            modes.PassStatus = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                var page = Kit.Ui(i == 0 ? "Single" : "Pass", pages.transform);
                // Page 0 starts at alpha 1 and page 1 at alpha 0, so only Single shows at first.
                page.AddComponent<CanvasGroup>().alpha = 1 - i;
                modes.pages[i] = Fade(page, 1f, 0f);
                modes.TrafficStatus[i] = Cycler(page.transform, "Traffic", modes.ChangeTraffic);
                Kit.Label(page.transform, "PassTitle").gameObject.AddComponent<TextLoc>().key = "ss_pass";
                modes.PassStatus[i] = Cycler(page.transform, "Passengers", modes.ChangePass);
            }
            // The "!" label stays hidden until the window turns it on.
            modes.WarningContent = Kit.Label(w, "WarningContent", "!").gameObject;
            modes.WarningContent.SetActive(false);
            var intervals = Kit.Button(w, "Intervals", modes.ChangeIntervals);
            // This knob runs from x -20 to x 20, the opposite way to the sound and music knobs.
            modes.TimeIntervals = new UITweener[] { Slide(intervals.transform, "Knob", -20f, 20f) };
            Kit.Wire(modes);
        }

        /// <summary>A value label that is its own "next" button, with a fade tween and an optional "previous" button.</summary>
        static Text Cycler(Transform parent, string name, UnityAction next, UnityAction previous = null)
        {
            // The next handler goes on the button's onClick, and the Text added to the same object
            // below becomes its value label.
            var b = Kit.Button(parent, name, next);
            // This fade runs from 0 to 1, the reverse of the page fades; callers fetch it later
            // with GetComponent.
            Fade(b.gameObject, 0f, 1f);
            // The Prev child exists only when a previous handler is given.
            if (previous != null) Kit.Button(b.transform, "Prev", previous);
            return b.gameObject.AddComponent<Text>();
        }

        /// <summary>A cycler whose handler takes true for "next" and false for "previous".</summary>
        static Text Cycler(Transform parent, string name, UnityAction<bool> change)
        {
            // The cast picks the UnityAction overload, because a bare null would match both
            // overloads. With no handlers, that call adds no listener and no Prev button.
            var t = Cycler(parent, name, (UnityAction)null);
            // A click on the label calls change(true), and the Prev button below calls
            // change(false).
            UnityEventTools.AddBoolPersistentListener(t.GetComponent<Button>().onClick, change, true);
            Kit.Button(t.transform, "Prev", change, false);
            return t;
        }

        static TweenAlphaCanvas Fade(GameObject g, float from, float to)
        {
            var t = g.AddComponent<TweenAlphaCanvas>();
            t.from = from;
            t.to = to;
            t.duration = 0.2f;
            // Left disabled, so the tween does not play until enabled.
            t.enabled = false;
            return t;
        }

        /// <summary>A knob that a TweenTransform slides from one local x to another.</summary>
        static TweenTransform Slide(Transform parent, string name, float fromX, float toX)
        {
            var t = Kit.Ui(name, parent).AddComponent<TweenTransform>();
            // The From and To markers are siblings of the knob under the same parent. For example,
            // Slide(sound, "Knob", 20, -20) puts KnobFrom at x 20 and KnobTo at x -20.
            t.from = Kit.Ui(name + "From", parent).transform;
            t.from.localPosition = new Vector3(fromX, 0f, 0f);
            t.to = Kit.Ui(name + "To", parent).transform;
            t.to.localPosition = new Vector3(toX, 0f, 0f);
            // The knob starts at the From position.
            t.transform.localPosition = t.from.localPosition;
            t.duration = 0.2f;
            t.enabled = false;
            return t;
        }

        static void Swap(GameObject hide, GameObject show)
        {
            var b = hide.GetComponent<Button>();
            // Listeners run in the order added, after any the button already had, so the clicked
            // button hides and then its partner shows.
            UnityEventTools.AddBoolPersistentListener(b.onClick, hide.SetActive, false);
            UnityEventTools.AddBoolPersistentListener(b.onClick, show.SetActive, true);
        }
    }
}
