/*
 * Checks station stops and the end of the route: door rules, passenger boarding and leaving, the
 * station event order, trip counting and the way out through the depot. Tests drive the player
 * train with the throttle until a position or condition is reached and brake to a full stop.
 * DrivingTests.Record collects named events into a list, which the assertions compare in order.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StationTests
    {
        const string Open = "Canvas/DoorsBtnView(Clone)/Open";
        const string Close = "Canvas/DoorsBtnView(Clone)/Close";

        /// <summary>
        /// The z position of the player train head is how far the train has come along the line.
        /// </summary>
        static Transform Head { get { return Play.Get<Transform>("81-717.5(Clone)/Head"); } }

        static void DriveUntil(float throttle, Func<bool> until)
        {
            Play.Run("set " + DrivingTests.Throttle + " " + throttle);
            Assert.True(UnityEngine.Engine.RunUntil(until, 90f));
        }

        /// <summary>
        /// Coasts with throttle 0 until the engine speed is exactly 0.
        /// </summary>
        static void Brake()
        {
            DriveUntil(0f, () => TrainEngine.Instance.speed == 0f);
        }

        [Fact]
        public void DoorsOpenOnlyAtAStopInTheStationPassengersBoardAndLeaveAtTheNext()
        {
            Play.Fresh("game");
            Play.Run("wait 0.1");
            // The list grows as each named event fires, so its order is the order of events.
            var seen = DrivingTests.Record("EnterStation", "OpenDoors", "CloseDoors", "ExitStation");
            DriveUntil(1f, () => Head.position.z > 50f);
            Assert.Equal(new[] { "EnterStation" }, seen);
            // While the train is still moving in the station, clicking Open fails with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Play.Run("click " + Open));
            Brake();
            Play.Run("click " + Open);
            // Passengers board during the 8 s stop. The count in the train, the saved "Passangers"
            // value and the UI counter all agree.
            Play.Run("wait 8");
            var game = GameController.Instance;
            Assert.True(game.passangersInTrain > 0);
            Assert.Equal(game.passangersInTrain, PlayerPrefs.GetInt("Passangers"));
            Assert.Equal(game.passangersInTrain.ToString(), Play.Get<Text>("Canvas/Passangers/Count").text);

            Play.Run("click " + Close);
            Play.Run("wait 2");
            // Each boarded passenger is a PassangerController under the train, one per counted
            // passenger.
            var train = Play.Get<Transform>("81-717.5(Clone)");
            var riders = train.GetComponentsInChildren<PassangerController>();
            Assert.Equal(game.passangersInTrain, riders.Length);
            // Leaving completes the four events in order, and this trip shows no tickets.
            DriveUntil(1f, () => seen.Count == 4);
            Assert.Equal(new[] { "EnterStation", "OpenDoors", "CloseDoors", "ExitStation" }, seen);
            Assert.Equal("0", Play.Get<Text>("Canvas/Tickets/Count").text);

            // At the next station some riders are destroyed; a destroyed Unity object compares as
            // false, which is what the predicate looks for. The transferred count then exceeds the
            // riders who boarded at A, and it is saved too.
            DriveUntil(1f, () => Head.position.z > 190f);
            Brake();
            Play.Run("click " + Open);
            Play.Run("wait 12");
            Assert.Contains(riders, r => !r);
            Assert.True(game.passangersTransfered > riders.Length);
            Assert.Equal(game.passangersTransfered, PlayerPrefs.GetInt("Passangers"));
            Play.Run("click " + Close);
            Play.Run("wait 2");
            // After the doors close, the rider objects again match the in-train count.
            Assert.Equal(game.passangersInTrain, train.GetComponentsInChildren<PassangerController>().Length);
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void FinishedRouteCountsATripResumeSendsOutTheNextTrainAndTheDepotLeadsToTheMenu()
        {
            Play.Fresh("game");
            Play.Run("wait 0.1");
            var trips = DrivingTests.Record("MoreTrips");
            // Two runs of the whole route. Each shows 3 tickets for that trip while the saved
            // total adds up to 3 per trip: 3, then 6.
            for (int trip = 1; trip <= 2; trip++)
            {
                DriveUntil(0.7f, () => Head.position.z > 430f);
                Brake();
                Assert.Equal("3", Play.Get<Text>("Canvas/Tickets/Count").text);
                Assert.Equal(3 * trip, PlayerPrefs.GetInt("Tickets"));
                // ChangeCabine hides the game canvas, opens the choose window, and counts the trip
                // in both the "Trips" pref and the MoreTrips event.
                Play.Run("click Canvas/ChangeCabine");
                Assert.False(Play.Shown("Canvas"));
                Assert.True(Play.Shown("Windows/ChooseWindow"));
                Assert.Equal(trip, PlayerPrefs.GetInt("Trips"));
                Assert.Equal(trip, trips.Count);
                if (trip == 1)
                {
                    // Continue resets the train to z 0 with its doors open and the speedometer
                    // back.
                    Play.Run("click Windows/ChooseWindow/Continue");
                    Assert.Equal(0f, Head.position.z);
                    Assert.True(DoorsController.Instance.isOpenDoors());
                    Assert.True(Play.Shown("Canvas/Speedometer"));
                    Assert.False(Play.Shown("Windows/ChooseWindow"));
                }
            }

            // Depot puts the head at (50, 0, 0). ExitDepo appears only after driving past z 65 and
            // stopping, and it leads to the menu with both trips saved.
            Play.Run("click Windows/ChooseWindow/Depot");
            Assert.Equal(new Vector3(50f, 0f, 0f), Head.position);
            Assert.False(Play.Shown("Canvas/ExitDepo"));
            DriveUntil(0.7f, () => Head.position.z > 65f);
            Brake();
            Play.Run("click Canvas/ExitDepo");
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Equal(2, PlayerPrefs.GetInt("Trips"));
            Assert.Empty(Play.Errors);
        }
    }
}
