// Replacement for the Qarth framework's event system, written from the game's calls: handlers
// registered under an enum key, all called on Send.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public delegate void OnEvent(int key, params object[] param);

    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<int, OnEvent> m_Handlers = new Dictionary<int, OnEvent>();

        public void Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            int k = key.ToInt32(null);
            OnEvent current;
            m_Handlers.TryGetValue(k, out current);
            m_Handlers[k] = current + fun;
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            int k = key.ToInt32(null);
            OnEvent current;
            if (m_Handlers.TryGetValue(k, out current))
            {
                m_Handlers[k] = current - fun;
            }
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            OnEvent handlers;
            if (m_Handlers.TryGetValue(key.ToInt32(null), out handlers) && handlers != null)
            {
                handlers(key.ToInt32(null), param);
            }
        }
    }
}
