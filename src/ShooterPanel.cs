/*
 * Offers two ways to refill the shooter: paying 10 diamonds or watching a rewarded ad. Either
 * success path bumps the saved tap-shooter counter, logs an analytics event with the new count,
 * tells the open gaming panel to fill its shooter count and recheck its timer, and closes this
 * panel. The close button runs the same timer recheck without any refill. Listeners are attached
 * once in OnUIInit, and the localized title and button texts are set on each OnOpen.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using SydaTia.Game;
namespace SydaTia.Game
{
    public class ShooterPanel : AbstractPanel
    {
        [SerializeField] private Button m_DiamondBtn;

        [SerializeField] private Button m_VedioFree;


        [SerializeField] private Button m_CloseBtn;

        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_FreeBtnText;


        protected override void OnUIInit()
        {
            base.OnUIInit();

            // An unassigned diamond or video button is skipped; the close button has no such check
            // and must be set in the prefab.
            if (m_DiamondBtn != null)
            {
                m_DiamondBtn.onClick.AddListener(OnClickDiamondBtn);
            }

            if (m_VedioFree != null)
            {
                m_VedioFree.onClick.AddListener(OnAddShooterCount);
            }

            m_CloseBtn.onClick.AddListener(Back);
        }

        void Back()
        {
            // If no gaming panel is found, or it is not a NewGamingPanel, the cast gives null and
            // only the recheck is skipped before closing.
            var panel = UIMgr.S.FindPanel(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.CheckLastShowShooterPanleTime();
            }

            CloseSelfPanel();
        }



        private void OnClickDiamondBtn()
        {
            // Needs at least 10 diamonds: with 9 the player only sees a shortage message; with 10
            // the balance drops to 0 and the refill goes ahead.
            if (DataClassHandler<GameData>.data.GetDiamonNum() < 10)
            {
                FloatMessage.S.ShowMsg(TDLanguageTable.Get("ShortDiamonds"));
                return;
            }

            DataClassHandler<GameData>.data.AddDiamonNum(-10);
            DataClassHandler<GameData>.data.AddTapShooterTimes();

            DataAnalysisMgr.S.CustomEvent("AddShooterPanel", DataClassHandler<GameData>.data.GetAddShooterTimes().ToString());
            var panel = UIMgr.S.FindPanel(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.AddShooterCountFull();
                panel.CheckLastShowShooterPanleTime();
            }

            CloseSelfPanel();
        }

        //看小视频
        private void OnAddShooterCount()
        {
            // With no ready ad the player gets a tip and no ad is requested.
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg(TDLanguageTable.Get("UI_Tip2"));
                return;
            }
            AdDisplayer
                .Builder()
                .SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    // Runs only after a shown and rewarded view; unlike the diamond path it also
                    // raises the total ad-watch count, and on failure the panel stays open.
                    if (isShowSuccess && isRewardSuccess)
                    {
                        DataClassHandler<GameData>.data.AddTapShooterTimes();
                        DataAnalysisMgr.S.CustomEvent("AddShooterPanel", DataClassHandler<GameData>.data.GetAddShooterTimes().ToString());
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();

                        var panel = UIMgr.S.FindPanel(UIID.GamingPanel) as NewGamingPanel;
                        if (panel != null)
                        {
                            panel.AddShooterCountFull();
                            panel.CheckLastShowShooterPanleTime();
                        }

                        CloseSelfPanel();
                    }
                })
                .SetRewardID("Reward0")
                .SetPlacementID("SkillReward")
                .Show("AddShooterCount:" + 500);
        }


        protected override void OnOpen()
        {
            base.OnOpen();

            m_TitleText.text = TDLanguageTable.Get("Fill_Des");
            m_FreeBtnText.text = TDLanguageTable.Get("Button_Free");
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args == null || args.Length <= 0)
            {
                return;
            }
        }

        private void OnClosePanel()
        {
            CloseSelfPanel();
        }
    }
}
