using System;
using System.IO;
using Qarth;
using SydaTia.Game;
using TimeServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaTia.Game.Tests
{
    /// <summary>
    /// Each test starts from an empty scene and its own save folder, with the time server on loopback.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private static readonly LocalTimeServer s_TimeServer = new LocalTimeServer();
        protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "sydatia-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Host.Clear();
            Environment.SetEnvironmentVariable("NETWORK_TIME_URL", s_TimeServer.url);
            Application.persistentDataPath = SaveDir;
        }

        public void Dispose()
        {
            Host.Clear();
            if (Directory.Exists(SaveDir))
            {
                Directory.Delete(SaveDir, true);
            }
        }

        protected static GameData Data
        {
            get { return DataClassHandler<GameData>.data; }
        }

        /// <summary>What the action writes to the console.</summary>
        protected static string Logged(Action action)
        {
            TextWriter old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { action(); } finally { Console.SetOut(old); }
            return log.ToString();
        }

        /// <summary>Starts the game as the example does and runs a second of frames.</summary>
        protected static void StartGame()
        {
            new GameObject("GameMgr").AddComponent<GameMgr>();
            Host.Run(1);
        }

        /// <summary>Ends this run and starts the game again on the same save.</summary>
        protected static void Restart()
        {
            PlayerInfoMgr.Save();
            Host.Clear();
            StartGame();
        }

        protected static bool IsOpen(UIID id)
        {
            return UIMgr.S.FindPanel(id) != null;
        }

        /// <summary>An object under the UI root by path; a number picks a child by index.</summary>
        protected static GameObject Find(string path)
        {
            Transform current = UIMgr.S.transform;
            foreach (string part in path.Split('/'))
            {
                int index;
                current = int.TryParse(part, out index) ? current.GetChild(index) : current.Find(part);
                Assert.True(current != null, "no object at " + path);
            }
            return current.gameObject;
        }

        protected static bool Tap(string path)
        {
            bool tapped = Host.Tap(Find(path));
            Host.Frame();
            return tapped;
        }

        protected static string TextAt(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        protected static bool IsShown(string path)
        {
            return Find(path).activeInHierarchy;
        }
    }
}
