/*
 * Shows the prime image, tweening its scale from one to its set scale over 0.2s after a 0.7s
 * delay. It then hides the image and starts a 15-second countdown shown as text and a fill bar.
 * The panel closes itself when the count reaches zero.
 */
using Qarth;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PrimePanel : AbstractPanel
    {
        [SerializeField] private Image m_PrimeImg;

        [SerializeField] private Image m_TimeImg;

        [SerializeField] private Text m_TimeText;
        /// <summary>
        /// Seconds left, set to 15 in OnUIInit.
        /// </summary>
        private float timeCount;
        private bool isStartDown;

        protected override void OnUIInit()
        {
            timeCount = 15;
            isStartDown = false;
        }

        protected override void OnOpen()
        {
            m_TimeText.text = "15s";
            m_PrimeImg.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.7f).From().OnComplete(() =>
            {
                m_PrimeImg.gameObject.SetActive(false);
                isStartDown = true;
            });
        }

        protected override void OnClose()
        {
            isStartDown = false;
        }

        private void Update()
        {
            if (!isStartDown)
            {
                return;
            }

            // The text shows the truncated value before this frame's decrement, so 14.9 displays
            // as "14s".
            m_TimeText.text = ((int)timeCount).ToString() + "s";
            timeCount -= Time.deltaTime;
            // The fill falls from 1 to 0 as the remaining time divided by 15, so 7.5 seconds left
            // gives 0.5.
            m_TimeImg.fillAmount = timeCount / 15;

            if (timeCount <= 0)
            {
                CloseSelfPanel();
            }
        }
    }
}
