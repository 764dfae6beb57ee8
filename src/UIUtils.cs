/*
 * Static helpers that open the engine float message panel and play one message on it, either fixed
 * at the zero vector or starting and ending at a given position.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class UIUtils
    {
        public static void ShowFloatingMsg(string content)
        {
            UIMgr.S.OpenPanel(Qarth.EngineUI.FloatMessagePanel);

            var panel = UIMgr.S.FindPanel(Qarth.EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(content, Vector3.zero, Vector3.zero);
        }

        public static void ShowPopMsg(string content, Vector3 startPos)
        {
            UIMgr.S.OpenPanel(Qarth.EngineUI.FloatMessagePanel);

            var panel = UIMgr.S.FindPanel(Qarth.EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(content, startPos, startPos);
        }
    }
}
