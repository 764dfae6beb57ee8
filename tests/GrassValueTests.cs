/*
 * Checks the grass-value item on the game panel: paid upgrades and their rising cost, the mask
 * over the button when coins run short, the free ad that raises the level, the ground notice and
 * the level cap. The ad button appears only after the fireAutomaticData unlock is set and some
 * upgrade taps have been made.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class GrassValueTests : GameTest
    {
        /// <summary>
        /// Path prefix of the grass-value item under the game panel.
        /// </summary>
        private const string G = "GamingPanel/m_GrassValueItem/";

        /// <summary>
        /// Taps upgrade at most 40 times and stops as soon as the free-ad button shows, so the loop
        /// ends even if it never appears.
        /// </summary>
        private static void TapUntilAdShows()
        {
            for (int i = 0; i < 40 && !IsShown(G + "m_FreeAdReward"); i++)
            {
                Tap(G + "UpgradeBtn");
            }
        }

        [Fact]
        public void UpgradePaysAndAdRaisesTheLevelFree()
        {
            StartGame();
            // 150 coins less a level-1 cost of 100 leave 50. The next cost is 400.
            PlayerInfoMgr.AddCoins(150);
            Assert.False(IsShown(G + "m_MaskBtnImg"));
            Tap(G + "UpgradeBtn");
            Assert.Equal("50", TextAt("GamingPanel/m_GoldText"));
            Assert.Equal("Lv:2", TextAt(G + "LvText"));
            Assert.Equal("400", TextAt(G + "m_UpgradeCost"));

            // With 50 coins against a cost of 400, the tap pays nothing and keeps the level. The
            // mask then covers the button.
            Tap(G + "UpgradeBtn");
            Assert.Equal("50", Data.GetCoins().ToString());
            Assert.Equal("Lv:2", TextAt(G + "LvText"));
            Assert.True(IsShown(G + "m_MaskBtnImg"));
            Assert.False(IsShown(G + "m_FreeAdReward"));

            Data.fireAutomaticData.IsUnlock = true;
            TapUntilAdShows();
            Tap(G + "m_FreeAdReward");
            Assert.Equal("Lv:3", TextAt(G + "LvText"));
            Assert.Equal("50", Data.GetCoins().ToString());
        }

        [Fact]
        public void AdGroundNoticeAndMaxLevelRules()
        {
            StartGame();
            Data.fireAutomaticData.IsUnlock = true;
            // With no ad ready, the free-ad button does not show even after 40 taps.
            AdsMgr.S.adReady = false;
            TapUntilAdShows();
            Assert.False(IsShown(G + "m_FreeAdReward"));
            AdsMgr.S.adReady = true;
            TapUntilAdShows();
            AdsMgr.S.adRewarded = false;
            // The tap is handled, but with no reward the level stays at 1.
            Assert.True(Tap(G + "m_FreeAdReward"));
            Assert.Equal(1, Data.grassvalueData.GrassValueLv);

            // At level 25, an upgrade with 62500 coins brings up the ground notice. A ground
            // level-up bought with 1000 more coins hides it again.
            Data.grassvalueData.GrassValueLv = 25;
            PlayerInfoMgr.AddCoins(62500);
            Tap(G + "UpgradeBtn");
            Assert.True(IsShown(G + "m_GroundImg"));
            PlayerInfoMgr.AddCoins(1000);
            Tap("GamingPanel/MapBtn");
            Tap("GroundLevelUpPanel/m_CostBtn");
            Assert.False(IsShown(G + "m_GroundImg"));

            // From level 299 the tap takes no coins. The item reads Lv:300 and Max, and the mask
            // stays on the button.
            Data.grassvalueData.GrassValueLv = 299;
            PlayerInfoMgr.AddCoins(9000000);
            Tap(G + "UpgradeBtn");
            Assert.Equal("9000000", Data.GetCoins().ToString());
            Assert.Equal("Lv:300", TextAt(G + "LvText"));
            Assert.Equal("Grass Value: Max", TextAt(G + "DesText"));
            Assert.True(IsShown(G + "m_MaskBtnImg"));
        }
    }
}
