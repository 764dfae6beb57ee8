/*
 * Checks when the wheel button appears on the HUD: after the ground is raised to level two, or
 * after a third mission is added and the game restarts. It also opens the wheel panel and checks
 * the descriptions of its slots, one per wheel table row.
 */
using Xunit;

namespace SydaTia.Game.Tests
{
    public class WheelTests : GameTest
    {
        [Fact]
        public void WheelShowsFromGroundTwoWithASlotPerRow()
        {
            StartGame();
            Assert.False(IsShown("GamingPanel/m_BtnWheel"));
            // 1500 coins pay for the ground level-up through the map panel. After it the wheel
            // tips and button appear.
            PlayerInfoMgr.AddCoins(1500);
            Tap("GamingPanel/MapBtn");
            Tap("GroundLevelUpPanel/m_CostBtn");
            Assert.True(IsShown("GamingPanel/WheelTips"));
            // Tap reports whether the button could be tapped. Opening the wheel raises the saved
            // tap count to 1.
            Assert.True(Tap("GamingPanel/m_BtnWheel"));
            Assert.True(IsOpen(UIID.WheelPanel));
            Assert.Equal(1, Data.GetWheelTapTimes());
            Tap("WheelPanel/m_CloseBtn");
            Restart();
            Tap("GamingPanel/m_BtnWheel");
            Assert.Equal("200", TextAt("WheelPanel/m_WheelObjs[0]/m_TxtDes"));
            Assert.Equal("Diamonds", TextAt("WheelPanel/m_WheelObjs[1]/m_TxtDes"));
            Assert.Equal("1K", TextAt("WheelPanel/m_WheelObjs[4]/m_TxtDes"));
            Assert.Equal("Full shots", TextAt("WheelPanel/m_WheelObjs[5]/m_TxtDes"));
            Tap("WheelPanel/m_CloseBtn");
            Assert.False(IsOpen(UIID.WheelPanel));
        }

        [Fact]
        public void WheelShowsFromMissionThree()
        {
            StartGame();
            // Two missions are not enough even after Restart, and the button shows only once a
            // third is added and the game restarts.
            Data.AddMissionNum();
            Data.AddMissionNum();
            Restart();
            Assert.False(IsShown("GamingPanel/m_BtnWheel"));
            Data.AddMissionNum();
            Restart();
            Assert.True(IsShown("GamingPanel/m_BtnWheel"));
        }
    }
}
