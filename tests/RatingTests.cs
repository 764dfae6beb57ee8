/*
 * Opens the star-grade panel three times and checks that every way of answering closes it. Tapping
 * a star logs "RateStar" with the toggle index. Only the index-4 toggle, the fifth star, also
 * opens the market rate page. The close button logs no rating at all.
 */
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class RatingTests : GameTest
    {
        [Fact]
        public void AnyStarClosesAndOnlyTheFifthOpensTheRatePage()
        {
            StartGame();
            UIMgr.S.OpenTopPanel(UIID.StarGradePanel);
            Assert.Equal("Enjoying the game?", TextAt("StarGradePanel/m_EnjoyText"));

            // Logged captures the log output of the tap, so the assertions that follow check both
            // the logged star index and the market call.
            string log = Logged(() => Tap("StarGradePanel/m_StarToggles[4]"));
            Assert.Contains("RateStar 4", log);
            Assert.Contains("Open market rate page", log);
            Assert.False(IsOpen(UIID.StarGradePanel));

            UIMgr.S.OpenTopPanel(UIID.StarGradePanel);
            log = Logged(() => Tap("StarGradePanel/m_StarToggles[2]"));
            Assert.Contains("RateStar 2", log);
            // Toggle index 2 still logs its rating and closes the panel, but it must not open the
            // rate page.
            Assert.DoesNotContain("rate page", log);
            Assert.False(IsOpen(UIID.StarGradePanel));

            UIMgr.S.OpenTopPanel(UIID.StarGradePanel);
            Assert.DoesNotContain("RateStar", Logged(() => Tap("StarGradePanel/m_CloseBtn")));
            Assert.False(IsOpen(UIID.StarGradePanel));
        }
    }
}
