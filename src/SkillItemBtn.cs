/*
 * Drives one skill button through three phases chosen by flags: locked, active with m_BlackImg
 * draining, and cooldown with m_CdBlackImg draining and ADBtn showing. InitSkillData restores the
 * phase from saved skill data. StartADSkill begins the active phase. Update advances TimeCount,
 * moves from active to cooldown to ready, and saves the remaining cooldown every frame so a later
 * init can resume it. While enabled, the button listens for SkillOnlock events about its own id.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SkillItemBtn : MonoBehaviour
    {
        public Image m_BlackImg;
        public Image m_UnlockImg;

        public Button adBtn;
        public Button ADBtn;
        public Image m_CdBlackImg;
        private int m_id;
        /// <summary>
        /// True during the cooldown phase.
        /// </summary>
        private bool m_IsEnterCd;

        /// <summary>
        /// True during the active phase that follows StartADSkill.
        /// </summary>
        private bool m_IsEnterContinued;
        /// <summary>
        /// Length of the current phase; TimeCount is the time elapsed in it.
        /// </summary>
        private float m_SkillTime;

        private float TimeCount;


        private bool isEnterTime;

        public Button m_Button;

        public Button Button
        {
            get { return m_Button; }
        }

        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.SkillOnlock, OnSkillOnlock);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.SkillOnlock, OnSkillOnlock);
        }

        private void OnSkillOnlock(int key, object[] param)
        {
            // Only the first parameter is read, as the skill id; any other id is ignored.
            if (param.Length <= 0)
            {
                return;
            }

            if ((int) param[0] == m_id)
            {
                UpdateItemUI();
            }
        }


        public void InitSkillData(int id)
        {
            m_id = id;

            // The id indexes the saved list directly, so it must be in range.
            var data = DataClassHandler<GameData>.data.GetSkillDataList()[id];
            UpdateItemBool();
            // A value of 0 means locked. The black and lock images are shown and no timing runs.
            if (data.GetIsOnlock() == 0)
            {
                UpdateItemUI(false, true, false, true);
                return;
            }

            if (data.GetColdTime() > 0)
            {
                UpdateItemBool(true, true);
                m_SkillTime = TDSkillTable.GetData(m_id).coldTime;
                // Resumes a saved cooldown. With a coldTime of 30 and 12 seconds saved, TimeCount
                // becomes 18, and the next frame's fill is 1 − 18/30 = 0.4.
                TimeCount = m_SkillTime - data.GetColdTime();
                UpdateItemUI(true, true, true);
            }
            else
            {
                UpdateItemUI();
            }
        }

        public void StartADSkill()
        {
            // Enters only the active phase. Its length comes from GameCtrl.SkillCDList rather than
            // from the skill table.
            UpdateItemBool(true, false, true);
            m_SkillTime = TMonoSingleton<GameCtrl>.S.SkillCDList[m_id];
            UpdateItemUI(false, true);
            StartSkillId();


            // The first use is marked and logged once. For skill 2 it also posts ShowStarPanel to
            // the timer with the arguments 23 and 1.
            if (DataClassHandler<GameData>.data.GetSkillDataList()[m_id].GetFirstFree() <= 0)
            {
                DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetFirstFree();
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SkillGuide", m_id.ToString());

                if (m_id == 2)
                {
                    TMonoSingleton<Timer>.S.Post2Scale(ShowStarPanel, 23, 1);
                }
            }
        }

        private void Update()
        {
            if (isEnterTime)
            {
                if (m_BlackImg != null)
                {
                    TimeCount += Time.deltaTime;

                    // The current phase has run out.
                    if (TimeCount > m_SkillTime)
                    {
                        // The cooldown has ended. Flags and timers are cleared, the saved cooldown
                        // is zeroed and the ready UI is shown.
                        if (m_IsEnterCd)
                        {
                            UpdateItemBool();
                            TimeCount = 0f;
                            m_SkillTime = 0;
                            DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetColdTime(0);
                            UpdateItemUI();
                        }

                        // The active phase ended, so cooldown starts at the table's coldTime. This
                        // block sets the cooldown flag for later frames, while the cooldown block
                        // above already ran this frame with the flag still false.
                        if (m_IsEnterContinued)
                        {
                            TimeCount = 0f;
                            m_SkillTime = TDSkillTable.GetData(m_id).coldTime;
                            UpdateItemBool(true, true);
                            m_BlackImg.fillAmount = 1;
                            UpdateItemUI(true, true, true);
                        }
                    }
                    else
                    {
                        if (m_IsEnterCd)
                        {
                            // Shown again every frame while cooldown runs.
                            ADBtn.gameObject.SetActive(true);
                            // Saving the remaining time every frame is what lets InitSkillData
                            // resume the cooldown.
                            DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetColdTime(m_SkillTime -
                                TimeCount);
                            // Drains from 1 to 0; after 6 of 30 seconds the fill is 0.8.
                            m_CdBlackImg.fillAmount = 1 - TimeCount / m_SkillTime;
                        }

                        if (m_IsEnterContinued)
                        {
                            m_BlackImg.fillAmount = 1 - TimeCount / m_SkillTime;
                        }
                    }
                }
            }
        }

        private void StartSkillId()
        {
            // Only ids 0 and 1 trigger a GameCtrl skill call; id 2 and any other id do nothing
            // here.
            switch (m_id)
            {
                case 0:
                    TMonoSingleton<GameCtrl>.S.Skill001();
                    break;
                case 1:
                    TMonoSingleton<GameCtrl>.S.Skill002();
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }

        private void ShowStarPanel(int h)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.StarGradePanel);
        }

        /// <summary>
        /// Every call sets all four visuals, and any argument left out hides its object.
        /// </summary>
        private void UpdateItemUI(bool adbtn = false, bool black = false, bool cd = false, bool unlock = false)
        {
            ADBtn.gameObject.SetActive(adbtn);
            m_BlackImg.gameObject.SetActive(black);
            m_UnlockImg.gameObject.SetActive(unlock);
            m_CdBlackImg.gameObject.SetActive(cd);
        }

        /// <summary>
        /// Called with no arguments, it clears all three flags and stops Update's timing.
        /// </summary>
        private void UpdateItemBool(bool enterTime = false, bool enterCd = false, bool enterContinued = false)
        {
            isEnterTime = enterTime;
            m_IsEnterCd = enterCd;
            m_IsEnterContinued = enterContinued;
        }
    }
}
