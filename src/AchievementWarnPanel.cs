/*
 * Shows the localized name of the achievement whose id comes as the first open argument, and the
 * close button shuts the panel. The id must be a boxed int with a row in TDMyAchievementTable;
 * opened without arguments, the text keeps whatever it showed before.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Tells that an achievement (args[0], its id) can be claimed.
    /// </summary>
    public class AchievementWarnPanel : AbstractPanel
    {
        [SerializeField] private Text m_NameText;
        [SerializeField] private Button m_CloseBtn;

        protected override void OnUIInit()
        {
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args == null || args.Length <= 0)
            {
                return;
            }
            int id = (int)args[0];
            m_NameText.text = TDLanguageTable.Get(TDMyAchievementTable.GetData(id).cellName);
        }
    }
}
