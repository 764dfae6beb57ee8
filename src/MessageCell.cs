/*
 * Holds the content of one popup message: label text, optional image name, callback, layout
 * positions for text, image and button, and a flag that forces the image. Each setter returns the
 * same instance, so calls chain from Builder to PostMsg. PostMsg opens the PopupPanel with this
 * object as its argument.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class MessageCell
    {
        protected string m_lable;
        protected string m_ImgName;

        /// <summary>
        /// These keep the default BerthType value until UpdateItemPostionInfo is called.
        /// </summary>
        protected BerthType m_TextLablePos;
        protected BerthType m_ImgPos;
        protected BerthType m_ButtonPos;
        protected Action m_CallBack;

        protected bool m_IsForceShowImg;

        /// <summary>
        /// Both OnMsgPanelClosed and AppendCallBack assign this one field, so the later call
        /// replaces the earlier action.
        /// </summary>
        public Action appendCallBack;
        /// <summary>
        /// With no image name the value is an empty string, and the callback defaults to null.
        /// </summary>
        public MessageCell(string msg, string imgName = "", Action callBall = null)
        {
            m_lable = msg;
            m_ImgName = imgName;
            m_CallBack = callBall;
        }

        public string lable
        {
            get { return m_lable; }
        }

        public string imgName
        {
            get { return m_ImgName; }
        }

        public Action callBack
        {
            get { return m_CallBack; }
        }

        public BerthType textLablePos
        {
            get { return m_TextLablePos; }
        }

        public BerthType imgPosType
        {
            get { return m_ImgPos; }
        }

        public BerthType buttonType
        {
            get { return m_ButtonPos; }
        }

        public bool isForceShowImg
        {
            get { return m_IsForceShowImg; }
        }

        public MessageCell ResetLable(string des)
        {
            m_lable = des;
            return this;
        }

        /// <summary>
        /// The Center, Top and Bottom defaults apply only when this method is called; otherwise the
        /// fields stay at their type default.
        /// </summary>
        public MessageCell UpdateItemPostionInfo(BerthType textPos = BerthType.Center, BerthType imgPos = BerthType.Top, BerthType buttonPos = BerthType.Bottom)
        {
            m_TextLablePos = textPos;
            m_ImgPos = imgPos;
            m_ButtonPos = buttonPos;
            return this;
        }

        /// <summary>
        /// Passes this instance itself to the panel, so all settings must be made before PostMsg,
        /// as in Builder(msg).SetForceShowImg(true).PostMsg().
        /// </summary>
        public void PostMsg()
        {
            TMonoSingleton<Qarth.UIMgr>.S.OpenPanel(UIID.PopupPanel, this);
        }

        public MessageCell OnMsgPanelClosed(Action action)
        {
            appendCallBack = action;
            return this;
        }

        public MessageCell SetForceShowImg(bool isForeceShow)
        {
            m_IsForceShowImg = isForeceShow;
            return this;
        }

        public MessageCell AppendCallBack(Action callBack)
        {
            appendCallBack = callBack;
            return this;
        }

        public static MessageCell Builder(string msg, string imgName = "", Action callBack = null)
        {
            return new MessageCell(msg, imgName, callBack);
        }
    }

}
