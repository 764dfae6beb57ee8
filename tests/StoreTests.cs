/*
 * Opens the store and checks that a diamond pack adds diamonds only once the purchase is marked
 * paid. Paid packs of 30, 70, 160 and 360 add up on the HUD, and opening and closing the store
 * pauses and resumes the main shooter.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class StoreTests : GameTest
    {
        [Fact]
        public void PacksGrantDiamondsOnlyWhenPaid()
        {
            StartGame();
            var gun = TMonoSingleton<GameCtrl>.S.MainShooter;
            Tap("GamingPanel/m_StoreBtn");
            Assert.True(gun.IsUIStop);
            Tap("StorePanel/m_30Btn");
            Assert.Equal(0, Data.GetDiamonNum());

            // With payments marked as paid for the test, the running sum reads 30, 100, 260 and
            // 620 after each pack.
            PurchaseMgr.S.SetPaidForTest(true);
            int sum = 0;
            foreach (int n in new[] { 30, 70, 160, 360 })
            {
                Tap("StorePanel/m_" + n + "Btn");
                sum += n;
                Assert.Equal(sum.ToString(), TextAt("GamingPanel/m_DiamonText"));
            }
            Tap("StorePanel/m_ClosePanel");
            Assert.False(gun.IsUIStop || IsOpen(UIID.StorePanel));
        }
    }
}
