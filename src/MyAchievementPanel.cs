/*
 * Lists achievements in table order, one UI row per table row up to the shorter of the two, each
 * showing its progress against the requirement for its current level. A claim checks that
 * requirement again, raises the level, marks the warning, adds the diamond reward, then redraws
 * every row. The listeners are wired once in OnUIInit, and the rows are redrawn on each open.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// A row per achievement: name, value and next requirement, and a claim button once the value
    /// reaches it. Claiming raises the level and pays its diamonds.
    /// </summary>
    public class MyAchievementPanel : AbstractPanel
    {
        [SerializeField] private Text[] m_NameTexts;
        [SerializeField] private Text[] m_ValueTexts;
        [SerializeField] private Button[] m_ClaimBtns;
        [SerializeField] private Button m_CloseBtn;

        protected override void OnUIInit()
        {
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
            for (int i = 0; i < m_ClaimBtns.Length; i++)
            {
                // The loop index is copied so each listener keeps its own row; capturing i would
                // leave every button with the value the loop ended on.
                int index = i;
                m_ClaimBtns[i].onClick.AddListener(() => { OnClickClaim(index); });
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The three arrays are read with the same index, so m_ValueTexts and m_ClaimBtns need
            // at least as many entries as m_NameTexts.
            for (int i = 0; i < m_NameTexts.Length && i < TDMyAchievementTable.count; i++)
            {
                TDMyAchievement tdData = TDMyAchievementTable.dataList[i];
                MyAchievementLvData lvData = DataClassHandler<GameData>.data.myAchievementData.GetAchLvData(tdData.id);
                m_NameTexts[i].text = TDLanguageTable.Get(tdData.cellName);
                // At or past topLevel there is no next requirement, so only the raw value shows
                // and RequirementList is not indexed.
                if (lvData.lv >= tdData.topLevel)
                {
                    m_ValueTexts[i].text = lvData.value.ToString();
                    m_ClaimBtns[i].gameObject.SetActive(false);
                }
                else
                {
                    // RequirementList is indexed by the current level: at lv 0 with a requirement
                    // of 10 and a value of 7 the row reads "7/10" with the button hidden, and a
                    // value of 10 shows the button.
                    m_ValueTexts[i].text = lvData.value + "/" + tdData.RequirementList[lvData.lv];
                    m_ClaimBtns[i].gameObject.SetActive(lvData.value >= tdData.RequirementList[lvData.lv]);
                }
            }
        }

        private void OnClickClaim(int index)
        {
            TDMyAchievement tdData = TDMyAchievementTable.dataList[index];
            MyAchievementData achData = DataClassHandler<GameData>.data.myAchievementData;
            MyAchievementLvData lvData = achData.GetAchLvData(tdData.id);
            // The same test as UpdateUI is repeated here, so a click pays nothing when the level
            // is already at topLevel or the value is short of the requirement.
            if (lvData.lv >= tdData.topLevel || lvData.value < tdData.RequirementList[lvData.lv])
            {
                return;
            }
            achData.AddLv(tdData.id);
            achData.SetIsShowWarn(tdData.id);
            DataClassHandler<GameData>.data.AddDiamonNum(achData.GetReward(tdData.id));
            UpdateUI();
        }
    }
}
