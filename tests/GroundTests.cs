/*
 * Checks the ground level-up panel opened from the map button. The panel pauses the main shooter
 * while open. A paid level-up raises the gold multiplier and counts toward the ground achievement.
 * With too few coins, nothing is paid, and the map button's hint follows the coin count.
 */
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class GroundTests : GameTest
    {
        /// <summary>
        /// True while the main shooter is held by an open panel.
        /// </summary>
        private static bool ShooterPaused
        {
            get { return GameCtrl.S.MainShooter.IsUIStop; }
        }

        [Fact]
        public void GroundLevelUpPaysAndRaisesTheMultiplier()
        {
            StartGame();
            PlayerInfoMgr.AddCoins(1500);
            Tap("GamingPanel/MapBtn");
            Assert.Equal("1K", TextAt("GroundLevelUpPanel/m_Text"));
            Assert.True(ShooterPaused);

            Tap("GroundLevelUpPanel/m_CostBtn");

            Assert.False(IsOpen(UIID.GroundLevelUpPanel));
            Assert.False(ShooterPaused);
            // 1500 coins less the 1K cost leave 500; level 2 shows the multiplier as X 2.
            Assert.Equal("500", Data.GetCoins().ToString());
            Assert.Equal(2, Data.GetGroundLv());
            Assert.Equal("X 2", TextAt("GamingPanel/m_GoldAddText"));
            Assert.Equal(1, Data.myAchievementData.GetAchLvData(3).value);
        }

        [Fact]
        public void TooFewCoinsNotNowAndHint()
        {
            StartGame();
            // 999 is one short of the 1K cost, so the tap leaves the panel open and the level at
            // 1.
            PlayerInfoMgr.AddCoins(999);
            Tap("GamingPanel/MapBtn");
            Tap("GroundLevelUpPanel/m_CostBtn");
            Assert.True(IsOpen(UIID.GroundLevelUpPanel));
            Assert.Equal("999", Data.GetCoins().ToString());
            Assert.Equal(1, Data.GetGroundLv());
            Tap("GroundLevelUpPanel/m_NotNowgBtn");
            Assert.False(IsOpen(UIID.GroundLevelUpPanel));
            Assert.False(ShooterPaused);

            // The hint shows only above 1200 coins: it stays hidden at 1200, shows at 1201 and
            // hides again at 1199. Each step runs 1.1 seconds of frames before it reads the hint.
            PlayerInfoMgr.AddCoins(201);
            Host.Run(1.1f);
            Assert.False(IsShown("GamingPanel/MapBtn/Hint"));
            PlayerInfoMgr.AddCoins(1);
            Host.Run(1.1f);
            Assert.True(IsShown("GamingPanel/MapBtn/Hint"));
            PlayerInfoMgr.AddCoins(-2);
            Host.Run(1.1f);
            Assert.False(IsShown("GamingPanel/MapBtn/Hint"));
        }
    }
}
