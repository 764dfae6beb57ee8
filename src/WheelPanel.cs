/*
 * Wires the close button once at init and refills the serialized wheel slots from the Wheel table
 * each time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The lucky wheel: a slot per TDWheel row.
    /// </summary>
    public class WheelPanel : AbstractPanel
    {
        [SerializeField] private WheelObjBase[] m_WheelObjs;
        [SerializeField] private Button m_CloseBtn;

        protected override void OnUIInit()
        {
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Stops at the shorter count: 8 slots and 6 rows update slots 0 to 5 and leave slots 6
            // and 7 untouched.
            for (int i = 0; i < m_WheelObjs.Length && i < TDWheelTable.count; i++)
            {
                m_WheelObjs[i].UpdateUI(TDWheelTable.dataList[i], this);
            }
        }
    }
}
