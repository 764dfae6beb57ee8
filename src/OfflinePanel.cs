/*
 * Shows the coin reward for offline time passed in args[0], with buttons to take it or to double
 * it through a rewarded ad. The reward is the base coin times the time, capped at 180 units. For
 * example, 100 gives 100/60 ≈ 1.67, below 3, so the reward is base × 100. A value of 200 gives
 * 3.33, so it is capped at base × 180. A value of exactly 180 reaches the else branch and gives
 * the same base × 180.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class OfflinePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_RewardText;
        [SerializeField]
        private Text m_DoubleRewardText;
        [SerializeField]
        private Button m_GetReward;
        [SerializeField]
        private Button m_DoubleReward;

        private BigInteger m_RewardNum;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_GetReward.onClick.AddListener(OnClickGet);
            m_DoubleReward.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);


            // With no arguments the time stays 0, so both reward texts show zero.
            int time = 0;
            if (args != null && args.Length > 0)
            {
                // The argument must be a boxed int for this unboxing cast to succeed.
                time = (int) args[0];

            }

            float RewardTime = (time / 60f);

            if (RewardTime < 3)
            {
                m_RewardNum = TMonoSingleton<GameCtrl>.S.GetBaseCoin() * time * 1;
            }
            else
            {
                m_RewardNum = TMonoSingleton<GameCtrl>.S.GetBaseCoin() * 1 * 3 * 60;
            }
            
            m_RewardText.text ="+" + StringHelper.FormatBigBonus(m_RewardNum);

            // The doubled text uses the same m_RewardNum × 2 that the ad callback pays out.
            m_DoubleRewardText.text = "+" + StringHelper.FormatBigBonus(m_RewardNum * 2);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
        private void GetReward(BigInteger num)
        {
            PlayerInfoMgr.AddCoins(num);
        }

        private void OnClickGet()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetOfflineReward");
            GetReward(m_RewardNum);
            OnClickClose();
        }

        /// <summary>
        /// Coins are not added here. They come only from OnAdFinishedEvent, and the panel stays
        /// open if the ad fails.
        /// </summary>
        private void OnClickDouble()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetDoubleOfflineReward");
            AdDisplayer.Builder().
                SetOnAdShowResultCallback(OnAdFinishedEvent).
                SetForceShow(true).
                SetPlacementID("OfflineReward").
                Show("OfflinePanel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Pays only when the ad both showed and granted its reward; any other result leaves
            // the panel open with nothing paid.
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddTotalWatchADCount();
                GetReward(m_RewardNum * 2);
                OnClickClose();
            }

        }
    }
}
