/*
 * Checks the menu screens that keep per-player data: the weekly stats chart, sharing, news
 * ratings, cabin goods and train colours. The chart keeps seven daily slots in PlayerPrefs under
 * "series_slot" keys, anchored by FIRSTGRAPHDAY, LASTGRAPHDAY and GraphCount. DaysAgo rewrites
 * those anchors so that a game played today lands as if days had passed, and the Day and Week
 * helpers read the slots back. Other tests click through UI, restart the menu and check that
 * choices survive in PlayerPrefs.
 */
using System;
using AnalytiAll;
using AppAdvisory.SharingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StatsTests
    {
        /// <summary>
        /// Read once, so every date string a test builds uses the same day.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        /// <summary>A game ends on the way to the depot: its trips, tickets and mood saved into the week.</summary>
        static void Game(int trips, int tickets, float mood)
        {
            Play.Run("load game");
            Play.Run("call Windows UICoinCounter.SelectEndGame true");
            GameController.Instance.tripsNow = trips;
            GameController.Instance.tickets = tickets;
            Stats.MainPassMood = mood;
            Play.Run("click Windows/ChooseWindow/Depot");
        }

        /// <summary>
        /// Pretends the last game was played the given number of days ago in the given slot, with
        /// the week starting slot days before that. DaysAgo(1, 6), for example, sets the last day
        /// to yesterday in slot 6 and the first day to 7 days ago.
        /// </summary>
        static void DaysAgo(int days, int slot)
        {
            PlayerPrefs.SetString("LASTGRAPHDAY", Today.AddDays(-days).ToString());
            PlayerPrefs.SetString("FIRSTGRAPHDAY", Today.AddDays(-days - slot).ToString());
            PlayerPrefs.SetInt("GraphCount", slot);
        }

        /// <summary>
        /// One stored daily value; an unset slot reads 0.
        /// </summary>
        static float Day(string series, int slot) { return PlayerPrefs.GetFloat(series + "_" + slot); }

        /// <summary>
        /// All seven slots of a series, oldest first.
        /// </summary>
        static float[] Week(string series)
        {
            var week = new float[7];
            for (int i = 0; i < 7; i++) week[i] = Day(series, i);
            return week;
        }

        [Fact]
        public void ADaysLastGameIsItsValueAndTheChartShowsTheDaysScaledToTheWeeksMaximum()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/StatsButton");
            // Opening stats for the first time starts the week today.
            Assert.Equal(Today.ToString(), PlayerPrefs.GetString("FIRSTGRAPHDAY"));
            // Two games on the same day: slot 0 holds the last game's values, 2, 10 and 100, not a
            // total.
            Game(3, 40, 100);
            Game(2, 10, 100);
            Assert.Equal(new[] { 2f, 10f, 100f }, new[] { Day("DayTrips", 0), Day("DayTickets", 0), Day("DayMood", 0) });

            // The last game was 2 days ago in slot 0, so a game today falls into slot 2 and
            // GraphCount becomes 2.
            DaysAgo(2, 0);
            Game(4, 30, 70);
            Assert.Equal(2, PlayerPrefs.GetInt("GraphCount"));
            Assert.Equal(new[] { 4f, 30f }, new[] { Day("DayTrips", 2), Day("DayTickets", 2) });

            Play.Restart("menu");
            Play.Run("click Canvas/MainScreen/StatsButton");
            Play.Run("wait 1.2");
            // Slot 2 is dated today. The trips chart scales to the week's maximum of 4, so slot
            // 0's 2 trips fill half a bar, and an empty day hides its value text.
            Assert.Equal(Today.ToString("dd.MM"), Play.Get<Text>("Canvas/Stats/Bars/Day2/Date").text);
            Assert.Equal("4", Play.Get<Text>("Canvas/Stats/Max").text);
            Assert.Equal(0.5f, Play.Get<Slider>("Canvas/Stats/Bars/Day0").value);
            Assert.Equal("4", Play.Get<Text>("Canvas/Stats/Bars/Day2/Value").text);
            Assert.False(Play.Get<Text>("Canvas/Stats/Bars/Day1/Value").enabled);

            // The mood chart shows its maximum as "100%", and the chosen chart is still selected
            // when stats are reopened.
            Play.Run("click Canvas/Stats/Mood");
            Play.Run("wait 1.2");
            Assert.Equal("100%", Play.Get<Text>("Canvas/Stats/Max").text);
            Play.Run("click Canvas/Stats/Close");
            Play.Run("click Canvas/MainScreen/StatsButton");
            Assert.True(Play.Shown("Canvas/Stats/MoodTitle"));
            Assert.False(Play.Shown("Canvas/Stats/TripsTitle"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void AFullWeekMovesOnByTheDaysPassedAndAWeekAwayStartsItAgain()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/StatsButton");
            // Fills the week with test values before moving the anchors.
            Play.Run("call Canvas/Stats TestGraph.Set");
            // The last day was yesterday in slot 6, so today would be slot 7. The week shifts left
            // by one, today's 2 trips go into slot 6, and the first day becomes 6 days ago.
            DaysAgo(1, 6);
            Game(2, 20, 60);
            Assert.Equal(new[] { 5f, 2f, 0f, 4f, 8f, 1f, 2f }, Week("DayTrips"));
            Assert.Equal(new[] { 20f, 60f }, new[] { Day("DayTickets", 6), Day("DayMood", 6) });
            Assert.Equal(6, PlayerPrefs.GetInt("GraphCount"));
            Assert.Equal(Today.AddDays(-6).ToString(), PlayerPrefs.GetString("FIRSTGRAPHDAY"));

            // A three-day gap: today would be slot 9, so the week shifts by three. Old slots 3 to
            // 6 move to 0 to 3, the two skipped days read 0, and today's game goes into slot 6.
            // Trips become 4, 8, 1, 2, 0, 0, 1.
            DaysAgo(3, 6);
            Game(1, 5, 50);
            Assert.Equal(new[] { 4f, 8f, 1f, 2f, 0f, 0f, 1f }, Week("DayTrips"));
            Assert.Equal(new[] { 70f, 100f, 50f, 60f, 0f, 0f, 50f }, Week("DayMood"));

            // An 8-day gap is more than the week holds, so the week starts again today with only
            // this game in slot 0.
            DaysAgo(8, 6);
            Game(7, 9, 40);
            Assert.Equal(new[] { 7f, 0f, 0f, 0f, 0f, 0f, 0f }, Week("DayTrips"));
            Assert.Equal(Today.ToString(), PlayerPrefs.GetString("FIRSTGRAPHDAY"));
        }

        [Fact]
        public void TheTripsChartOffersSharingAndCopiesItselfIntoTheScreenshot()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/StatsButton");
            Play.Run("call Canvas/Stats TestGraph.Set");
            Play.Run("click Canvas/Stats/Mood");
            // Share is hidden on the mood chart and on whatever chart two Next clicks reach. After
            // Prev it stays hidden at 0.5 s and shows by 1.2 s.
            Play.Run("click Canvas/Stats/Next");
            Play.Run("click Canvas/Stats/Next");
            Play.Run("wait 1");
            Assert.False(Play.Shown("Canvas/Stats/Share"));

            Play.Run("click Canvas/Stats/Prev");
            Play.Run("wait 0.5");
            Assert.False(Play.Shown("Canvas/Stats/Share"));
            Play.Run("wait 0.7");
            // Sharing opens the share button once and copies the chart into the Repost view: day 5
            // is the week's maximum of 8, and day 0 shows 3 trips dated today.
            int opened = VSSHARE.ShareButtonOpened;
            Play.Run("click Canvas/Stats/Share");
            Play.Run("wait 1.1");
            Assert.Equal(opened + 1, VSSHARE.ShareButtonOpened);
            Assert.Equal(1f, Play.Get<Slider>("Canvas/Stats/Repost/Day5").value);
            Assert.Equal("3", Play.Get<Text>("Canvas/Stats/Repost/Day0/Value").text);
            Assert.Equal(Today.ToString("dd.MM"), Play.Get<Text>("Canvas/Stats/Repost/Day0/Date").text);
            Assert.Equal("8", Play.Get<Text>("Canvas/Stats/Repost/Max").text);

            Play.Run("click Canvas/Stats/Close");
            Play.Run("click Canvas/MainScreen/PaintButton");
            Play.Run("click Canvas/Paint/PhotoButton");
            // The handler runs when the screenshot is taken. It records that the controls are
            // hidden and the logo shown at that moment, and it is unsubscribed before the checks.
            // Afterwards both are restored.
            bool swapped = false;
            Action<Texture2D> check = t => swapped = !Play.Shown("Canvas/Paint/Controls") && Play.Shown("Canvas/Paint/Photo/Logo");
            VSSHARE.OnScreenshotTaken += check;
            Play.Run("click Canvas/Paint/Photo/Shoot");
            VSSHARE.OnScreenshotTaken -= check;
            Assert.True(swapped);
            Assert.Equal(opened + 2, VSSHARE.ShareButtonOpened);
            Assert.True(Play.Shown("Canvas/Paint/Controls"));
            Assert.False(Play.Shown("Canvas/Paint/Photo/Logo"));
        }

        [Fact]
        public void RatingNewsSavesItLogsItAndClearsTheBadgeOnceAllAreRated()
        {
            Play.Fresh("menu");
            // The badge stays until every news item is rated. The last rating is logged with its
            // item number and action.
            Assert.True(Play.Shown("Canvas/MainScreen/News/Badge"));
            Play.Run("click Canvas/MainScreen/News/Item1/Like");
            Assert.True(Play.Shown("Canvas/MainScreen/News/Item1/Liked"));
            Assert.True(Play.Shown("Canvas/MainScreen/News/Badge"));
            Play.Run("click Canvas/MainScreen/News/Item2/Dislike");
            Assert.False(Play.Shown("Canvas/MainScreen/News/Badge"));
            Assert.Equal("News.raiting Source=2 Action=dislike", EventManager.Logged[EventManager.Logged.Count - 1]);

            Play.Restart("menu");
            Assert.False(Play.Shown("Canvas/MainScreen/News/Badge"));
            Assert.True(Play.Shown("Canvas/MainScreen/News/Item1/Liked"));
            Assert.True(Play.Shown("Canvas/MainScreen/News/Item2/Disliked"));
            Assert.False(Play.Shown("Canvas/MainScreen/News/Item2/Liked"));
            // Ratings persist per app version and item. A dislike is stored as 0, and the default
            // of -1 tells an unset key apart.
            Assert.Equal(0, PlayerPrefs.GetInt("NewsRate_" + Application.version + "_2", -1));
        }

        [Fact]
        public void OneGoodsIsInTheCabinAndClearTakesItOutForGood()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/GoodsButton");
            // Choosing a second goods item replaces the first: only one is installed and saved,
            // and the first item can be chosen again.
            Play.Run("click Canvas/Goods/cup/Choose");
            Play.Run("click Canvas/Goods/flowers/Choose");
            Assert.Equal("flowers", Stats.BaseGoodsCabine);
            Assert.True(Play.Shown("Canvas/Goods/flowers/Installed"));
            Assert.False(Play.Shown("Canvas/Goods/cup/Installed"));
            Assert.True(Play.Shown("Canvas/Goods/cup/Choose"));

            Play.Restart("menu");
            Play.Run("click Canvas/MainScreen/GoodsButton");
            Assert.True(Play.Shown("Canvas/Goods/flowers/Installed"));
            // Clear removes the installed item, and after a restart it is still gone.
            Play.Run("click Canvas/Goods/Clear");
            Assert.True(Play.Shown("Canvas/Goods/flowers/Choose"));

            Play.Restart("menu");
            Play.Run("click Canvas/MainScreen/GoodsButton");
            Assert.False(Play.Shown("Canvas/Goods/flowers/Installed"));
        }

        [Fact]
        public void APaletteColourRepaintsTheTrainAndIsKeptForIt()
        {
            Play.Fresh("menu");
            Assert.True(Play.Shown("Canvas/Colors/Palette"));
            Assert.Equal("81-717.5_Red", Body().GetTexture("_MainTex").name);
            // Palette Green saves colour index 2 for this train, swaps the body texture to the
            // matching one, stores that texture in SkinSave.Skin and shows the Dust control.
            Play.Run("click Canvas/Colors/Palette/Green");
            Assert.Equal(2, Stats.GetColorTrain("81-717.5"));
            Assert.Equal("81-717.5_Green", Body().GetTexture("_MainTex").name);
            Assert.Same(Body().GetTexture("_MainTex"), SkinSave.Skin);
            Assert.True(Play.Shown("Canvas/Colors/Dust"));

            Play.Restart("menu");
            Assert.Equal("81-717.5_Green", Body().GetTexture("_MainTex").name);
            Assert.True(Play.Get<Image>("Canvas/Colors/Palette/Green/Current").enabled);
            Assert.False(Play.Get<Image>("Canvas/Colors/Palette/Red/Current").enabled);
        }

        /// <summary>
        /// The body uses the garage train's second shared material.
        /// </summary>
        static Material Body() { return Play.Get<MeshRenderer>("Garage/81-717.5(Clone)").sharedMaterials[1]; }

        [Fact]
        public void ACustomColourSlotIsKeptOnlyWhenSaved()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/PaintButton");
            // Slot 1 gets a green line colour and mask 1 and is then saved. Slot 2 gets red in _C1
            // but is never saved.
            Play.Run("click Canvas/Paint/Controls/Slot1");
            Play.Run("click Canvas/Paint/Controls/LineColor");
            Play.Run("call Canvas/Paint/Controls/Picker CUIColorPicker.Pick 00FF00");
            Play.Run("click Canvas/Paint/Controls/Mask1");
            Play.Run("click Canvas/Paint/Controls/Save");
            Assert.Equal((Color)Color.green, Play.Get<Image>("Canvas/Paint/Controls/Slot1/Line").color);
            Play.Run("click Canvas/Paint/Controls/Slot2");
            Play.Run("call Canvas/Paint/Controls/Picker CUIColorPicker.Pick FF0000");
            Assert.Equal(Color.red, Exterior().GetColor("_C1"));

            // After a restart, slot 1's saved colour and livery texture come back. Slot 2 is white
            // again and has no saved key.
            Play.Restart("menu");
            Play.Run("click Canvas/MainScreen/PaintButton");
            Assert.Equal(Color.blue, Exterior().GetColor("_C2"));
            Play.Run("click Canvas/Paint/Controls/Slot1");
            Assert.Equal(Color.green, Exterior().GetColor("_C2"));
            Assert.Equal("Livery1", Exterior().GetTexture("_MainTex").name);
            Play.Run("click Canvas/Paint/Controls/Slot2");
            Assert.Equal(Color.white, Exterior().GetColor("_C1"));
            Assert.False(PlayerPrefs.HasKey("Train1_ColorSlot_2"));
        }

        static Material Exterior()
        {
            var view = Play.Get<TrainColor>("Canvas/Paint/Train");
            // Reads the private ExteriorMaterial field of the paint view by reflection, since the
            // test needs the material that the view changes.
            return (Material)typeof(TrainColor).GetField("ExteriorMaterial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
        }
    }
}
