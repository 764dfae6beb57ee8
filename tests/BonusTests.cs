/*
 * Checks the timed bonus button on the game panel: when it first appears, its reward label,
 * payment only after a rewarded ad, how long it stays visible, and that it never appears while no
 * ad is ready.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class BonusTests : GameTest
    {
        /// <summary>
        /// Runs frames in half-second steps until the bonus button shows or 80 seconds pass, and
        /// returns the time waited. A result of 80 or more means the button never showed.
        /// </summary>
        static float WaitForBonus()
        {
            float t = Time.time;
            while (!IsShown("GamingPanel/m_BonusButton") && Time.time - t < 80)
            {
                Host.Run(0.5f);
            }
            return Time.time - t;
        }

        [Fact]
        public void BonusIsOfferedForTwentySecondsAndPaysAfterTheAd()
        {
            StartGame();
            Assert.InRange(WaitForBonus(), 43, 75);
            Assert.Equal("1K", TextAt("GamingPanel/m_BonusGetLabel"));
            // With the ad not rewarded, the tap leaves the button up.
            AdsMgr.S.adRewarded = false;
            Tap("GamingPanel/m_BonusButton");
            Assert.True(IsShown("GamingPanel/m_BonusButton"));
            AdsMgr.S.adRewarded = true;
            Tap("GamingPanel/m_BonusButton");
            Assert.Equal("1000", Data.GetCoins().ToString());
            Assert.False(IsShown("GamingPanel/m_BonusButton"));

            Assert.InRange(WaitForBonus(), 20, 75);
            // The offer is still visible 19 seconds after it appears and gone by 20.5 seconds.
            Host.Run(19);
            Assert.True(IsShown("GamingPanel/m_BonusButton"));
            Host.Run(1.5f);
            Assert.False(IsShown("GamingPanel/m_BonusButton"));

            // With no ad ready, the wait runs out the full 80 seconds.
            AdsMgr.S.adReady = false;
            Assert.True(WaitForBonus() >= 80);
        }
    }
}
