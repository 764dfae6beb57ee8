// The stand-in host's part of a Unity player: starts the game as its scene would, runs frames, and
// reads commands from standard input (tap PATH, wait SECONDS, key NAME, open UIID [ARG...], show).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Qarth;
using SydaTia.Game;
using TimeServer;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument, when given, names the save folder; otherwise "save" is used,
        // resolved against the current directory.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        using (LocalTimeServer timeServer = new LocalTimeServer())
        {
            // The time server's URL is published before GameMgr is created and before any frame
            // runs, since GameMgr's Start asks NetworkTimer for the network time.
            Environment.SetEnvironmentVariable("NETWORK_TIME_URL", timeServer.url);
            new GameObject("GameMgr").AddComponent<GameMgr>();
            // Running one second of frames lets GameMgr's Start load the tables and open the
            // gaming panel before the first command is read.
            Host.Run(1);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Words are split on spaces with empty entries dropped, so a blank or all-space
                // line is skipped without being echoed.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Run(words);
                }
                catch (Exception e)
                {
                    // As the Unity player does, a script's exception is logged and the game goes on.
                    Debug.LogError(e);
                }
            }
            // Saving happens when input ends, still inside the using block, so the local time
            // server is disposed only after the save.
            PlayerInfoMgr.Save();
        }
    }

    private static void Run(string[] words)
    {
        // A command missing its argument, such as a bare "tap", throws IndexOutOfRangeException,
        // which Main logs before reading the next line.
        switch (words[0])
        {
            case "tap":
                Transform target = FindPath(words[1]);
                if (target == null || !Host.Tap(target.gameObject))
                {
                    Console.WriteLine("nothing to tap at " + words[1]);
                }
                // One frame runs whether or not the tap landed, so its effects show before the
                // next command.
                Host.Frame();
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same under any system locale.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "open":
                // Arguments after the UIID become boxed ints when they parse as integers and stay
                // strings otherwise, so "open AchievementWarnPanel 3" gives that panel the int its
                // (int)args[0] cast needs.
                object[] panelArgs = words.Skip(2).Select(w => { int n; return int.TryParse(w, out n) ? (object)n : w; }).ToArray();
                UIMgr.S.OpenPanel((UIID)Enum.Parse(typeof(UIID), words[1]), panelArgs);
                Host.Frame();
                break;
            case "show":
                foreach (Transform panel in UIMgr.S.transform)
                {
                    Console.WriteLine("[" + panel.name + "]");
                    Show(panel, panel.name);
                }
                break;
            default:
                Console.WriteLine("commands: tap PATH, wait SECONDS, key NAME, open UIID [ARG...], show");
                break;
        }
    }

    /// <summary>A path under the UI root; a number picks a child by index.</summary>
    private static Transform FindPath(string path)
    {
        Transform current = UIMgr.S.transform;
        foreach (string part in path.Split('/'))
        {
            int index;
            // A segment that is a number below childCount picks that child by index; any other
            // segment, including a number that is too large, is looked up by name, so "Panel/2"
            // gives Panel's third child.
            current = int.TryParse(part, out index) && index < current.childCount ? current.GetChild(index) : current.Find(part);
            if (current == null)
            {
                return null;
            }
        }
        return current;
    }

    private static void Show(Transform node, string path)
    {
        // An inactive node hides its whole subtree, children included.
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        Text text = node.GetComponent<Text>();
        if (text != null)
        {
            Console.WriteLine(path + ": " + text.text);
        }
        if (node.GetComponent<Button>() != null)
        {
            Console.WriteLine(path + " [button]");
        }
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            // A child is printed by name only when Find by that name returns it and the next
            // sibling is named differently, else by index; two adjacent children named "Item"
            // print as 0 and 1, so FindPath can reach each one.
            bool isUnique = node.Find(child.name) == child && (i == node.childCount - 1 || node.GetChild(i + 1).name != child.name);
            Show(child, path + "/" + (isUnique ? child.name : i.ToString()));
        }
    }
}
