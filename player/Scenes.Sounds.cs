/*
 * Builds the menu's and the game's audio objects in code: each step creates objects under the
 * given transforms, adds sound components and fills their fields with named clips from
 * AudioClip.Create or paths passed to Kit.Clip. GameSounds works through the trains, then the
 * scene-wide informator, radio, doors, hints, stations, route and end sounds. Phrase, Sound and
 * Driver nest: a phrase object holds a PhraseSound per voice, and each PhraseSound holds an
 * English and a Russian clip. Loop supplies every looping source, and Radio and Loop fill an
 * object's components before switching it on.
 */
using System.Linq;
using UnityEditor.Events;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The sounds kept with the music player across scenes: the menu's music (MenuMusic, which
        /// the ads hide with the music) and the ad watcher (SoundsAdsController).
        /// </summary>
        static void MusicPieces(Transform music)
        {
            // MenuMusic goes on the object of the looping source, which already holds the
            // "menu_music" clip when the component is added.
            var menu = Loop(music, "MenuMusic", "menu_music");
            menu.gameObject.AddComponent<MenuMusic>();
            Kit.Obj("SoundsAds").AddComponent<SoundsAdsController>();
        }

        /// <summary>In the menu an interstitial hides the music until the next tap (StopForceMusic).</summary>
        static void MenuSounds()
        {
            Kit.Obj("StopForceMusic").AddComponent<StopForceMusic>();
        }

        /// <summary>
        /// The game's sounds. The train: its informator (ManagerInformator loads the voice's
        /// AutoInformator for the line), motor, wheels, wind, engine, compressor and the cars'
        /// rolling. The scene: the driver's informator (InformatorManager) and the dispatcher's radio
        /// (DispetcherManager on "Radio") with their HUD buttons, the doors, the driver's hints, the
        /// stations' ambience, a tunnel sound on the route, the win/loss and pause sounds, and the
        /// music hidden during ads and pauses (StopForceMusicGame).
        /// </summary>
        static partial void GameSounds(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            // Both voices are registered under a key ending in the same name Informator gives its
            // asset; for "Male" that is "MaleInformator", under the level's folder from
            // Stats.LevelAsset.
            foreach (var voice in new[] { "Male", "Female" })
                Resources.Register("Autoinformator/" + Stats.LevelAsset + "/" + voice + "Informator", Informator(voice, stations));
            Kit.Clip("Sounds/RightEN", 1f);
            Kit.Clip("Sounds/RightRU", 1f);
            Kit.Clip("Sounds/TrainSounds/StandartLoops/Engine/EngineLoop", 5f);
            foreach (var root in trains)
            {
                // Each train root must hold a "Head" child carrying MainTrain and TrainEngine,
                // which are read below.
                var head = root.transform.Find("Head");
                var informator = head.gameObject.AddComponent<ManagerInformator>();
                informator.trainThis = head.GetComponent<MainTrain>();
                informator.AutoPlay = true;
                // Motor and wheel clips form arrays with one entry per DepotTrains entry in its
                // order; a depot train named "Train1" gets "motor_Train1" at the same index.
                Kit.Obj("Motor", head).AddComponent<TrainSound>().clip = DepotTrains.Select(t => AudioClip.Create("motor_" + t.name, 5f)).ToArray();
                Kit.Obj("Wheels", head).AddComponent<KnockTrainSound>().clip = DepotTrains.Select(t => AudioClip.Create("knock_" + t.name, 5f)).ToArray();
                Kit.Obj("Wind", head).AddComponent<MaxSpeedTrain>().clip = AudioClip.Create("max_speed", 5f);
                // A null clip leaves the source empty, so EngineLoop on the same object is left to
                // supply it; EnableEngine gets the same source.
                var engine = Loop(head, "Engine", null);
                engine.gameObject.AddComponent<EngineLoop>();
                engine.gameObject.AddComponent<EnableEngine>().item = engine;
                Loop(head, "Compressor", "compressor").gameObject.AddComponent<LoopSoundGame>();
                foreach (var car in new[] { "Car1", "Car2" })
                    Loop(root.transform.Find(car), "Rolling", "rolling").gameObject.AddComponent<itemSoundTrain>().trainE = head.GetComponent<TrainEngine>();
            }

            var manager = Kit.Obj("Informator", game).AddComponent<InformatorManager>();
            // The manager plays through its own AudioSource, which is not allowed to start by
            // itself.
            manager.source = manager.gameObject.AddComponent<AudioSource>();
            manager.source.playOnAwake = false;
            manager.gameObject.AddComponent<SoundMute>();
            manager.NextStation = Phrase(manager.transform, "next");
            manager.RightDoors = Phrase(manager.transform, "right_doors");
            manager.EndStation = Phrase(manager.transform, "end");
            // NameStations is filled in station order, so entry i is stations[i]; this assumes the
            // list starts empty.
            foreach (var s in stations)
            {
                var phrase = Kit.Obj(s.NameStation, manager.transform).AddComponent<StationPhrase>();
                phrase.idStation = s.NameStation;
                phrase.NameStation = Phrase(phrase.transform, s.NameStation);
                manager.NameStations.Add(phrase);
            }
            // The phrases form a ring: adding stations.Length before subtracting keeps the %
            // operand non-negative. With 3 stations, station 0 gets Next 1 and Prev (0+3-1)%3 = 2,
            // and station 2 gets Next 0.
            for (int i = 0; i < stations.Length; i++)
            {
                manager.NameStations[i].NextStation = manager.NameStations[(i + 1) % stations.Length];
                manager.NameStations[i].PrevStation = manager.NameStations[(i + stations.Length - 1) % stations.Length];
            }
            // The ring's ends are still marked on the first and last station; with an empty
            // stations array the index 0 here throws.
            manager.NameStations[0].BackwardEnd = true;
            manager.NameStations[stations.Length - 1].ForwardEnd = true;
            var next = Kit.Button(canvas, "NextStation", manager.SearchStation);
            // A second persistent listener makes the same tap also call ButtonInformator;
            // persistent listeners are saved with the scene, unlike ones added with AddListener.
            UnityEventTools.AddPersistentListener(next.onClick, manager.ButtonInformator);
            var button = Kit.Button(canvas, "Informator", null);
            // The Informator button gets no action of its own; its two listeners are the
            // InformatorBtn handler and the click sound.
            UnityEventTools.AddPersistentListener(button.onClick, button.gameObject.AddComponent<InformatorBtn>().ClickButtonInformator);
            var click = button.gameObject.AddComponent<PlayItem>();
            click.name = "click";
            UnityEventTools.AddPersistentListener(button.onClick, click.Play);

            Radio(game, canvas);

            // The game transform must already contain "Trains"; the doors' sounds sit under it.
            var doors = Kit.Obj("Doors", game.Find("Trains")).AddComponent<DoorsSound>();
            doors.open = Kit.Obj("Open", doors.transform).AddComponent<AudioSource>();
            doors.close = Kit.Obj("Close", doors.transform).AddComponent<AudioSource>();
            doors.open.playOnAwake = doors.close.playOnAwake = false;
            // The loader receives the same two sources DoorsSound uses, so both components drive
            // one pair of sources.
            var loader = doors.gameObject.AddComponent<DoorsSoundsLoader>();
            loader.OpenDoors = doors.open;
            loader.CloseDoors = doors.close;
            Kit.Clip("Sounds/TrainSounds/Doors/Standart/doors_open", 2f);
            Kit.Clip("Sounds/TrainSounds/Doors/Standart/doors_close", 2f);

            var hints = Kit.Obj("Hints", game).AddComponent<SoundManager>();
            // The hints object gets a bare AudioSource, and the six clips stay on SoundManager's
            // fields.
            hints.gameObject.AddComponent<AudioSource>();
            hints.startIdle = AudioClip.Create("hint_start", 2f);
            hints.overSpeedAndStop = AudioClip.Create("hint_overspeed_stop", 2f);
            hints.openDoors = AudioClip.Create("hint_open_doors", 2f);
            hints.stationIdle = AudioClip.Create("hint_close_doors", 2f);
            hints.slowDown = AudioClip.Create("hint_slow_down", 2f);
            hints.speedUp = AudioClip.Create("hint_speed_up", 2f);

            foreach (var s in stations)
            {
                // Every station must carry a non-null ambience source; each gets a looping clip
                // and a StationAmbience on its object.
                s.ambience.clip = AudioClip.Create("station_ambience", 10f);
                s.ambience.loop = true;
                s.ambience.gameObject.AddComponent<StationAmbience>();
            }
            Kit.Obj("Props", game).AddComponent<PropsSoundManager>();
            // The tunnel item sits on the route point 150 and is also added to that point's
            // components list.
            var tunnel = Point(route, 150).gameObject.AddComponent<itemAudio>();
            tunnel.item = AudioClip.Create("tunnel", 3f);
            Point(route, 150).components.Add(tunnel);

            var ends = game.gameObject.AddComponent<WinLooseSounds>();
            // The win and lose sources are given their clips but not set to play.
            ends.win = Kit.Obj("Win", game, false).AddComponent<AudioSource>();
            ends.win.clip = AudioClip.Create("win", 3f);
            ends.loose = Kit.Obj("Loose", game, false).AddComponent<AudioSource>();
            ends.loose.clip = AudioClip.Create("loose", 3f);
            var pause = Loop(game, "Pause", "pause").gameObject;
            // Loop switches the pause source on, so it is switched off again; StationAmbience is
            // added while it is off, and AudioCostyl receives the object.
            pause.SetActive(false);
            pause.AddComponent<StationAmbience>();
            game.gameObject.AddComponent<AudioCostyl>().s = pause;
            game.gameObject.AddComponent<StopForceMusicGame>();
        }

        /// <summary>
        /// The dispatcher's radio: the HUD's Radio button sends "Radio" (its Call object is shown
        /// again), which switches the talk on and off; the driver has two voices.
        /// </summary>
        static void Radio(Transform game, Transform canvas)
        {
            // The radio's object is created with false and switched on only after all phrase
            // fields are filled, so anything its components do on activation sees them set.
            var radio = Kit.Obj("Radio", game, false).AddComponent<DispetcherManager>();
            radio.source = radio.gameObject.AddComponent<AudioSource>();
            radio.source.playOnAwake = false;
            radio.gameObject.AddComponent<SoundMute>();
            radio.PreRadioName = "radio_on";
            radio.PostRadioName = "radio_off";
            // These clip paths end in the names just given to PreRadioName and PostRadioName.
            Kit.Clip("Sounds/radio_on", 0.5f);
            Kit.Clip("Sounds/radio_off", 0.5f);
            var g = radio.gameObject;
            radio.DispRoute = Sound(g, "dispatcher_calls");
            radio.DispNames = new[] { Sound(g, "dispatcher_train_12") };
            radio.Questions = new[] { Sound(g, "dispatcher_asks_position") };
            radio.DispSpeak = new[] { Sound(g, "dispatcher_understood") };
            // Each driver line is a MachinistPhrase holding two PhraseSounds, the second suffixed
            // "_voice2"; all of them sit on the radio's object.
            radio.MachRoute = Driver(g, "driver_calls");
            radio.MachNames = new[] { Driver(g, "driver_train_12") };
            radio.MachAnswers = new[] { Driver(g, "driver_position") };
            radio.MachSpeak = new[] { Driver(g, "driver_reports") };
            g.SetActive(true);

            var call = Kit.Obj("Call", radio.transform, false);
            call.AddComponent<EventSenderEnable>().nameEventSender = "Radio";
            var button = Kit.Button(canvas, "Radio", call.SetActive, false);
            // Assuming Kit.Button adds its listener first, each tap turns Call off and then back
            // on, so it is re-enabled every time, even when it was already active.
            UnityEventTools.AddBoolPersistentListener(button.onClick, call.SetActive, true);
            var click = button.gameObject.AddComponent<PlaySound>();
            click.NameSound = "click";
            UnityEventTools.AddPersistentListener(button.onClick, click.PlayClick);
        }

        /// <summary>The station informator of a voice for the line's stations (platforms on the right; trips start again at the first).</summary>
        static GameObject Informator(string voice, Station[] stations)
        {
            var a = Asset(voice + "Informator").AddComponent<AutoInformator>();
            // The voice becomes a clip-name prefix: "Male" turns into "male_", giving names like
            // "male_next_en".
            voice = voice.ToLowerInvariant() + "_";
            a.StationsEN = stations.Select(s => AudioClip.Create(voice + s.NameStation + "_en", 1f)).ToArray();
            a.StationsRU = stations.Select(s => AudioClip.Create(voice + s.NameStation + "_ru", 1f)).ToArray();
            a.NextStationEN = AudioClip.Create(voice + "next_en", 1f);
            a.NextStationRU = AudioClip.Create(voice + "next_ru", 1f);
            a.WarningEN = AudioClip.Create(voice + "warning_en", 2f);
            a.WarningRU = AudioClip.Create(voice + "warning_ru", 2f);
            a.DoorsCloseEN = AudioClip.Create(voice + "doors_close_en", 2f);
            a.DoorsCloseRU = AudioClip.Create(voice + "doors_close_ru", 2f);
            a.StationRU = AudioClip.Create(voice + "station_ru", 1f);
            // One flag per station: PlatformsLeft stays all false from the new array, and
            // PlatformsRight is all true.
            a.PlatformsLeft = new bool[stations.Length];
            a.PlatformsRight = stations.Select(s => true).ToArray();
            a.isCircleRoute = true;
            return a.gameObject;
        }

        /// <summary>A phrase in both voices.</summary>
        static InformatorPhrase Phrase(Transform parent, string phrase)
        {
            // The phrase object holds two PhraseSounds, Male and Female, each with its own English
            // and Russian clip.
            var p = Kit.Obj(phrase, parent).AddComponent<InformatorPhrase>();
            p.Male = Sound(p.gameObject, "male_" + phrase);
            p.Female = Sound(p.gameObject, "female_" + phrase);
            return p;
        }

        /// <summary>
        /// Each call adds another PhraseSound to g, so one object can hold several;
        /// "dispatcher_calls" yields "dispatcher_calls_en" and "dispatcher_calls_ru".
        /// </summary>
        static PhraseSound Sound(GameObject g, string phrase)
        {
            var s = g.AddComponent<PhraseSound>();
            s.En = AudioClip.Create(phrase + "_en", 1.5f);
            s.Ru = AudioClip.Create(phrase + "_ru", 1.5f);
            return s;
        }

        static MachinistPhrase Driver(GameObject g, string phrase)
        {
            // The two voices are two more PhraseSounds on g next to the MachinistPhrase, named
            // phrase and phrase + "_voice2".
            var m = g.AddComponent<MachinistPhrase>();
            m.Machinists = new[] { Sound(g, phrase), Sound(g, phrase + "_voice2") };
            return m;
        }

        /// <summary>A looping source; without a clip its component loads one.</summary>
        static AudioSource Loop(Transform parent, string name, string clip)
        {
            // The source is looped and given its clip before its object is switched on; a null
            // clip leaves it empty.
            var s = Kit.Obj(name, parent, false).AddComponent<AudioSource>();
            s.loop = true;
            if (clip != null) s.clip = AudioClip.Create(clip, 10f);
            s.gameObject.SetActive(true);
            return s;
        }
    }
}
