/*
 * Builds SkillItemBtn components by hand and follows their images through locked, unlocked,
 * active, cooldown and ready. For skill 1 the active phase lasts about 30 seconds and the cooldown
 * about 60. The remaining cooldown is saved and resumes after Restart. The first use of skill 2
 * opens the rating panel once, and a later use does not.
 */
using System.Linq;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class SkillButtonTests : GameTest
    {
        /// <summary>
        /// Gives the button fresh images and one shared Button for ADBtn, adBtn and m_Button.
        /// InitSkillData is called only after every field is set.
        /// </summary>
        static SkillItemBtn Btn(int id)
        {
            var b = new GameObject().AddComponent<SkillItemBtn>();
            b.m_BlackImg = new GameObject().AddComponent<Image>();
            b.m_UnlockImg = new GameObject().AddComponent<Image>();
            b.m_CdBlackImg = new GameObject().AddComponent<Image>();
            b.ADBtn = b.adBtn = b.m_Button = new GameObject().AddComponent<Button>();
            b.InitSkillData(id);
            return b;
        }

        /// <summary>
        /// Encodes the active flags of the black, cooldown and unlock images as three digits. For
        /// example, "101" means the black and unlock images are shown and the cooldown image is
        /// hidden.
        /// </summary>
        static string State(SkillItemBtn b)
        {
            return string.Concat(new[] { b.m_BlackImg, b.m_CdBlackImg, b.m_UnlockImg }.Select(i => i.gameObject.activeSelf ? 1 : 0));
        }

        [Fact]
        public void SkillRunsActiveThenCooldownAndResumes()
        {
            StartGame();
            var skill = Data.GetSkillDataList()[1];
            var b = Btn(1);
            // A locked skill shows the black and unlock images. After SetIsOnlock all three images
            // are hidden, even though the button was built before the unlock.
            Assert.Equal("101", State(b));
            skill.SetIsOnlock();
            Assert.Equal("000", State(b));

            b.StartADSkill();
            // Starting skill 1 is reported through GameCtrl.Skill2, not Skill1.
            Assert.Equal(1, TMonoSingleton<GameCtrl>.S.Skill2);
            Host.Run(15);
            Assert.Equal("100", State(b));
            // At 15 seconds the black fill is about 0.5, which fits an active phase of about 30
            // seconds.
            Assert.InRange(b.m_BlackImg.fillAmount, 0.45f, 0.55f);
            Host.Run(30);
            Assert.Equal("110", State(b));
            // At 45 seconds the remaining cooldown is about 45 and the fill about 0.75. That fits
            // a cooldown of about 60 seconds that started at 30: 45 / 60 = 0.75.
            Assert.InRange(b.m_CdBlackImg.fillAmount, 0.7f, 0.8f);
            Assert.InRange(skill.GetColdTime(), 44, 46);
            Assert.True(b.ADBtn.gameObject.activeSelf);

            Restart();
            skill = Data.GetSkillDataList()[1];
            b = Btn(1);
            // After Restart the saved cooldown resumes. Thirty more seconds leave about 15 of 60,
            // a fill near 0.25, and 16 more finish it with the cold time at 0.
            Assert.Equal("110", State(b));
            Host.Run(30);
            Assert.InRange(b.m_CdBlackImg.fillAmount, 0.2f, 0.3f);
            Host.Run(16);
            Assert.Equal("000", State(b));
            Assert.Equal(0, skill.GetColdTime());
            Assert.False(IsOpen(UIID.StarGradePanel));
        }

        [Fact]
        public void SkillTwoFirstUseAsksForARatingOnce()
        {
            StartGame();
            Data.GetSkillDataList()[2].SetIsOnlock();
            var b = Btn(2);
            b.StartADSkill();
            // The rating panel is still closed at 22.5 seconds after the first use and open by
            // 23.5.
            Host.Run(22.5f);
            Assert.False(IsOpen(UIID.StarGradePanel));
            Host.Run(1);
            Assert.True(IsOpen(UIID.StarGradePanel));
            UIMgr.S.ClosePanelAsUIID(UIID.StarGradePanel);
            // 61 seconds allow the cooldown to run out before the second use, which must not open
            // the panel again.
            Host.Run(61);
            b.StartADSkill();
            Host.Run(30);
            Assert.False(IsOpen(UIID.StarGradePanel));
        }
    }
}
