/*
 * Shows a coin reward passed in at opening and lets the player take it once, either plain or
 * multiplied after a rewarded ad. OnPanelOpen parses the amount, picks the multiplier and hides
 * the double button when no ad is ready. The claim, close and back-key paths all go through
 * OnClickClaim, while the double button waits for the ad callback. Both routes end in GetReward,
 * whose flag lets only the first payout through and then starts the hide animation;
 * OnPanelHideComplete closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class RewardPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Button m_BtnClaim;
        [SerializeField] private Button m_BtnDouble;
        [SerializeField] private Text m_TxtDouble;
        [SerializeField] private Text m_TxtReward;
        /// <summary>
        /// Cleared in OnPanelOpen and set by the first GetReward of an opening, so a claim tap and
        /// a later ad callback cannot both pay.
        /// </summary>
        private bool m_Rewarded;
        private BigInteger m_RewardNum;
        private int m_InterShowCount;
        /// <summary>
        /// Multiplier for the ad payout; OnPanelOpen overwrites it before the double button is
        /// shown.
        /// </summary>
        private int m_RewardRate = 2;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            // A closed panel is destroyed, so this starts at 1 on every opening; every third claim
            // tap within one opening shows an interstitial.
            m_InterShowCount = 1;
            m_BtnClose.onClick.AddListener(OnClickClaim);
            m_BtnClaim.onClick.AddListener(OnClickClaim);
            m_BtnDouble.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Rewarded = false;
            m_RewardNum = new BigInteger(0);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1, null);


            if (args != null && args.Length > 0)
            {
                // The first argument is turned to text and parsed as a BigInteger, so an int 1500
                // and a string "1500" give the same amount.
                m_RewardNum = new BigInteger(args[0].ToString());
            }

            // Small rewards get the bigger multiplier: 2000 coins gives 3 (6000 after the ad),
            // 2001 gives 2 (4002).
            m_RewardRate = m_RewardNum <= 2000 ? 3 : 2;
            m_TxtDouble.text = string.Format("Claim x {0}", m_RewardRate);
            // The button is only hidden here; each opening builds a new panel, so it starts shown
            // again.
            if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                m_BtnDouble.gameObject.SetActive(false);
            }


            m_TxtReward.text= string.Format("+{0} Coins", StringHelper.FormatBigMoney(m_RewardNum));
        }


        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClaim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        private void OnClickClose()
        {

            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();

        }

        private void OnClickClaim()
        {
            GetReward();
            // With the counter starting at 1, the first and second taps show nothing and the third
            // does; the increment below runs whether or not an ad was shown.
            if (m_InterShowCount % 3 == 0 && !TSingleton<AdsMgr>.S.isNoAdsMode)
            {
                AdDisplayer.Builder().SetForceShow(true).SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).Show("RewardPanel_Claim");
            }
            m_InterShowCount++;
        }
        private void OnClickDouble()
        {
            AdDisplayer
                .Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("BonusReward")
                .Show("RewardPanel_Double");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // Pays m_RewardRate times the amount; if a claim already paid, GetReward returns
                // at once.
                GetReward(m_RewardRate);
            }
        }

        private void GetReward(int rate = 1)
        {
            if (m_Rewarded)
            {
                return;
            }

            m_Rewarded = true;
            // With the default rate of 1 this pays exactly the amount shown in the text.
            PlayerInfoMgr.AddCoins(rate * m_RewardNum);
            // This plays the click sound and the hide animation; the panel only closes once
            // OnPanelHideComplete runs.
            OnClickClose();
        }
    }
}
