/*
 * Pays out the coin amounts stored as strings in the saved box list. OnOpen shows each entry on a
 * box image and sums them; the plain button pays that sum, and the ad button pays twice the sum
 * after a rewarded view. Both payouts then add a "0" entry through AddBoxCountList. Every close,
 * the close button included, goes through ClosePanel, which also asks PlayInterVideo for a box
 * interstitial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class UnlockBoxPanel : AbstractPanel
    {
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private List<Image> m_BoxList;
        [SerializeField] private Button m_huiBtn;
        [SerializeField] private Text m_huiText;
        [SerializeField] private Button m_huangBtn;
        [SerializeField] private Text m_huangText;

        [SerializeField] private Text m_TitleText;

        [SerializeField] private Text m_ClaimAllText;
        [SerializeField] private Text m_DoubleText;

        private List<string> BoxCountList;
        private BigInteger count;

        protected override void OnUIInit()
        {
            BoxCountList = DataClassHandler<GameData>.data.BoxCountList;
            m_CloseBtn.onClick.AddListener(ClosePanel);

            count = new BigInteger();
            m_huiBtn.onClick.AddListener(ClickHuiBtn);

            m_huangBtn.onClick.AddListener(OnHuanglock);
        }

        protected override void OnOpen()
        {
            m_TitleText.text = TDLanguageTable.Get("Box_Des");
            m_ClaimAllText.text = TDLanguageTable.Get("Button_Claimall");
            m_DoubleText.text = TDLanguageTable.Get("Button_Double");

            for (int i = 0; i < m_BoxList.Count; i++)
            {
                // Images past the number of saved entries are left as the prefab set them; they
                // are not hidden here.
                if (i < BoxCountList.Count)
                {
                    m_BoxList[i].gameObject.SetActive(true);
                    // Each entry must parse as a whole number; the formatted value goes to the
                    // first Text found under the image.
                    m_BoxList[i].transform.GetComponentInChildren<Text>().text = StringHelper.FormatBigMoney(new BigInteger(BoxCountList[i]));
                }
            }

            for (int i = 0; i < BoxCountList.Count; i++)
            {
                // The total is only added to here; a closed panel is destroyed, so each opening
                // starts again from zero in OnUIInit.
                count = count + new BigInteger(BoxCountList[i]);
            }

            m_huiText.text = "$" + StringHelper.FormatBigMoney(count);
            // Example: entries "100" and "400" give a sum of 500, so the plain offer is 500 and
            // the ad offer 1000, each passed through the big-money formatter.
            m_huangText.text = "+$" + StringHelper.FormatBigMoney(count * 2);
        }
        //解锁奖励
        private void OnHuanglock()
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
                        // Pays double the sum from OnOpen; the ad-watch count is raised only after
                        // the panel has been closed.
                        PlayerInfoMgr.AddCoins(count * 2);
                        DataClassHandler<GameData>.data.AddBoxCountList("0");
                        ClosePanel();

                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                    }
                })
                .SetRewardID("Reward0")
                .SetPlacementID("OfflineReward")
                .Show("UnlockBox");
        }

        private void ClickHuiBtn()
        {
            // Pays the sum from OnOpen at face value, with no ad involved.
            PlayerInfoMgr.AddCoins(count);
            DataClassHandler<GameData>.data.AddBoxCountList("0");
            ClosePanel();
        }

        private void ClosePanel()
        {
            CloseSelfPanel();
            TMonoSingleton<PlayInterVideo>.S.PlayAdInter(InterPlacementType.Box);
        }
    }
}
