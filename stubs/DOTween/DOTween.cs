// Stand-in for DOTween (DG.Tweening): tweens of a transform's scale and rotation, and of any float,
// advanced on the stand-in host's frames. Only what the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public enum Ease
    {
        Linear,
        OutSine,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public class Tween
    {
        internal readonly object m_Target;
        internal Action<float> m_Apply;
        internal Action m_Reverse;
        private readonly float m_Duration;
        private float m_Elapsed;
        private float m_Delay;
        private int m_Loops = 1;
        private LoopType m_LoopType;
        private Ease m_Ease;
        private TweenCallback m_OnComplete;
        internal bool m_Killed;

        internal Tween(object target, float duration, Action<float> apply)
        {
            m_Target = target;
            m_Duration = duration;
            m_Apply = apply;
            DOTween.Add(this);
        }

        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            m_Loops = loops;
            m_LoopType = loopType;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            m_Ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            m_Delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        /// <summary>Plays from the given value to the current one instead.</summary>
        public Tween From()
        {
            // Only DOScale sets m_Reverse in this stub, so From on a DOTween.To tween throws
            // NullReferenceException here, while DOTween supports From on such tweens.
            m_Reverse();
            m_Apply(0);
            return this;
        }

        public void Kill(bool complete = false)
        {
            // The complete flag is ignored: the tween stops where it is and OnComplete never runs.
            // In DOTween, Kill(true) first jumps the tween to its end and fires OnComplete.
            m_Killed = true;
        }

        internal void Step(float deltaTime)
        {
            m_Elapsed += deltaTime;
            float played = m_Elapsed - m_Delay;
            if (played < 0)
            {
                return;
            }
            int loop = m_Duration > 0 ? (int)(played / m_Duration) : int.MaxValue;
            if (m_Loops >= 0 && loop >= Math.Max(m_Loops, 1))
            {
                bool backAtStart = m_LoopType == LoopType.Yoyo && m_Loops % 2 == 0;
                m_Apply(backAtStart ? 0 : 1);
                m_Killed = true;
                if (m_OnComplete != null)
                {
                    m_OnComplete();
                }
                return;
            }
            float t = (played - loop * m_Duration) / m_Duration;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            m_Apply(m_Ease == Ease.OutSine ? (float)Math.Sin(t * Math.PI / 2) : t);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static Driver s_Driver;

        /// <summary>Ticks every tween once a frame, as DOTween's own hidden component does.</summary>
        private class Driver : MonoBehaviour
        {
            private void Update()
            {
                foreach (Tween tween in s_Tweens.ToArray())
                {
                    Component target = tween.m_Target as Component;
                    if (!tween.m_Killed && (target == null || target))
                    {
                        tween.Step(Time.deltaTime);
                    }
                }
                s_Tweens.RemoveAll(t => t.m_Killed || (t.m_Target is Component && !(Component)t.m_Target));
            }
        }

        internal static void Add(Tween tween)
        {
            if (!s_Driver)
            {
                s_Tweens.Clear();
                // This driver object is not kept across scene loads, unlike DOTween's component,
                // which uses DontDestroyOnLoad. After a load, the next tween creates a new driver
                // and drops every tween queued before it.
                s_Driver = new GameObject("[DOTween]").AddComponent<Driver>();
            }
            s_Tweens.Add(tween);
        }

        internal static int Kill(object target, bool complete)
        {
            List<Tween> found = s_Tweens.FindAll(t => t.m_Target == target && !t.m_Killed);
            foreach (Tween tween in found)
            {
                tween.Kill(complete);
            }
            return found.Count;
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return new Tween(null, duration, t => setter(start + (endValue - start) * t));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            Tween tween = new Tween(target, duration, t => target.localScale = start + (endValue - start) * t);
            tween.m_Reverse = () =>
            {
                Vector3 from = endValue;
                endValue = start;
                start = from;
            };
            return tween;
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        /// <summary>Shakes the rotation, weaker as it goes, and ends at the starting rotation.</summary>
        public static Tween DOShakeRotation(this Transform target, float duration, Vector3 strength)
        {
            Vector3 start = target.localEulerAngles;
            return new Tween(target, duration, t =>
            {
                float shake = t >= 1 ? 0 : UnityEngine.Random.Range(-1f, 1f) * (1 - t);
                target.localEulerAngles = start + strength * shake;
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
