/*
 * Checks a new save on first start: zero coins and diamonds, a full 250/250 shooter, an "X 1" gold
 * multiplier, and one scroll row for each weapon and mower table entry. The guide panel opens only
 * on that first start. Closing it with the guide button keeps it closed after Restart, even if a
 * guide is then shown and ended by hand.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartOpensTheHudWithANewSave()
        {
            StartGame();

            Assert.Equal("0", TextAt("GamingPanel/m_GoldText"));
            Assert.Equal("0", TextAt("GamingPanel/m_DiamonText"));
            Assert.Equal("250/250", TextAt("GamingPanel/m_ShooterText"));
            Assert.Equal("X 1", TextAt("GamingPanel/m_GoldAddText"));
            // The scroll gets one child for each row of the weapon and mower tables together.
            Assert.Equal(TDWeaponTable.count + TDMowerTable.count, Find("GamingPanel/m_Scroll/Content").transform.childCount);
            Assert.True(IsOpen(UIID.MyGuidePanel));

            Tap("GamingPanel/m_GuideBtn");

            Assert.False(IsOpen(UIID.MyGuidePanel));

            Restart();
            Assert.False(IsOpen(UIID.MyGuidePanel));
            // Calling ShowGuideByButton and then EndGuide by hand must leave MyGuidePanel closed.
            GuideShowControl.S.ShowGuideByButton(Find("GamingPanel/m_GoldText").transform.rectTransform());
            GuideShowControl.S.EndGuide();
            Assert.False(IsOpen(UIID.MyGuidePanel));
        }
    }
}
