/*
 * Checks the box panel. Queued box values add up into a plain claim and a doubled claim. The
 * doubled claim needs a rewarded ad. The plain claim and closing the panel both write Inter_Box to
 * the console. Boxes are cleared only when something is paid.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class BoxTests : GameTest
    {
        /// <summary>
        /// Queues each value as a box in the save data. It checks that the game panel's counter
        /// shows that many boxes, then opens the box panel.
        /// </summary>
        static void Open(params string[] boxes)
        {
            foreach (string b in boxes)
            {
                Data.AddBoxCountList(b);
            }
            Assert.Equal(boxes.Length.ToString(), TextAt("GamingPanel/m_BoxCountText"));
            Tap("GamingPanel/m_BoxBtn");
        }

        [Fact]
        public void ClaimPaysTheSumAndClearsTheBoxes()
        {
            StartGame();
            Assert.False(IsShown("GamingPanel/m_BoxBtn"));
            Open("100", "2500");
            Assert.Equal("100", TextAt("UnlockBoxPanel/m_BoxList[0]/Text"));
            Assert.Equal("2.5K", TextAt("UnlockBoxPanel/m_BoxList[1]/Text"));
            Assert.False(IsShown("UnlockBoxPanel/m_BoxList[2]"));
            // 100 + 2500 gives $2.6K for the plain claim; the gold claim shows double that,
            // +$5.2K.
            Assert.Equal("$2.6K", TextAt("UnlockBoxPanel/m_huiText"));
            Assert.Equal("+$5.2K", TextAt("UnlockBoxPanel/m_huangText"));

            // The plain claim pays 2600 at once, empties the box list and closes the panel. The
            // box button then hides because no boxes are left.
            Assert.Contains("Inter_Box", Logged(() => Tap("UnlockBoxPanel/m_huiBtn")));
            Assert.Equal("2600", Data.GetCoins().ToString());
            Assert.Empty(Data.BoxCountList);
            Assert.False(IsOpen(UIID.UnlockBoxPanel) || IsShown("GamingPanel/m_BoxBtn"));

            Open("300");
            Assert.Equal("$300", TextAt("UnlockBoxPanel/m_huiText"));
            // The gold claim with a rewarded ad doubles 300 to 600, so coins go from 2600 to 3200.
            Tap("UnlockBoxPanel/m_huangBtn");
            Assert.Equal("3200", Data.GetCoins().ToString());
            Assert.Empty(Data.BoxCountList);
        }

        [Fact]
        public void NoAdOrClosePaysNothingAndKeepsTheBoxes()
        {
            StartGame();
            Open("100");
            // With no ad ready, the gold button shows a floating message and pays nothing.
            AdsMgr.S.adReady = false;
            Tap("UnlockBoxPanel/m_huangBtn");
            Assert.Equal("No video available, try again later", TextAt("FloatMessagePanel/m_MsgText"));
            AdsMgr.S.adReady = true;
            AdsMgr.S.adRewarded = false;
            Tap("UnlockBoxPanel/m_huangBtn");
            Assert.True(IsOpen(UIID.UnlockBoxPanel));

            // Closing pays nothing but keeps the box, so reopening still shows $100.
            Assert.Contains("Inter_Box", Logged(() => Tap("UnlockBoxPanel/m_CloseBtn")));
            Assert.False(IsOpen(UIID.UnlockBoxPanel));
            Assert.Equal("0", Data.GetCoins().ToString());
            Tap("GamingPanel/m_BoxBtn");
            Assert.Equal("$100", TextAt("UnlockBoxPanel/m_huiText"));
        }
    }
}
