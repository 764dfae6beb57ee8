/*
 * Runs a timed skill whose remaining seconds are loaded from saved game data, extended by rewarded
 * ads and counted down each frame while the panel is open. Each successful ad adds 180 s up to an
 * 1800 s cap, saves the value, refreshes the fill bar and hands the new duration to GameCtrl.
 * Update saves the remainder about once a second and writes it as mm:ss. The main shooter is
 * paused from OnUIInit until Back resumes it, after the gaming panel rechecks the duration.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
namespace SydaTia.Game
{
    public class Skill003Panel : AbstractPanel
    {
        [SerializeField] private Button m_BtnBGBack;
        [SerializeField] private Button m_BtnSkill003;
        [SerializeField] private Text m_Skill003TimesText;
        [SerializeField] private Image m_Skill003Fill;
        float CurSkill003DurTime;
        float LastSaveTime;
        float AddEveryDurTime = 180f; //每观看一个广告增加的持续时长
        float MaxSkill003DurTime = 30f * 60f; //最大持续时长 1800s = 30分钟
        protected override void OnUIInit()
        {
            base.OnUIInit();

            if (m_BtnBGBack)
            {
                m_BtnBGBack.onClick.AddListener(Back);
            }

            // Only the zero case sets the text here; a positive saved value is first shown by the
            // next Update.
            CurSkill003DurTime = DataClassHandler<GameData>.data.GetSkill003DurTime();
            if(CurSkill003DurTime <= 0)
            {
                m_Skill003TimesText.text = string.Format("00:00");
            }

            // Starting the save clock now puts the first periodic save at least a second away.
            LastSaveTime = Time.time;

            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = true;

            m_BtnSkill003.onClick.AddListener(OnSkill003ADClick);
        }

        void Back()
        {
            var panel = UIMgr.S.FindPanel(UIID.GamingPanel) as NewGamingPanel;
            panel.CheckSkill003DurTime();

            CloseSelfPanel();

            TMonoSingleton<GameCtrl>.S.MainShooter.IsUIStop = false;
        }

        private void OnSkill003ADClick()
        {
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                return;
            }
            AdDisplayer
                .Builder()
                .SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        DataAnalysisMgr.S.CustomEvent("Skill", "003");
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        // Example: 1700 s left plus 180 gives 1880, clamped to 1800, so the bar
                        // fills completely.
                        CurSkill003DurTime += AddEveryDurTime;
                        CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);
                        LastSaveTime = Time.time;
                        // Saved as whole seconds, so the fraction is dropped: 1799.6 is stored as
                        // 1799.
                        DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                        m_Skill003Fill.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;

                        TMonoSingleton<GameCtrl>.S.Skill003(CurSkill003DurTime, false);
                    }
                })
                .SetRewardID("Reward0")
                .SetPlacementID("SkillReward")
                .Show("SkillReward:" + TDSkillTable.GetData(2).skillName);
        }

        private void Update()
        {
            //每隔1秒储存一次技能持续时间
            if (Time.time - LastSaveTime > 1f && CurSkill003DurTime > 0f)
            {
                DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                LastSaveTime = Time.time;
            }

            // The bar uses the value from before this frame's decrement; reaching zero clears the
            // text rather than showing 00:00.
            if (CurSkill003DurTime > 0)
            {
                m_Skill003Fill.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                CurSkill003DurTime = CurSkill003DurTime - Time.deltaTime;
                if (CurSkill003DurTime <= 0f)
                {
                    CurSkill003DurTime = 0f;
                    m_Skill003TimesText.text = null;
                }
                else
                {
                    // Example: 125.7 s gives minutes 2 and seconds (int)5.7 = 5, padded to
                    // "02:05"; 1799.5 gives "29:59".
                    double minutes = Math.Floor(CurSkill003DurTime / 60f);
                    int seconds = (int)(CurSkill003DurTime - 60d * minutes);
                    string minutesPad = null;
                    if (minutes < 10)
                    {
                        minutesPad = "0";
                    }

                    string secondsPad = null;
                    if (seconds < 10)
                    {
                        secondsPad = "0";
                    }
                    m_Skill003TimesText.text = minutesPad + Convert.ToString(minutes) + ":" + secondsPad + Convert.ToString(seconds);
                }
            }

        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args == null || args.Length <= 0)
            {
                return;
            }
        }

    }
}
