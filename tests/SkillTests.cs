/*
 * Checks how the HUD skill buttons behave. Skills 001 and 002 are free on their first use and need
 * a watched ad after a Restart. The ad rules cover no ad ready, a boss level and an unrewarded ad,
 * along with the fly-in animation of the button. Skill003 runs a saved mm:ss countdown: its first
 * grant is free, and every later grant needs an ad and is capped at 1800 seconds.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class SkillTests : GameTest
    {
        private const string H = "GamingPanel/";

        /// <summary>
        /// Maps skill 1 to GameCtrl.Skill1 and any other number to Skill2. The helper is only
        /// called with 1 or 2.
        /// </summary>
        private static int Running(int skill)
        {
            return skill == 1 ? GameCtrl.S.Skill1 : GameCtrl.S.Skill2;
        }

        [Fact]
        public void Skills001And002AreFreeFirstThenCostAnAd()
        {
            StartGame();
            for (int s = 1; s <= 2; s++)
            {
                Tap(H + "m_BtnSkill00" + s);
                Assert.Equal(1, Running(s));
                Assert.False(IsShown(H + "m_BtnSkill00" + s));
            }
            Assert.Equal(0, Data.GetTotalWatchADCount());
            // Both free runs end within 30 seconds, so both flags are 0 again.
            Host.Run(30);
            Assert.Equal(0, Running(1) + Running(2));

            Restart();
            for (int s = 1; s <= 2; s++)
            {
                // After Restart the free badge is hidden, and each tap costs one ad, so the total
                // equals the skill number: 1, then 2.
                Assert.False(IsShown(H + "m_BtnSkill00" + s + "/Free"));
                Tap(H + "m_BtnSkill00" + s);
                Assert.Equal(1, Running(s));
                Assert.Equal(s, Data.GetTotalWatchADCount());
            }
        }

        [Fact]
        public void SkillAdRulesAndFlyInPrompt()
        {
            const string B = H + "m_BtnSkill001";
            StartGame();
            Tap(B);
            Tap(H + "m_BtnSkill002");
            // The mowed share, the 24 seconds and the three missions set the conditions checked
            // next. With no ad ready the button is hidden, and once one is ready the button shows
            // with its Animator enabled.
            GameCtrl.S.MowedPercent = 0.9f;
            Host.Run(24);
            for (int i = 0; i < 3; i++) Data.AddMissionNum();
            AdsMgr.S.adReady = false;
            Host.Frame();
            Assert.False(IsShown(B));
            AdsMgr.S.adReady = true;
            Host.Frame();
            Assert.True(Find(B).GetComponent<Animator>().enabled);
            // A tap at 24 seconds, while the skill is still running, counts no ad.
            Tap(B);
            Assert.Equal(0, Data.GetTotalWatchADCount());

            Host.Run(6);
            AdsMgr.S.adReady = false;
            Tap(B);
            Assert.Equal("No video available, try again later", TextAt("FloatMessagePanel/m_MsgText"));
            AdsMgr.S.adReady = true;
            GameCtrl.S.IsBossLevel = true;
            // The boss-level tap must neither start the skill nor count an ad, since Skill1 is
            // still 0 after the unrewarded tap and the final total is 1.
            Tap(B);
            GameCtrl.S.IsBossLevel = false;
            AdsMgr.S.adRewarded = false;
            Tap(B);
            Assert.Equal(0, GameCtrl.S.Skill1);
            AdsMgr.S.adRewarded = true;
            Tap(B);
            Assert.Equal(1, GameCtrl.S.Skill1);
            Assert.Equal(1, Data.GetTotalWatchADCount());
        }

        [Fact]
        public void Skill003CountsDownIsSavedAndResumes()
        {
            StartGame();
            Tap(H + "m_BtnSkill003");
            Assert.False(IsShown(H + "m_BtnSkill003"));
            // A free grant shows 02:59 right away and 02:49 after 10.5 seconds, with 169 seconds
            // saved.
            Assert.Equal("02:59", TextAt(H + "Skill002TimesShow"));
            Assert.Equal(0, Data.GetTotalWatchADCount());
            Host.Run(10.5f);
            Assert.Equal("02:49", TextAt(H + "Skill002TimesShow"));
            Assert.Equal(169, Data.Skill003DurTime);

            Restart();
            // After Restart the display shows 02:48. Opening the Skill003 panel pauses the
            // shooter.
            Assert.Equal("02:48", TextAt(H + "Skill002TimesShow"));
            Tap(H + "Btn_Skill003B");
            Assert.True(GameCtrl.S.MainShooter.IsUIStop);
            Tap("Skill003Panel/m_BtnSkill003");
            Host.Run(2);
            // A rewarded ad adds 180 seconds: 168 + 180 = 348, and 2 seconds later 346 = 05:46, so
            // the timer keeps running while the panel is open.
            Assert.Equal("05:46", TextAt("Skill003Panel/m_Skill003TimesText"));
            Assert.Equal(1, Data.GetTotalWatchADCount());
            Tap("Skill003Panel/m_BtnBGBack");
            Assert.Equal("05:46", TextAt(H + "Skill002TimesShow"));
            Assert.False(GameCtrl.S.MainShooter.IsUIStop);
        }

        [Fact]
        public void Skill003EndsAndLaterGrantsNeedAnAdUpToTheCap()
        {
            const string B = H + "m_BtnSkill003";
            StartGame();
            Tap(B);
            // 181 seconds outlast the 180-second grant. The button comes back and the countdown
            // text is hidden.
            Host.Run(181);
            Assert.True(IsShown(B));
            Assert.False(IsShown(H + "Skill002TimesShow"));

            AdsMgr.S.adReady = false;
            Tap(B);
            Assert.Equal("No video available, try again later", TextAt("FloatMessagePanel/m_MsgText"));
            AdsMgr.S.adReady = true;
            GameCtrl.S.IsBossLevel = true;
            Tap(B);
            GameCtrl.S.IsBossLevel = false;
            AdsMgr.S.adRewarded = false;
            Tap(B);
            Assert.False(IsShown(H + "Skill002TimesShow"));

            AdsMgr.S.adRewarded = true;
            // Eleven rewarded grants reach the 1800-second cap, shown as 29:59. A further grant
            // from the panel keeps it at 1800.
            for (int i = 0; i < 11; i++) Tap(B);
            Assert.Equal(1800, Data.Skill003DurTime);
            Assert.Equal("29:59", TextAt(H + "Skill002TimesShow"));
            Tap(H + "Btn_Skill003B");
            Tap("Skill003Panel/m_BtnSkill003");
            Assert.Equal(1800, Data.Skill003DurTime);
        }
    }
}
