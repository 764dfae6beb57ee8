/*
 * Base panel that pulses its root when opened and restores the root's scale when closed. StartOpen
 * and StartClose are hooks for subclasses, and the back key is reported as processed and blocked.
 */
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class NormalPanel : Qarth.AbstractPanel
    {
        [SerializeField]
        private Transform m_Root;

        public override Qarth.BackKeyCodeResult OnBackKeyDown()
        {
            return Qarth.BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        protected override void OnOpen()
        {
            // Two Yoyo loops scale the root to 1.1 in 0.2s and then back to 1, taking 0.4s in all.
            m_Root.DOScale(Vector3.one * 1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
            StartOpen();
        }

        protected override void OnClose()
        {
            // The tween is killed first so a running pulse cannot overwrite the reset scale.
            m_Root.DOKill();
            m_Root.transform.localScale = Vector3.one;
         
            StartClose();
        }

        protected virtual void StartClose()
        {
        }

        protected virtual void StartOpen()
        {
        }
    }
}
