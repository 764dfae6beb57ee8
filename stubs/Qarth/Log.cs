// Replacement for the Qarth framework's log, written from the game's calls.
using UnityEngine;

namespace Qarth
{
    public static class Log
    {
        public static void i(string msg)
        {
            Debug.Log(msg);
        }

        public static void w(string msg)
        {
            Debug.LogWarning(msg);
        }

        public static void e(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
