using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Singleton that opens the guide panel over a button and closes it when that button is
    /// clicked.
    /// </summary>
    public class GuideShowControl : TSingleton<GuideShowControl>
    {
        private Button m_Button;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        public void ShowGuideByButton(RectTransform realButton, int first = 9999)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuidePanel, null, realButton.rectTransform(), first);

            // The click-to-close listener is added only when the target has a Button. Otherwise
            // EndGuide has to be called directly.
            if (realButton.GetComponent<Button>())
            {
                m_Button = realButton.GetComponent<Button>();
                m_Button.onClick.AddListener(ButtonClickCall);
            }
            Debug.Log("调用引导面板");
        }

        public void EndGuide()
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuidePanel);
            // Removing the listener stops later clicks on the same button from closing the guide
            // again. A target without a Button has no listener to remove.
            if (m_Button != null)
            {
                m_Button.onClick.RemoveListener(ButtonClickCall);
            }
        }

        private void ButtonClickCall()
        {
            EndGuide();
        }
    }
}
