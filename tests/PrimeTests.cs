/*
 * Opens the prime panel and checks its timeline. The countdown starts at 15s and the prime image
 * shows only during the first two seconds. At 0s the panel still stays open for up to one more
 * second before it closes itself.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class PrimeTests : GameTest
    {
        [Fact]
        public void PrimeCountsDownAfterItsIntroAndCloses()
        {
            StartGame();
            UIMgr.S.OpenPanel(UIID.PrimePanel);
            // The panel reads 15s at the moment it opens. The image is still shown at 0.8 seconds
            // but is gone by 2.0 seconds, when the timer reads 13s.
            Assert.Equal("15s", TextAt("PrimePanel/m_TimeText"));
            Host.Run(0.8f);
            Assert.True(IsShown("PrimePanel/m_PrimeImg"));
            Host.Run(1.2f);
            Assert.False(IsShown("PrimePanel/m_PrimeImg"));
            Assert.Equal("13s", TextAt("PrimePanel/m_TimeText"));
            // After 15.5 seconds in total the timer reads 0s but the panel is still open, so it
            // closes only after a later step within the next second.
            Host.Run(13.5f);
            Assert.Equal("0s", TextAt("PrimePanel/m_TimeText"));
            Assert.True(IsOpen(UIID.PrimePanel));
            Host.Run(1);
            Assert.False(IsOpen(UIID.PrimePanel));
        }
    }
}
