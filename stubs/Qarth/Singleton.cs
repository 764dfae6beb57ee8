// Replacement for the Qarth framework's singletons, written from the game's calls: S is made on first
// use and made again after the stand-in host clears the scene.
using UnityEngine;

namespace Qarth
{
    public class TSingleton<T> where T : TSingleton<T>, new()
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new T();
                    Host.onClear += () => s_Instance = null;
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        /// <summary>Made on first use on a new GameObject named after T.</summary>
        public static T S
        {
            get
            {
                if (!s_Instance)
                {
                    s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
