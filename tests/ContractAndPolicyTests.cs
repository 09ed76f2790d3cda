/*
 * Checks two menu screens. The daily contract hides the main screen and slides its paper to the
 * origin within 0.6 s. It shows Signed after Agree and brings the menu back on Resume. The privacy
 * policy button appears only once AMEvents.Policy.Ready is set and then opens PrivacyUrl.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ContractAndPolicyTests
    {
        [Fact]
        public void ContractSlidesInHidesTheMenuAndCloseBringsItBack()
        {
            Play.Fresh("menu");
            Play.Run("click Canvas/DailyButton");
            Assert.False(Play.Shown("Canvas/MainScreen"));
            Play.Run("wait 0.6");
            Assert.Equal(Vector3.zero, Play.Get<Transform>("Canvas/DailyContract/Contract/Paper").localPosition);

            Play.Run("click Canvas/DailyContract/Contract/Paper/Agree");
            Assert.True(Play.Shown("Canvas/DailyContract/Contract/Paper/Signed"));
            Play.Run("click Canvas/DailyContract/Contract/Paper/Resume");
            Assert.False(Play.Shown("Canvas/DailyContract/Contract"));
            Assert.True(Play.Shown("Canvas/MainScreen"));
            Assert.True(Play.Shown("Canvas/DailyButton"));
        }

        [Fact]
        public void PolicyOpensItsUrlOnlyOnceTheSdkHasIt()
        {
            // Ready is static, so the finally block sets it back to true for later tests even when
            // an assertion fails.
            AMEvents.Policy.Ready = false;
            try
            {
                Play.Fresh("menu");
                Play.Run("wait 1");
                Assert.False(Play.Shown("Canvas/MainScreen/Policy/PrivacyPolicy"));

                AMEvents.Policy.Ready = true;
                Play.Run("wait 1");
                // Clearing the list first leaves only the URL that the click opens.
                Application.openedUrls.Clear();
                Play.Run("click Canvas/MainScreen/Policy/PrivacyPolicy");
                Assert.Equal(new[] { AMEvents.Policy.PrivacyUrl }, Application.openedUrls.ToArray());
            }
            finally { AMEvents.Policy.Ready = true; }
        }
    }
}
