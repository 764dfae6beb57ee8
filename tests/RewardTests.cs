/*
 * Walks the reward panel through four payouts, reading coins from Data before and after each one.
 * Each payout pays once and closes the panel: by the double button with a rewarded ad, by the
 * plain claim button, or by the Escape key. The multiplier label and the double button depend on
 * the amount and on the ad state that AdsMgr holds.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class RewardTests : GameTest
    {
        /// <summary>
        /// Returns the current coin count as a string so it can be compared directly with the
        /// expected digits.
        /// </summary>
        static string Coins
        {
            get { return Data.GetCoins().ToString(); }
        }

        [Fact]
        public void RewardPaysOnceByClaimAdOrBackKey()
        {
            StartGame();
            UIMgr.S.OpenPanel(UIID.RewardPanel, 5000);
            Assert.Equal("+5K Coins", TextAt("RewardPanel/m_TxtReward"));
            Assert.Equal("Claim x 2", TextAt("RewardPanel/m_TxtDouble"));
            // With a rewarded ad, 5000 at "x 2" pays 10000. The balance starts from zero, so 10000
            // is exactly the doubled amount.
            Tap("RewardPanel/m_BtnDouble");
            Assert.Equal("10000", Coins);
            Assert.False(IsOpen(UIID.RewardPanel));

            UIMgr.S.OpenPanel(UIID.RewardPanel, 2000);
            Assert.Equal("Claim x 3", TextAt("RewardPanel/m_TxtDouble"));
            // When an ad runs without a reward, the double button must pay nothing and leave the
            // panel open, so the plain claim then pays the base 2000: 10000 + 2000 = 12000.
            AdsMgr.S.adRewarded = false;
            Tap("RewardPanel/m_BtnDouble");
            Assert.True(IsOpen(UIID.RewardPanel));
            Tap("RewardPanel/m_BtnClaim");
            Assert.Equal("12000", Coins);
            Assert.False(IsOpen(UIID.RewardPanel));

            AdsMgr.S.adRewarded = true;
            UIMgr.S.OpenPanel(UIID.RewardPanel, 2000);
            Tap("RewardPanel/m_BtnDouble");
            // With the reward on again, 2000 at "x 3" pays 6000: 12000 + 6000 = 18000.
            Assert.Equal("18000", Coins);

            // With no ad ready, the double button is hidden. The Escape key then pays the base
            // amount once: 18000 + 2001 = 20001.
            AdsMgr.S.adReady = false;
            UIMgr.S.OpenPanel(UIID.RewardPanel, 2001);
            Assert.Equal("Claim x 2", TextAt("RewardPanel/m_TxtDouble"));
            Assert.False(IsShown("RewardPanel/m_BtnDouble"));
            Host.PressKey(KeyCode.Escape);
            Assert.Equal("20001", Coins);
            Assert.False(IsOpen(UIID.RewardPanel));
        }
    }
}
