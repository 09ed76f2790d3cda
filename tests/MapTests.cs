/*
 * Drives the menu's line map through the Play helper and checks PlayerPrefs and which objects are
 * active. Each test starts with Play.Fresh, so PlayerPrefs begin empty and Random is seeded. It
 * then clicks through the Depot, Map, Info, Mode and PreGame panels by their hierarchy paths.
 * Play.Restart reloads the scene mid-test while keeping the same prefs file, which is how kept
 * unlocks, purchases and modes are checked. Play.Errors is filled by the log hook with errors and
 * exceptions and cleared on each Restart, so an empty check covers only the part after the last
 * start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        /// <summary>
        /// Every map path below is appended to this prefix, so it must keep its trailing slash.
        /// </summary>
        const string Map = "Canvas/Map/";

        /// <summary>
        /// A wrong path fails the test through Play.Get's assertion rather than giving empty text.
        /// </summary>
        static string Text(string path) { return Play.Get<Text>(path).text; }

        [Fact]
        public void PickingALineShowsItsInfoAndStationsAndLinesAboveTheLevelShowLocked()
        {
            // With fresh prefs, the page after Next is the Blue line, and its route is Route1.
            // Route0 stays hidden, so the visible route follows the page.
            Play.Fresh("menu");
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Next");
            Assert.Equal("Blue line", Text(Map + "LineName"));
            Assert.True(Play.Shown(Map + "Route1") && !Play.Shown(Map + "Route0"));
            Play.Run("click " + Map + "Route1/Station2");
            Assert.Equal("Airport", Text(Map + "Station/NameStation"));

            // Line2 is above a fresh player's level, so the info panel shows Lock and no Play
            // button, while Line1 still offers Go.
            Play.Run("click " + Map + "Line2");
            Assert.True(Play.Shown(Map + "Info/Lock") && !Play.Shown(Map + "Info/Access/Play"));
            Assert.True(Play.Shown(Map + "Line2/Locked") && !Play.Shown(Map + "Line2/Open"));
            Assert.True(Play.Shown(Map + "Line1/Open/Go"));

            Play.Run("click " + Map + "Line0");
            // Prev from Line0's page lands on a page that shows ComingSoon in place of Info.
            Play.Run("click " + Map + "Prev");
            Assert.True(Play.Shown(Map + "ComingSoon") && !Play.Shown(Map + "Info"));

            // Restart reloads the prefs file that Fresh created, so this Exp value is read at
            // start. At this value Line2 opens while Line3 stays locked.
            PlayerPrefs.SetInt("Exp", 1000);
            Play.Restart("menu");
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Line2");
            Assert.True(Play.Shown(Map + "Info/Access/Play") && Play.Shown(Map + "Line2/Open/Go"));
            Assert.True(Play.Shown(Map + "Line3/Locked"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void OnlyATrainThatCanRunOpensTheMapAndASetUpWindowCoversTheLinePoints()
        {
            Play.Fresh("menu");
            // At start the map object is not found under the main screen path.
            Assert.Null(Player.Program.Find("Canvas/MainScreen/Map"));
            // The next depot train hides Play, so only a train that can run leads to the map. Prev
            // returns to one that can.
            Play.Run("click Canvas/Depot/Next");
            Assert.False(Play.Shown("Canvas/Depot/Play"));
            Play.Run("click Canvas/Depot/Prev");
            Play.Run("click Canvas/Depot/Play");
            Assert.True(Play.Shown("Canvas/Map") && !Play.Shown("Canvas/Depot"));
            // Opening the map also moves the menu controller's state to selectLine.
            Assert.Equal(MenuController.statusMenu.selectLine, MenuController.Instance.StatusMenu);
            Play.Run("click Canvas/MainScreen/Depot");
            Assert.False(Play.Shown("Canvas/Map"));
            Play.Run("click Canvas/Depot/Play");

            // Each set-up window, first Mode and then PreGame, hides Line4 and the page arrows
            // that would sit over it. Closing PreGame brings them back, with Line3 still locked.
            Play.Run("click " + Map + "Info/Access/Play");
            Assert.False(Play.Shown(Map + "Line4") || Play.Shown(Map + "Line3") || Play.Shown(Map + "Next"));
            Play.Run("click " + Map + "Mode/Close");
            Assert.False(Play.Shown(Map + "Mode"));
            Play.Run("click " + Map + "Line0/Open/Go");
            Assert.True(Play.Shown(Map + "PreGame"));
            Assert.False(Play.Shown(Map + "Line4") || Play.Shown(Map + "Prev"));
            Play.Run("click " + Map + "PreGame/Close");
            Assert.True(Play.Shown(Map + "Line4") && Play.Shown(Map + "Line3/Locked") && Play.Shown(Map + "Next"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void ThePaidRouteOpensOnlyForEnoughCoinsAndStaysBought()
        {
            Play.Fresh("menu");
            // Silver 40 is too little for this route and Gold 150 is enough, so each buy button is
            // tried on one side of its price.
            PlayerPrefs.SetInt("Gold", 150);
            PlayerPrefs.SetInt("Silver", 40);
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Line4");
            Assert.True(Play.Shown(Map + "Info/BuyRoute") && !Play.Shown(Map + "Info/Access"));

            // A refused silver buy leaves Silver at 40, writes no PaidMap_game4 key and keeps the
            // buy panel open.
            Play.Run("click " + Map + "Info/BuyRoute/BuySilver");
            Assert.Equal(40, PlayerPrefs.GetInt("Silver"));
            Assert.False(PlayerPrefs.HasKey("PaidMap_game4"));
            Assert.True(Play.Shown(Map + "Info/BuyRoute"));

            // Gold drops from 150 to 50, so the route costs 100 gold here, and the panel switches
            // from BuyRoute to Access.
            Play.Run("click " + Map + "Info/BuyRoute/BuyGold");
            Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
            Assert.True(Play.Shown(Map + "Info/Access/Play") && !Play.Shown(Map + "Info/BuyRoute"));

            // After Restart, Line4 still offers Play, so the purchase is read back from prefs.
            Play.Restart("menu");
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Line4");
            Assert.True(Play.Shown(Map + "Info/Access/Play"));
        }

        [Fact]
        public void ARunLoadsTheLineThroughTheLoadingScreenAndALineThatCannotLoadReturnsToTheMenu()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Next");
            Play.Run("click " + Map + "Info/Access/Play");
            // Driver mode passes through the loadingAsset scene before game1, waited for with
            // limits of 2 and 10 seconds.
            Play.Run("click " + Map + "Mode/Driver");
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "loadingAsset", 2f));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "game1", 10f));
            // The chosen train appears as a clone, and the choice is stored as LevelAsset game1,
            // GameTrain and CharacterMode 0.
            Assert.NotNull(Player.Program.Find("81-717.5(Clone)"));
            Assert.Equal("game1", PlayerPrefs.GetString("LevelAsset"));
            Assert.Equal("81-717.5", PlayerPrefs.GetString("GameTrain"));
            Assert.Equal(0, PlayerPrefs.GetInt("CharacterMode"));
            Assert.Empty(Play.Errors);

            // A LevelAsset naming a line that cannot load makes loadingAsset show the error window
            // with that name, then return to menu within 7 seconds.
            PlayerPrefs.SetString("LevelAsset", "game9");
            Play.Run("load loadingAsset");
            Assert.True(Engine.RunUntil(() => Play.Shown("Canvas/ErrorWindow"), 4f));
            Assert.Equal("Could not load the line: game9", Text("Canvas/ErrorWindow/ErrorCode"));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 7f));
        }

        [Fact]
        public void PassengerTokensArePaidOnlyWithEnoughCoinsAndSetThePassengerMode()
        {
            Play.Fresh("menu");
            // Gold 5 is below a gold token's price, and Silver 60 covers one silver token, which
            // costs 50 as the drop to 10 shows.
            PlayerPrefs.SetInt("Gold", 5);
            PlayerPrefs.SetInt("Silver", 60);
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Info/Access/Play");
            // One step back from the default start sets River as the departure and stores index 2
            // in SpawnStationPass.
            Play.Run("click " + Map + "Mode/PrevStation");
            Assert.Equal("River", Text(Map + "Mode/Departure"));
            Assert.Equal(2, PlayerPrefs.GetInt("SpawnStationPass"));

            // A refused gold payment keeps Gold and CharacterMode as they were and opens the shop
            // window instead of Starting.
            Play.Run("click " + Map + "Mode/Gold");
            Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
            Assert.Equal(0, PlayerPrefs.GetInt("CharacterMode"));
            Assert.True(Play.Shown("Canvas/Shop/Window") && !Play.Shown(Map + "Mode/Starting"));
            // Paying with silver sets CharacterMode to 1 and shows Starting.
            Play.Run("click " + Map + "Mode/Silver");
            Assert.Equal(10, PlayerPrefs.GetInt("Silver"));
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterMode"));
            Assert.True(Play.Shown(Map + "Mode/Starting"));

            Play.Restart("menu");
            // CharacterMode is reset so PreGame starts from driver mode. Silver 10 is then
            // refused, and Gold 50 is paid down to 0, which loads game0.
            PlayerPrefs.SetInt("CharacterMode", 0);
            Play.Run("click Canvas/Depot/Play");
            Play.Run("click " + Map + "Line0/Open/Go");
            Assert.Equal("game0", PlayerPrefs.GetString("LevelAsset"));
            // NextStation from game0's default start picks Square and stores index 1.
            Play.Run("click " + Map + "PreGame/NextStation");
            Assert.Equal("Square", Text(Map + "PreGame/Departure"));
            Assert.Equal(1, PlayerPrefs.GetInt("SpawnStationPass"));
            Play.Run("click " + Map + "PreGame/Silver");
            Assert.Equal(10, PlayerPrefs.GetInt("Silver"));
            Assert.Equal(0, PlayerPrefs.GetInt("CharacterMode"));
            Assert.False(Play.Shown(Map + "PreGame/Starting"));
            PlayerPrefs.SetInt("Gold", 50);
            Play.Run("click " + Map + "PreGame/Gold");
            Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterMode"));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "game0", 12f));
        }
    }
}
