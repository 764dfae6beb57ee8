// Stand-in for Unity's UI, event and input-handler types (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): plain components holding their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;

        /// <summary>
        /// Empty in this stub; Unity resizes the RectTransform to the sprite's native size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private RectTransform m_Content;
        private float m_Horizontal;

        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        /// <summary>The scrolled content, a child made with the scroll view.</summary>
        public RectTransform content
        {
            get
            {
                if (m_Content == null)
                {
                    GameObject go = new GameObject("Content");
                    // Unity's ScrollRect.content returns only what is assigned and is null if
                    // unset; this stub creates and parents a Content child the first time it is
                    // read.
                    go.transform.SetParent(transform, false);
                    m_Content = (RectTransform)go.transform;
                }
                return m_Content;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Horizontal; }
            set
            {
                // Unity derives this position from the content and viewport bounds and moves the
                // content; this stub only stores the value.
                m_Horizontal = value;
                onValueChanged.Invoke(new Vector2(value, 0));
            }
        }
    }
}
