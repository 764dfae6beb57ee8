// Replacement for the Qarth framework's UI manager and panel life cycle, written from the game's calls.
// A panel is the prefab UI/<uiID name>, made as a child of the UI root (this object) and named after
// its uiID. Opening runs OnUIInit, OnPanelOpen(args) and OnOpen; closing runs OnClose and destroys it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public enum BackKeyCodeResult
    {
        NONE,
        PROCESS_AND_BLOCK,
    }

    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private readonly List<AbstractPanel> m_Panels = new List<AbstractPanel>();

        public AbstractPanel OpenPanel(Enum uiID, params object[] args)
        {
            return OpenTopPanel(uiID, null, args);
        }

        /// <summary>A panel that is open already is brought to the top and runs nothing.</summary>
        public AbstractPanel OpenTopPanel(Enum uiID, Action<AbstractPanel> listener = null, params object[] args)
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                m_Panels.Remove(panel);
                m_Panels.Add(panel);
                panel.transform.SetAsLastSibling();
                return panel;
            }
            GameObject prefab = Resources.Load("UI/" + uiID) as GameObject;
            if (prefab == null)
            {
                Log.e("No panel prefab for " + uiID);
                return null;
            }
            GameObject go = Instantiate(prefab);
            go.name = uiID.ToString();
            go.transform.SetParent(transform, false);
            panel = go.GetComponent<AbstractPanel>();
            panel.uiID = uiID;
            m_Panels.Add(panel);
            panel.Open(args);
            if (listener != null)
            {
                listener(panel);
            }
            return panel;
        }

        public AbstractPanel FindPanel(Enum uiID)
        {
            return m_Panels.Find(p => p.uiID.Equals(uiID));
        }

        public void ClosePanelAsUIID(Enum uiID)
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        internal void ClosePanel(AbstractPanel panel)
        {
            if (m_Panels.Remove(panel))
            {
                panel.Close();
                Destroy(panel.gameObject);
            }
        }

        /// <summary>The back key goes to the top panel, then down until one blocks it.</summary>
        private void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }
            for (int i = m_Panels.Count - 1; i >= 0; i--)
            {
                if (m_Panels[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }
    }

    public class AbstractPanel : MonoBehaviour
    {
        private readonly List<Enum> m_DependPanels = new List<Enum>();

        public Enum uiID { get; internal set; }

        internal void Open(object[] args)
        {
            OnUIInit();
            OnPanelOpen(args);
            OnOpen();
        }

        internal void Close()
        {
            OnClose();
            foreach (Enum depend in m_DependPanels)
            {
                UIMgr.S.ClosePanelAsUIID(depend);
            }
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }

        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NONE;
        }

        public void CloseSelfPanel()
        {
            UIMgr.S.ClosePanel(this);
        }

        protected Sprite FindSprite(string spriteName)
        {
            return new Sprite(spriteName);
        }

        /// <summary>Opens a panel that closes with this one.</summary>
        protected void OpenDependPanel<T>(T uiID, int sortIndex, Action<AbstractPanel> listener, params object[] args) where T : Enum
        {
            m_DependPanels.Add(uiID);
            UIMgr.S.OpenTopPanel(uiID, listener, args);
        }
    }

    public class AbstractAnimPanel : AbstractPanel
    {
        /// <summary>There is no renderer, so the hide animation completes at once.</summary>
        protected void HideSelfWithAnim()
        {
            OnPanelHideComplete();
        }

        protected virtual void OnPanelHideComplete()
        {
        }
    }

    public enum EngineUI
    {
        FloatMessagePanel,
        MaskPanel,
    }

    public class MaskPanel : AbstractPanel
    {
    }

    /// <summary>Shows a short text and closes itself after a moment.</summary>
    public class FloatMessagePanel : AbstractPanel
    {
        [SerializeField] private UnityEngine.UI.Text m_MsgText;
        private float m_HideTime;

        public void PlayFloatMessage(string msg, Vector3 from, Vector3 to)
        {
            m_MsgText.text = msg;
            m_MsgText.transform.localPosition = from;
            m_HideTime = Time.time + 1.5f;
        }

        private void Update()
        {
            if (Time.time >= m_HideTime)
            {
                CloseSelfPanel();
            }
        }
    }

    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            UIMgr.S.OpenPanel(EngineUI.FloatMessagePanel);
            ((FloatMessagePanel)UIMgr.S.FindPanel(EngineUI.FloatMessagePanel)).PlayFloatMessage(msg, Vector3.zero, Vector3.zero);
        }
    }
}
