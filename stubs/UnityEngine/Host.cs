// Stand-in host: the part of the Unity player the scripts rely on. It runs frames (Start, Update and
// coroutines on active objects, calling a script's methods by name as Unity does), presses keys, taps
// objects, and clears the scene between runs. Used by the example and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>Seconds of game time per frame.</summary>
        public const float FrameTime = 0.05f;

        /// <summary>Runs when the scene is cleared, so singletons, loaded data and handlers start over.</summary>
        public static event Action onClear;

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (!s_Methods.TryGetValue(key, out info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                               BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Methods[key] = info;
            }
            if (info != null)
            {
                info.Invoke(behaviour, null);
            }
        }

        /// <summary>One frame: Start before the first Update, Update, then each coroutine one step.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (!IsRunning(b))
                {
                    continue;
                }
                if (!b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
                if (IsRunning(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                foreach (IEnumerator routine in b.m_Coroutines.ToArray())
                {
                    if (!IsRunning(b))
                    {
                        break;
                    }
                    AsyncOperation wait = routine.Current as AsyncOperation;
                    if (wait != null)
                    {
                        wait.m_Task.Wait();
                    }
                    if (!routine.MoveNext())
                    {
                        b.m_Coroutines.Remove(routine);
                    }
                }
            }
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.s_Pressed.Clear();
        }

        private static bool IsRunning(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Runs frames over the given span of game seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>Holds the key down for one frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_Pressed.Add(key);
            Frame();
        }

        /// <summary>
        /// Taps an active object: its pointer down and up handlers, then its Button's onClick if
        /// interactable, or turns its Toggle on. Returns false when the object is hidden.
        /// </summary>
        public static bool Tap(GameObject target)
        {
            if (!target || !target.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in target.m_Components.FindAll(c => c is IPointerDownHandler))
            {
                h.OnPointerDown(data);
            }
            foreach (IPointerUpHandler h in target.m_Components.FindAll(c => c is IPointerUpHandler))
            {
                h.OnPointerUp(data);
            }
            Button button = target.GetComponent<Button>();
            if (button != null && button.enabled && button.interactable)
            {
                button.onClick.Invoke();
            }
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle != null && toggle.enabled)
            {
                toggle.isOn = true;
            }
            return true;
        }

        /// <summary>Empties the scene and resets game time; singletons and loaded data start over.</summary>
        public static void Clear()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                go.MarkDestroyed();
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            Input.s_Pressed.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Action handlers = onClear;
            onClear = null;
            if (handlers != null)
            {
                handlers();
            }
        }
    }
}
