/*
 * Gives a UI element a press effect. Pointer down grows it to m_ClickDownScale and pointer up
 * returns it to m_NormalScale, each over 0.07 seconds with DOTween.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace SydaTia.Game
{
    public class PopBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
    {
        [SerializeField]
        private Vector3 m_ClickDownScale = new Vector3(1.2f,1.2f,1.2f);
        [SerializeField]
        private Vector3 m_NormalScale = Vector3.one;
        private float m_ScaleTime = 0.07f;
        

        public void OnPointerDown(PointerEventData eventData)
        {
            // Kills any running tween first, so a quick press and release cannot leave two scale
            // tweens competing.
            transform.DOKill();
            transform.DOScale(m_ClickDownScale, m_ScaleTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            transform.DOKill();
            transform.DOScale(m_NormalScale, m_ScaleTime);
        }
    }
}
