/*
 * Checks that changes made during play are saved and come back. Coins, diamonds, the grass upgrade
 * level and a bought mower survive a short wait followed by a fresh start. A save whose mower data
 * is null comes back with mower zero in use and its diamonds reset to zero.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void ChangesAreSavedSoonAndComeBack()
        {
            StartGame();
            PlayerInfoMgr.AddCoins(600);
            Data.AddDiamonNum(60);
            // The upgrade costs 100 coins (600 → 500) and the mower on row 5 costs 50 diamonds (60
            // → 10), as the checks after the reload confirm.
            Tap("GamingPanel/m_GrassValueItem/UpgradeBtn");
            Tap("GamingPanel/m_Scroll/Content/5/m_BuyBtn");
            // Running 1.5 seconds before Host.Clear gives the pending save time to be written. The
            // reloaded values can only match if the save happened within that window.
            Host.Run(1.5f);
            Host.Clear();
            StartGame();

            Assert.Equal("500", TextAt("GamingPanel/m_GoldText"));
            Assert.Equal("10", TextAt("GamingPanel/m_DiamonText"));
            Assert.Equal("Lv:2", TextAt("GamingPanel/m_GrassValueItem/LvText"));
            Assert.True(IsShown("GamingPanel/m_Scroll/Content/5/m_UseBtn"));
            Assert.False(IsShown("GamingPanel/m_Scroll/Content/5/m_BuyBtn"));
        }

        [Fact]
        public void SaveWithoutMowerDataUnlocksMowerZeroAndClearsDiamonds()
        {
            StartGame();
            Data.AddDiamonNum(50);
            // Clearing mowerData before Restart makes the load take its recovery path. Row 4,
            // mower zero, comes back in use, and the 50 diamonds are wiped.
            Data.mowerData = null;
            Restart();

            Assert.Equal("0", TextAt("GamingPanel/m_DiamonText"));
            Assert.True(IsShown("GamingPanel/m_Scroll/Content/4/m_UsingBtn"));
            Assert.False(IsShown("GamingPanel/m_Scroll/Content/4/m_BuyBtn"));
        }
    }
}
