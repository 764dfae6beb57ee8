/*
 * Checks the clamping and persistence rules of the save data. Coins, experience and diamonds never
 * go below zero. The lifetime coin total, skins, skill cooldowns, the in-cooldown counter and the
 * ground, box, weapon-ad and day counters keep their limits, and Restart reloads the values that
 * were set. Each test starts from a fresh game and mutates Data or PlayerInfoMgr directly.
 */
using System;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class SaveRulesTests : GameTest
    {
        [Fact]
        public void CoinsExpAndDiamondsClampAndComeBack()
        {
            StartGame();
            PlayerInfoMgr.AddCoins(100);
            Assert.Equal("100", TextAt("GamingPanel/m_GoldText"));
            PlayerInfoMgr.AddCoins(-30);
            Assert.Equal("70", TextAt("GamingPanel/m_GoldText"));
            // Removing 500 from 70 coins clamps to 0 instead of going negative.
            PlayerInfoMgr.AddCoins(-500);
            Assert.Equal("0", TextAt("GamingPanel/m_GoldText"));
            Data.AddExpCount(5);
            Data.AddExpCount(-10);
            Assert.Equal("0", Data.GetExpCount().ToString());
            // Setting a negative experience count directly is clamped to 0 just as a negative add
            // is.
            Data.SetExpCont(-3);
            Assert.Equal("0", Data.GetExpCount().ToString());
            Data.AddExpCount(7);
            Data.AddDiamonNum(10);
            Data.AddDiamonNum(-25);
            Assert.Equal("0", TextAt("GamingPanel/m_DiamonText"));
            Restart();

            Assert.Equal("0", Data.GetCoins().ToString());
            // The total 630 equals 100 + 30 + 500. It grows by the size of every change, including
            // the two removals, even though the second removal was clamped at zero.
            Assert.Equal("630", Data.GetTotalCoins().ToString());
            Assert.Equal("7", Data.GetExpCount().ToString());
            Assert.Equal(0, Data.GetDiamonNum());
        }

        [Fact]
        public void SkinsAndCooldownsComeBackAfterARestart()
        {
            StartGame();
            SkinData skins = Data.skinData;
            Assert.True(skins.GetSkinLvlData(0).unlock);
            Assert.False(skins.GetSkinLvlData(1).unlock);
            // Skin 0 starts unlocked and skin 1 locked. The asserts after Restart show that skin
            // 1, once unlocked and raised one level, comes back at level 1.
            skins.UnlockSkin(1);
            skins.AddSkinLvl(1);
            // AddSkinLvl on the still-locked skin 9 also unlocks it, at level 1.
            skins.AddSkinLvl(9);
            // Id 42 is rejected and usingId stays 0, while id 9 is accepted because it was
            // unlocked just before.
            skins.SetUsingSkin(42);
            Assert.Equal(0, skins.usingId);
            skins.SetUsingSkin(9);
            Data.GetSkillDataList()[1].SetColdTime(12.5f);
            Data.AddInCDSkillList();
            Data.AddInCDSkillList();
            // Two adds and one remove leave the counter at 1, and it is saved. The two removes
            // after Restart bring it to 0, not below.
            Data.RemvoeInCDSkillList();
            Restart();

            skins = Data.skinData;
            Assert.True(skins.GetSkinLvlData(1).unlock);
            Assert.Equal(1, skins.GetSkinLvlData(1).lvl);
            Assert.True(skins.GetSkinLvlData(9).unlock);
            Assert.Equal(1, skins.GetSkinLvlData(9).lvl);
            Assert.Equal(9, skins.usingId);
            Assert.Equal(12.5f, Data.GetSkillDataList()[1].GetColdTime());
            Assert.Equal(1, Data.GetInCDSkillList());
            Data.RemvoeInCDSkillList();
            Data.RemvoeInCDSkillList();
            Assert.Equal(0, Data.GetInCDSkillList());
        }

        [Fact]
        public void GroundNumberBoxListWeaponAdsAndDaysKeepTheirLimits()
        {
            StartGame();
            // Ten calls stop at 9, so the ground number has an upper limit.
            for (int i = 0; i < 10; i++) Data.AddGroundNum();
            Assert.Equal(9, Data.GroundNUm);

            // The list keeps at most four entries: adding a fifth drops the oldest one ("1"), and
            // the HUD count shows 4.
            foreach (string box in new[] { "1", "2", "3", "4", "5" }) Data.AddBoxCountList(box);
            Assert.Equal(new[] { "2", "3", "4", "5" }, Data.BoxCountList);
            Assert.Equal("4", TextAt("GamingPanel/m_BoxCountText"));
            // Adding "0" empties the whole list and hides the box button.
            Data.AddBoxCountList("0");
            Assert.Empty(Data.BoxCountList);
            Assert.False(IsShown("GamingPanel/m_BoxBtn"));

            Assert.Equal(0, Data.GetWeaponDataList()[1].GetIsOnlock());
            // Weapon 1 stays locked after the first ad reduction and unlocks only after the second
            // one.
            Data.ReduceLevelUnlockWeapenADCount(1);
            Assert.Equal(0, Data.GetWeaponDataList()[1].GetIsOnlock());
            Data.ReduceLevelUnlockWeapenADCount(1);
            Assert.Equal(1, Data.GetWeaponDataList()[1].GetIsOnlock());

            Assert.Equal(0, Data.GetPassDay());
            // Setting the first-start date three days back makes the number of days passed 3. On a
            // new save it is 0.
            Data.fistStartTimeString = DateTime.Now.AddDays(-3).ToLongDateString();
            Assert.Equal(3, Data.GetPassDay());
        }
    }
}
