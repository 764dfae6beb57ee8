/*
 * Binds a key to a callback through UniRx: each frame the key's press-down is checked, and the
 * action receives the long value that EveryUpdate emits. MyTestBehaviour keeps one shared
 * subscription in a static field. MyActionHandler is a separate holder of a key and a Qarth.Run
 * whose setters return the same instance so calls can be chained.
 */
using System;
using UnityEngine;
using UniRx;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public static class MyTestBehaviour
    {
        public static IDisposable disposable;
        
        public static void BindingKeycodeEvent(KeyCode key,Action<long> value)
        {
            // This overwrites the stored subscription, and an earlier one keeps firing unless
            // BreakBinding ran first. That is why ReBinding disposes before it binds again.
            disposable=Observable
                .EveryUpdate()
                .Where(_ => Input.GetKeyDown(key))
                .Subscribe(value);
        }
        
        public static void ReBinding(KeyCode key,Action<long> value)
        {
            BreakBinding();
            BindingKeycodeEvent(key,value);
        }
        
        public static void BreakBinding()
        {
            Debug.LogError("Breaked");
            // disposable starts unset, so there may be no earlier binding to stop.
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    public class MyActionHandler
    {
        public KeyCode keyCode;
        public Qarth.Run keycodeRun;
        public KeyCode currentKey => keyCode;
        public Qarth.Run currentAction => keycodeRun;

        /// <summary>
        /// Returns a fresh handler; the key and action on this instance are not carried over.
        /// </summary>
        public MyActionHandler Creat()
        {
            return new MyActionHandler();
        }

        public MyActionHandler BingingKeyValue(KeyCode key, Qarth.Run value)
        {
            this.keyCode = key;
            this.keycodeRun = value;
            return this;
        }

        public MyActionHandler ReplaceKey(KeyCode key)
        {
            this.keyCode = key;
            return this;
        }

        public MyActionHandler ReplaceValue(Qarth.Run value)
        {
            this.keycodeRun = value;
            return this;
        }
    }
}
