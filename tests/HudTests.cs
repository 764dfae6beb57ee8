/*
 * Checks the game panel's HUD: the red point and top tips after the first ad, the tab buttons that
 * scroll the list and move the highlight, and the tips and counters that other game code calls
 * through NewGamingPanel.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class HudTests : GameTest
    {
        const string P = "GamingPanel/";

        /// <summary>
        /// The open game panel cast to its concrete type, so its public show and hide methods can
        /// be called.
        /// </summary>
        static NewGamingPanel Hud
        {
            get { return (NewGamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel); }
        }

        [Fact]
        public void FirstAdShowsRedPointAndTopTips()
        {
            StartGame();
            while (!IsShown(P + "m_BonusButton")) Host.Run(1);
            // The first rewarded ad shows the red point and top tips. The tips close between 5.1
            // and 5.4 seconds.
            Tap(P + "m_BonusButton");
            Assert.True(IsShown(P + "m_RedPoint"));
            Assert.True(IsOpen(UIID.TopTipsPanel));
            Host.Run(4.8f);
            Assert.True(IsOpen(UIID.TopTipsPanel));
            Host.Run(0.3f);
            Assert.False(IsOpen(UIID.TopTipsPanel));

            // The attribute tab clears the red point. Later ad counts bring back neither the red
            // point nor the tips.
            Tap(P + "m_AttributeTabBtn");
            Assert.False(IsShown(P + "m_RedPoint"));
            Data.AddTotalWatchADCount();
            Assert.False(IsShown(P + "m_RedPoint"));
            Assert.False(IsOpen(UIID.TopTipsPanel));
        }

        [Fact]
        public void TabButtonsScrollAndMoveTheHighlight()
        {
            StartGame();
            ScrollRect scroll = Find(P + "m_ScrollRect").GetComponent<ScrollRect>();
            // Each tab, with the scroll position it moves to and the highlight index it lights:
            // mower 0.88 and 2, attribute 0.2 and 1, skill 0 and 0.
            foreach (var tab in new[] { ("m_MowerTabBtn", 0.88f, 2), ("m_AttributeTabBtn", 0.2f, 1), ("m_SkillTabBtn", 0f, 0) })
            {
                Tap(P + tab.Item1);
                Host.Run(0.3f);
                Assert.Equal(tab.Item2, scroll.horizontalNormalizedPosition, 3);
                for (int i = 0; i < 3; i++)
                    Assert.Equal(i == tab.Item3, IsShown(P + "m_TabListImg[" + i + "]"));
            }
            // Scrolling by hand to 0.77 or to 0.09 both light index 1. The stub ScrollRect fires
            // onValueChanged as soon as the value is set.
            scroll.horizontalNormalizedPosition = 0.77f;
            Assert.True(IsShown(P + "m_TabListImg[1]"));
            scroll.horizontalNormalizedPosition = 0.09f;
            Assert.True(IsShown(P + "m_TabListImg[1]"));
        }

        [Fact]
        public void TipsAndCountersForTheGamesCallers()
        {
            StartGame();
            Hud.ShowTapPowerTips();
            Assert.True(IsShown(P + "TapPowerTips"));
            Hud.HideTapPowerTips();
            Assert.False(IsShown(P + "TapPowerTips"));
            Hud.ShowSkill003Tips();
            Assert.True(IsShown(P + "Skill003Tips"));
            Hud.HideSkill003Tips();
            Assert.False(IsShown(P + "Skill003Tips"));

            Hud.OpenWeelPanel();
            Assert.True(IsShown(P + "m_BtnWheel") && IsShown(P + "WheelTips"));
            // The wheel tips stay up for at least 39 seconds and are gone by 41.
            Host.Run(39);
            Assert.True(IsShown(P + "WheelTips"));
            Host.Run(2);
            Assert.False(IsShown(P + "WheelTips"));
            Hud.ShowWheelTips();
            Hud.HideWheelTips();
            Assert.False(IsShown(P + "WheelTips"));

            // The counter reads against a cap of 250. The fill is count/250, so 50 gives 0.2. The
            // add-shooter button shows below 50 and hides at 50.
            Hud.ShowShooterCount(0);
            Assert.Equal("0/250", TextAt(P + "m_ShooterText"));
            Assert.Equal(0f, Find(P + "ShooterDur").GetComponent<Image>().fillAmount);
            Assert.True(IsShown(P + "m_BtnAddShooter"));
            Hud.ShowShooterCount(49);
            Assert.True(IsShown(P + "m_BtnAddShooter"));
            Hud.ShowShooterCount(50);
            Assert.Equal(0.2f, Find(P + "ShooterDur").GetComponent<Image>().fillAmount, 3);
            Assert.False(IsShown(P + "m_BtnAddShooter"));

            // The multiplier label puts X and a space before the given text.
            Hud.SetAddGold("7");
            Assert.Equal("X 7", TextAt(P + "m_GoldAddText"));
        }
    }
}
