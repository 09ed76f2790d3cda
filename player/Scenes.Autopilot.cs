using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The autopilot switch on the HUD (AutopilotBtn with its on and off sprites, English and
        /// Russian) and each train's door sound, which the autopilot plays on trains not the player's.
        /// </summary>
        static partial void GameAutopilot(Transform game, Transform canvas, Route route, Station[] stations, GameObject[] trains)
        {
            var button = Kit.Add<Button>(canvas, "Autopilot");
            button.image = button.gameObject.AddComponent<Image>();
            var pilot = button.gameObject.AddComponent<AutopilotBtn>();
            UnityEventTools.AddPersistentListener(button.onClick, pilot.Click);
            foreach (var sprite in new[] { "autopilotEnable", "autopilotDisable", "autopilotEnableRu", "autopilotDisableRu" })
                Kit.Set(pilot, sprite, Resources.Load<Sprite>("UI/" + sprite));

            foreach (var train in trains)
            {
                var doors = Kit.Obj("Doors", train.transform.Find("Head"));
                doors.AddComponent<AudioSource>().playOnAwake = false;
                var sound = doors.AddComponent<DoorSound>();
                sound.OpenDoors = Kit.Clip("Sounds/TrainSounds/Doors/Standart/doors_open", 2f);
                sound.CloseDoors = Kit.Clip("Sounds/TrainSounds/Doors/Standart/doors_close", 2f);
            }
        }
    }
}
