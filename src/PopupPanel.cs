using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows a MessageCell: its label, its image when named or forced. OK runs its callback and
    /// closes; closing runs the appended callback.
    /// </summary>
    public class PopupPanel : AbstractPanel
    {
        [SerializeField] private Text m_LableText;
        [SerializeField] private Image m_Img;
        [SerializeField] private Button m_OkBtn;
        [SerializeField] private Button m_CloseBtn;

        private MessageCell m_MessageCell;

        protected override void OnUIInit()
        {
            m_OkBtn.onClick.AddListener(OnClickOk);
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Opened without a MessageCell, it shows an empty one.
            m_MessageCell = (args.Length > 0 ? args[0] as MessageCell : null) ?? MessageCell.Builder("");
            m_LableText.text = m_MessageCell.lable;

            bool isShowImg = m_MessageCell.isForceShowImg || !string.IsNullOrEmpty(m_MessageCell.imgName);
            m_Img.gameObject.SetActive(isShowImg);
            if (isShowImg)
            {
                m_Img.sprite = FindSprite(m_MessageCell.imgName);
            }
        }

        private void OnClickOk()
        {
            if (m_MessageCell.callBack != null)
            {
                m_MessageCell.callBack();
            }
            CloseSelfPanel();
        }

        protected override void OnClose()
        {
            if (m_MessageCell.appendCallBack != null)
            {
                m_MessageCell.appendCallBack();
            }
        }
    }
}
