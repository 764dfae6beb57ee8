/*
 * Asks the player for a star rating: turning on any star toggle logs its index and closes the
 * panel, and only the fifth star also opens the store rating page. The close button closes without
 * logging anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using SydaTia.Game;
namespace SydaTia.Game
{
    public class StarGradePanel : AbstractPanel
    {
        [SerializeField] private Toggle[] m_StarToggles;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Text m_EnjoyText;
        [SerializeField] private Text m_TapStarText;


        protected override void OnOpen()
        {
            base.OnOpen();

            m_EnjoyText.text = TDLanguageTable.Get("Review_Title");
            m_TapStarText.text = TDLanguageTable.Get("Review_Des");
        }

        protected override void OnUIInit()
        {
            m_CloseBtn.onClick.AddListener(OnClosePanel);

            for (int i = 0; i < m_StarToggles.Length; i++)
            {
                // Copied per pass so each listener keeps its own index instead of sharing the loop
                // variable.
                int index = i;
                m_StarToggles[i].onValueChanged.AddListener(isSelect =>
                {
                    // Only switching a toggle on counts as a rating; switching one off is ignored.
                    if (isSelect)
                    {
                        ShowStar(index);
                    }
                });
            }
        }

        private void ShowStar(int index)
        {
            DataAnalysisMgr.S.CustomEvent("RateStar",index.ToString());
            // Indexes are zero-based, so 4 is the fifth toggle in the array.
            if (index == 4)
            {
                SocialMgr.S.OpenMarketRatePage();
            }

            OnClosePanel();
        }

        private void OnClosePanel()
        {
            CloseSelfPanel();
        }
    }
}
