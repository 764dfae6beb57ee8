/*
 * Drives the HUD's shop scroll. Rows 0–3 hold weapons and rows 4 and 5 mowers. Each purchase
 * checks the diamond balance first and shows "Not enough diamonds" when it falls short. After a
 * purchase the row swaps its buy controls for a use button, and using one item takes the in-use
 * state away from the other item of the same kind. Weapons can also be unlocked by ad views
 * counted through the Skill003 panel.
 */
using Xunit;

namespace SydaTia.Game.Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Path prefix of the scroll rows. Append the row index and a child name.
        /// </summary>
        private const string Row = "GamingPanel/m_Scroll/Content/";

        private static void AssertShortDiamonds()
        {
            Assert.Equal("Not enough diamonds", TextAt("FloatMessagePanel/m_MsgText"));
        }

        [Fact]
        public void MowerIsBoughtWithDiamondsAndUsed()
        {
            StartGame();
            Assert.True(IsShown(Row + "4/m_LockedImg"));
            Assert.False(IsShown(Row + "5/m_LockedImg"));
            Tap(Row + "5/m_BuyBtn");
            AssertShortDiamonds();
            Assert.True(IsShown(Row + "5/m_BuyBtn"));

            // 60 diamonds minus the mower price leaves 10, so the row-5 mower costs 50.
            Data.AddDiamonNum(60);
            Tap(Row + "5/m_BuyBtn");
            Assert.Equal("10", TextAt("GamingPanel/m_DiamonText"));
            Assert.False(IsShown(Row + "5/m_BuyBtn"));
            // Row 4 is tapped to buy and use before row 5 is used. The asserts then show that only
            // one mower, row 5, is in use, and that the car texture follows it.
            Tap(Row + "4/m_BuyBtn");
            Tap(Row + "4/m_UseBtn");
            Tap(Row + "5/m_UseBtn");

            Assert.True(IsShown(Row + "5/m_UsingBtn"));
            Assert.False(IsShown(Row + "5/m_UseBtn"));
            Assert.True(IsShown(Row + "4/m_UseBtn"));
            Assert.False(IsShown(Row + "4/m_UsingBtn"));
            Assert.Equal("Mower1", GameCtrl.S.CarTexId);
            // After Restart neither mower row shows its lock image any more.
            Restart();
            Assert.False(IsShown(Row + "5/m_LockedImg"));
            Assert.False(IsShown(Row + "4/m_LockedImg"));
        }

        [Fact]
        public void WeaponsUnlockByDiamondsOrAdsAndAreUsed()
        {
            StartGame();
            Tap(Row + "2/m_BuyBtn");
            AssertShortDiamonds();
            // 40 diamonds minus the weapon-2 price leaves 10, so that weapon costs 30.
            Data.AddDiamonNum(40);
            Tap(Row + "2/m_BuyBtn");
            Assert.Equal("10", TextAt("GamingPanel/m_DiamonText"));
            Assert.False(IsShown(Row + "2/BlackMaskImg"));

            // Using weapon 2 moves the in-use image away from the default weapon on row 0 and sets
            // CurWeaponId to 2.
            Tap(Row + "2/m_UseBtn");
            Assert.True(IsShown(Row + "2/m_UsingImg"));
            Assert.True(IsShown(Row + "0/m_UseBtn"));
            Assert.False(IsShown(Row + "0/m_UsingImg"));
            Assert.Equal(2, GameCtrl.S.CurWeaponId);

            Tap("GamingPanel/Btn_Skill003B");
            // Each ad tap in the Skill003 panel also counts toward the weapons that are unlocked
            // by ads. Weapon 1 shows 2/3 after two taps and unlocks on the third.
            Tap("Skill003Panel/m_BtnSkill003");
            Tap("Skill003Panel/m_BtnSkill003");
            Assert.Equal("2/3", TextAt(Row + "1/m_ADNumText"));
            Assert.False(IsShown(Row + "1/m_UseBtn"));
            Tap("Skill003Panel/m_BtnSkill003");
            Assert.True(IsShown(Row + "1/m_UseBtn"));
            Assert.False(IsShown(Row + "1/BlackMaskImg"));
            // The same three taps give weapon 3 "3/6", matching its aDNum of 6 in the weapon
            // table, so it stays locked.
            Assert.Equal("3/6", TextAt(Row + "3/m_ADNumText"));
            Assert.False(IsShown(Row + "3/m_UseBtn"));
        }
    }
}
