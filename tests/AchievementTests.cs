/*
 * Checks the ground-level achievement from start to finish. Ground level-ups bought with coins
 * move its counter, and the first time a target is reached a warning panel opens. The achievement
 * panel then pays diamonds on claim and moves the target up. Data is poked directly near the end
 * to skip to a high achievement level.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class AchievementTests : GameTest
    {
        /// <summary>
        /// Opens the ground panel from the map button and taps its cost button. The level rises
        /// only when the coins cover the cost.
        /// </summary>
        static void GroundUp()
        {
            Tap("GamingPanel/MapBtn");
            Tap("GroundLevelUpPanel/m_CostBtn");
        }

        [Fact]
        public void GroundLevelUpsReachAnAchievementThatIsClaimedForDiamonds()
        {
            StartGame();
            PlayerInfoMgr.AddCoins(new BigInteger(13000));
            GroundUp();
            Assert.Equal("Upgrade the ground", TextAt("AchievementWarnPanel/m_NameText"));
            Tap("AchievementWarnPanel/m_CloseBtn");
            // A second level-up, while the first target is still unclaimed, opens no new warning.
            GroundUp();
            Assert.False(IsOpen(UIID.AchievementWarnPanel));

            Tap("GamingPanel/m_AchievementBtn");
            Assert.Equal("Upgrade the ground", TextAt("MyAchievementPanel/m_NameTexts[3]"));
            // Progress may pass the target, as in 2/1. Row 1 is at 0/1, so its claim button stays
            // hidden.
            Assert.Equal("2/1", TextAt("MyAchievementPanel/m_ValueTexts[3]"));
            Assert.Equal("0/1", TextAt("MyAchievementPanel/m_ValueTexts[1]"));
            Assert.False(IsShown("MyAchievementPanel/m_ClaimBtns[1]"));
            Tap("MyAchievementPanel/m_ClaimBtns[3]");
            Assert.Equal(10, Data.GetDiamonNum());
            // The claim pays 10 diamonds and raises the target from 1 to 3, so the row reads 2/3
            // and can't be claimed again yet.
            Assert.Equal("2/3", TextAt("MyAchievementPanel/m_ValueTexts[3]"));
            Assert.False(IsShown("MyAchievementPanel/m_ClaimBtns[3]"));
            Tap("MyAchievementPanel/m_CloseBtn");

            GroundUp();
            // The third level-up reaches 3 of 3 and opens the warning again. Coins end at exactly
            // 0, so the 13000 added cover exactly three level-ups from level 1.
            Assert.True(IsOpen(UIID.AchievementWarnPanel));
            Assert.Equal(4, Data.GetGroundLv());
            Assert.Equal("0", Data.GetCoins().ToString());

            // Sets the ground achievement's level to 5 and clears isShowWarn. The fifth ground
            // level bought next then opens no warning.
            var top = Data.myAchievementData.GetAchLvData(3);
            top.lv = 5;
            top.isShowWarn = false;
            PlayerInfoMgr.AddCoins(new BigInteger(27000));
            Tap("AchievementWarnPanel/m_CloseBtn");
            GroundUp();
            Assert.Equal(5, Data.GetGroundLv());
            Assert.False(IsOpen(UIID.AchievementWarnPanel));
        }
    }
}
