/*
 * Drives the shooter's refill prompt. An empty shooter shows the add button and, after about nine
 * seconds, opens the shooter panel and pauses the gun. A refill for diamonds or through a rewarded
 * ad sets the count back to 250 and resumes play. Closing the panel without a refill resumes the
 * gun too, and the prompt returns after about ten more seconds.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class ShooterTests : GameTest
    {
        /// <summary>
        /// Gives the main shooter from the GameCtrl singleton. Read it again after each Restart so
        /// the current instance is used.
        /// </summary>
        static Shooter Gun
        {
            get { return TMonoSingleton<GameCtrl>.S.MainShooter; }
        }

        [Fact]
        public void EmptyShooterOffersARefillForDiamondsOrAnAd()
        {
            StartGame();
            // A saved count of 0 is restored after Restart, which is why the HUD shows 0/250 and
            // the add button.
            Data.SetShooterCount(0);
            Restart();
            Assert.True(IsShown("GamingPanel/m_BtnAddShooter"));
            Assert.Equal("0/250", TextAt("GamingPanel/m_ShooterText"));
            // The panel is still closed at 8.5 seconds and open by 9.5, which pins the delay of
            // the prompt into that window.
            Host.Run(8.5f);
            Assert.False(IsOpen(UIID.ShooterPanel));
            Host.Run(1);
            Assert.True(IsOpen(UIID.ShooterPanel));
            Assert.True(Gun.IsUIStop);

            // Nine diamonds are refused with a message and the panel stays open. Adding three
            // gives 12, and the refill leaves 2, so it costs 10.
            Data.AddDiamonNum(9);
            Tap("ShooterPanel/m_DiamondBtn");
            Assert.Equal("Not enough diamonds", TextAt("FloatMessagePanel/m_MsgText"));
            Assert.True(IsOpen(UIID.ShooterPanel));
            Data.AddDiamonNum(3);
            Tap("ShooterPanel/m_DiamondBtn");
            Assert.Equal(2, Data.GetDiamonNum());
            Assert.Equal(250, Gun.LastCount);
            Assert.Equal(250, Data.GetShooterCount());
            Assert.Equal("250/250", TextAt("GamingPanel/m_ShooterText"));
            Assert.False(Gun.IsUIStop || IsOpen(UIID.ShooterPanel) || IsShown("GamingPanel/m_BtnAddShooter"));
        }

        [Fact]
        public void AdRefillAndCloseResumeTheShooter()
        {
            StartGame();
            // Setting LastCount to 0 directly empties the gun. Ten seconds later the panel is open
            // for the ad taps.
            Gun.LastCount = 0;
            Host.Run(10);
            AdsMgr.S.adReady = false;
            Tap("ShooterPanel/m_VedioFree");
            Assert.Equal("No video available, try again later", TextAt("FloatMessagePanel/m_MsgText"));
            AdsMgr.S.adReady = true;
            // An ad that plays but gives no reward leaves the count at 0.
            AdsMgr.S.adRewarded = false;
            Tap("ShooterPanel/m_VedioFree");
            Assert.Equal(0, Gun.LastCount);

            // Closing without a refill resumes the gun. The panel reopens between 9.5 and 10.5
            // seconds later, because the count is still 0.
            Tap("ShooterPanel/m_CloseBtn");
            Assert.False(Gun.IsUIStop || IsOpen(UIID.ShooterPanel));
            Host.Run(9.5f);
            Assert.False(IsOpen(UIID.ShooterPanel));
            Host.Run(1);
            Assert.True(IsOpen(UIID.ShooterPanel));

            AdsMgr.S.adRewarded = true;
            Tap("ShooterPanel/m_VedioFree");
            Assert.Equal(250, Gun.LastCount);
            // Only the rewarded ad counts as watched, so the total is 1 even though an unrewarded
            // ad ran earlier.
            Assert.Equal(1, Data.GetTotalWatchADCount());
            Assert.False(Gun.IsUIStop || IsOpen(UIID.ShooterPanel));
        }
    }
}
