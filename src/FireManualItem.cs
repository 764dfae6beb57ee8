using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Shop row for manual fire: shows its ManualStrength level.
    /// </summary>
    public class FireManualItem : MonoBehaviour
    {
        [SerializeField] private Text m_LvText;

        public void InitUI()
        {
            TDManualStrength tdData = TDManualStrengthTable.GetData(DataClassHandler<GameData>.data.fireManualData.level);
            m_LvText.text = TDLanguageTable.Get("UI_LV") + ":" + tdData.level;
        }
    }
}
