using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Passenger mode (CharacterMode): the driver's HUD and train stay off, a bot train runs the
        /// line and the walking player starts on the platform of the station chosen in the menu.
        /// Each station gets its passenger hazards, the bot's cars their boarding trigger, and the
        /// passenger's windows a canvas of their own.
        /// </summary>
        static partial void GamePassenger(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            var mode = Kit.Obj("CharacterMode").AddComponent<CharacterMode>();
            var driverTrains = game.Find("Trains").gameObject;
            driverTrains.SetActive(false);
            mode.MachinistComponents = new[] { canvas.gameObject, driverTrains, game.Find("Cameras").gameObject, game.Find("Hints").gameObject };
            mode.PassangerFPS = PlayerFPS();
            mode.SpawnPoints = stations.Select(PassengerStation).ToArray();

            var controller = game.GetComponent<GameController>();
            // The driver's TrainSpawnManager fills it; without one it stays as Unity would hold it, empty.
            controller.trains = new Train[0];
            var bots = Kit.Obj("Bots", null, false);
            bots.AddComponent<BotsBlock>();
            var bot = TrainPrefab("Bot", 60f);
            var head = bot.GetComponentInChildren<MainTrain>();
            head.isPlayer = false;
            head.GetComponent<TrainEngine>().Unbreakable = true;
            foreach (var car in bot.GetComponentsInChildren<Train>())
                Box(car.transform, "PlayerEnter", Vector3.zero, new Vector3(4f, 4f, 18f), true).gameObject.AddComponent<PlayerEnterTrain>();
            Box(head.transform, "Bumper", new Vector3(0f, 0f, 9.5f), new Vector3(3f, 4f, 1f), true).gameObject.AddComponent<ItemKill>().StateDeath = ItemKill.TypeDeath.TrainKill;
            Object.Instantiate(bot, bots.transform).transform.position = new Vector3(0f, 0f, 20f);

            mode.PassangerComponents = new[] { bots, PassengerCanvas(game.GetComponent<NGameMenu>(), controller) };
        }

        /// <summary>The walking player: tagged for the hazards and the trains, a capsule on a kinematic body, the camera with its head bob.</summary>
        static GameObject PlayerFPS()
        {
            var g = Asset("PlayerFPS");
            g.tag = "CharacterMode";
            var body = g.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            body.freezeRotation = true;
            var col = g.AddComponent<CapsuleCollider>();
            col.radius = 0.3f;
            col.height = 1.8f;
            col.center = new Vector3(0f, 0.9f, 0f);
            g.AddComponent<FPSController>();
            g.AddComponent<PlayerPassanger>();
            var eyes = Kit.Obj("Head", g.transform);
            eyes.transform.localPosition = new Vector3(0f, 1.7f, 0f);
            eyes.AddComponent<Camera>();
            eyes.AddComponent<HeadBob>();
            return g;
        }

        /// <summary>
        /// A station's passenger parts: the spawn point at the platform edge, the way out that ends
        /// the game, and, on only in passenger mode, the track (standing on it starts the countdown),
        /// the contact rail beyond it and the tunnel at both platform ends.
        /// </summary>
        static Transform PassengerStation(Station s)
        {
            var spawn = Kit.Obj("PassengerSpawn", s.transform).transform;
            spawn.localPosition = new Vector3(3.5f, 0f, 0f);
            s.exitPoint[0].gameObject.AddComponent<ExitStationPlayer>();
            var zones = new[]
            {
                Kill(s.transform, "Rails", Vector3.zero, new Vector3(3f, 4f, 60f), ItemKill.TypeDeath.TimerDeath),
                Kill(s.transform, "ContactRail", new Vector3(-1.8f, 0f, 0f), new Vector3(0.4f, 4f, 60f), ItemKill.TypeDeath.AmperageKill),
                Kill(s.transform, "TunnelIn", new Vector3(5f, 0f, -31f), new Vector3(4f, 4f, 1f), ItemKill.TypeDeath.AwayStation),
                Kill(s.transform, "TunnelOut", new Vector3(5f, 0f, 31f), new Vector3(4f, 4f, 1f), ItemKill.TypeDeath.AwayStation),
            };
            var activator = s.gameObject.AddComponent<EventModeActivator>();
            activator.PassangerMode = true;
            activator.ObjectSeter = zones;
            return spawn;
        }

        static GameObject Kill(Transform station, string name, Vector3 at, Vector3 size, ItemKill.TypeDeath death)
        {
            var box = Box(station, name, at, size, true);
            box.gameObject.AddComponent<ItemKill>().StateDeath = death;
            box.gameObject.SetActive(false);
            return box.gameObject;
        }

        /// <summary>
        /// The passenger's canvas: the line and the get-off warning (PassangerPopUp), the pause
        /// window, and ControllerPlayerPass's lost window with the cause, the warning on the track
        /// with its siren, and the window for leaving the station; both windows lead to the menu.
        /// </summary>
        static GameObject PassengerCanvas(NGameMenu menu, GameController controller)
        {
            var ui = Kit.Ui("PassangerCanvas", null, false);
            ui.AddComponent<Canvas>();
            var hud = Kit.Ui("Hud", ui.transform);
            var pop = hud.AddComponent<PassangerPopUp>();
            int line;
            int.TryParse(SceneManager.GetActiveScene().name.Substring(4), out line);
            pop.NameLine = LineKeys[line];
            pop.LineUI = Kit.Label(hud.transform, "Line");
            pop.PopUpStation = Kit.Ui("Station", hud.transform, false);
            pop.StationUI = Kit.Label(pop.PopUpStation.transform, "Name");
            pop.PopUpWarningTrain = Hidden(hud.transform, "Warning", "This train goes no further: please get off");

            var pass = ui.AddComponent<ControllerPlayerPass>();
            pass.GamePlayWindows = new[] { hud };
            pass.LooseWindow = Kit.Ui("Lost", ui.transform, false);
            pass.TrainKillWindow = Hidden(pass.LooseWindow.transform, "TrainKill", "You were hit by a train");
            pass.AmperageKillWindow = Hidden(pass.LooseWindow.transform, "Amperage", "You touched the contact rail");
            pass.AwayGameOver = Hidden(pass.LooseWindow.transform, "Away", "You left the platform");
            pass.ExitStationWindow = Hidden(ui.transform, "ExitStation", "You left the station");
            Kit.Button(pass.LooseWindow.transform, "Menu", controller.GoToDepo);
            Kit.Button(pass.ExitStationWindow.transform, "Menu", controller.GoToDepo);
            pass.FadeWarning = Hidden(ui.transform, "FadeWarning", "Get off the track!");
            pass.TimeBeforeEndGame = 5f;
            pass.Sirena = Kit.Obj("Sirena", ui.transform).AddComponent<AudioSource>();
            pass.Sirena.clip = Kit.Clip("Sounds/sirena", 5f);
            pass.Sirena.enabled = false;
            return ui;
        }

        static GameObject Hidden(Transform parent, string name, string text)
        {
            var g = Kit.Label(parent, name, text).gameObject;
            g.SetActive(false);
            return g;
        }
    }
}
