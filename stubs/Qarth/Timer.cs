// Replacement for the Qarth framework's timer and ProcessFunction, written from the game's calls: both
// run on game time, advanced by the stand-in host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class Timer : TMonoSingleton<Timer>
    {
        private class Item
        {
            public Action<int> callback;
            public float interval;
            public float due;
            public int repeat;
            public int count;
        }

        private readonly List<Item> m_Items = new List<Item>();
        internal readonly List<ProcessFunction> m_Processes = new List<ProcessFunction>();

        /// <summary>Calls back after the given seconds, repeat times (-1: for ever), with the call count.</summary>
        public void Post2Scale(Action<int> callback, float seconds, int repeat = 1)
        {
            m_Items.Add(new Item { callback = callback, interval = seconds, due = Time.time + seconds, repeat = repeat });
        }

        private void Update()
        {
            foreach (Item item in m_Items.ToArray())
            {
                if (Time.time < item.due)
                {
                    continue;
                }
                item.count++;
                item.due += item.interval;
                if (item.repeat > 0 && item.count >= item.repeat)
                {
                    m_Items.Remove(item);
                }
                item.callback(item.count);
            }
            foreach (ProcessFunction process in m_Processes.ToArray())
            {
                process.Step();
            }
        }
    }

    /// <summary>After a delay, moves a value from one number to another over some seconds.</summary>
    public class ProcessFunction
    {
        private readonly float m_Start;
        private readonly float m_From;
        private readonly float m_To;
        private readonly float m_Duration;
        private readonly Action<float> m_OnUpdate;
        private readonly Action m_OnComplete;

        public ProcessFunction(float delay, float from, float to, float duration, Action<float> onUpdate, Action onComplete)
        {
            m_Start = Time.time + delay;
            m_From = from;
            m_To = to;
            m_Duration = duration;
            m_OnUpdate = onUpdate;
            m_OnComplete = onComplete;
            Timer.S.m_Processes.Add(this);
        }

        internal void Step()
        {
            if (Time.time < m_Start)
            {
                return;
            }
            float t = m_Duration > 0 ? Math.Min(1f, (Time.time - m_Start) / m_Duration) : 1f;
            m_OnUpdate(m_From + (m_To - m_From) * t);
            if (t >= 1f)
            {
                Timer.S.m_Processes.Remove(this);
                if (m_OnComplete != null)
                {
                    m_OnComplete();
                }
            }
        }
    }
}
