/*
 * Checks the rate-us stars and the rating prompt through the PlayerPrefs keys Rated and NumRated
 * and through Application.openedUrls. Three stars set Rated without opening a market link and hide
 * the stars from the next start. Four stars open one URL and hide the stars at once. NumRated
 * counts menu starts until the prompt, which Later resets and NoThanks stops.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RateUsTests
    {
        [Fact]
        public void ThreeStarsLightThreeAndStayRatedAfterRestart()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/MainScreen/RateUs/Stars/Star3");
            Assert.True(Play.Shown("Canvas/MainScreen/RateUs/Stars/Star3/Lit"));
            Assert.False(Play.Shown("Canvas/MainScreen/RateUs/Stars/Star4/Lit"));
            Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
            Assert.Empty(Application.openedUrls.FindAll(u => u.StartsWith("market")));

            Play.Restart("menu");
            Assert.False(Play.Shown("Canvas/MainScreen/RateUs/Stars"));
            Assert.Empty(Play.Errors);
        }

        [Fact]
        public void FourStarsOpenTheStorePageAndHideTheStars()
        {
            Play.Fresh("menu");
            // Cleared so that Single counts only this click's URL.
            Application.openedUrls.Clear();
            Play.Run("click Canvas/MainScreen/RateUs/Stars/Star4");
            Assert.Single(Application.openedUrls);
            Assert.False(Play.Shown("Canvas/MainScreen/RateUs/Stars"));
        }

        [Fact]
        public void PromptIsDueAfterItsCountThenLaterStartsTheCountAgainAndNoThanksEndsIt()
        {
            Play.Fresh("menu");
            // Fresh plus two Restarts is three starts, and NumRated reads 3. The fourth start
            // brings it to 4, where Play shows the prompt.
            for (int i = 0; i < 2; i++)
                Play.Restart("menu");
            Assert.Equal(3, PlayerPrefs.GetInt("NumRated"));
            Assert.False(PlayerPrefs.HasKey("Rated"));

            Play.Restart("menu");
            Play.Run("click Canvas/MainScreen/Play");
            Assert.True(Play.Shown("Canvas/RateWindow"));
            Assert.Equal(4, PlayerPrefs.GetInt("NumRated"));

            // Later hides the prompt and restarts the count from 0 without setting Rated.
            Play.Run("click Canvas/RateWindow/Later");
            Assert.False(Play.Shown("Canvas/RateWindow"));
            Assert.Equal(0, PlayerPrefs.GetInt("NumRated"));
            Assert.False(PlayerPrefs.HasKey("Rated"));

            Play.Restart("menu");
            Assert.Equal(1, PlayerPrefs.GetInt("NumRated"));
            // After NoThanks, a further Restart leaves the count at 1.
            Play.Run("call Canvas/RatePromo RateUsPromo.NoThanks");
            Play.Restart("menu");
            Assert.Equal(1, PlayerPrefs.GetInt("NumRated"));
        }
    }
}
