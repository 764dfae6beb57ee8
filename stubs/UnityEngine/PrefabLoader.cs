// Stand-in for Unity's prefab assets. A prefab is Resources/<path>.prefab, a text file: its first line
// names the root component's type; every serialized field (public or [SerializeField]) of a
// UnityEngine.Object type, on the root and on the game's components nested in it, is filled with a new
// child object named after the field (array and list elements "field[i]"). A Button comes with an Image.
// Further lines: "size PATH N" gives the array or list at PATH N elements, "add PATH [Type]" adds a
// child (and a component) the scripts look up beyond their fields, "hide PATH" makes an object start
// inactive. PATH is a '/'-separated path of child names from the root.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        internal static bool s_BuildingAsset;
        internal static bool s_Filling;
        private static Dictionary<string, int> s_Sizes;

        internal static string FilePath(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
        }

        /// <summary>Builds the prefab: live in the scene, or as an asset whose scripts never run.</summary>
        internal static GameObject Build(string path, bool live)
        {
            string[] lines = File.ReadAllLines(FilePath(path)).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            s_Sizes = new Dictionary<string, int>();
            foreach (string[] words in lines.Skip(1).Select(l => l.Split(' ')).Where(w => w[0] == "size"))
            {
                s_Sizes[words[1]] = int.Parse(words[2]);
            }
            bool wasAsset = s_BuildingAsset;
            bool wasFilling = s_Filling;
            s_BuildingAsset = !live;
            s_Filling = true;
            GameObject root;
            try
            {
                root = new GameObject(Path.GetFileName(path));
                root.m_PrefabPath = path;
                Fill(root.AddComponent(FindType(lines[0])), "");
                foreach (string[] words in lines.Skip(1).Select(l => l.Split(' ')))
                {
                    if (words[0] == "add")
                    {
                        GameObject go = Walk(root, words[1]);
                        if (words.Length > 2)
                        {
                            Fill(go.AddComponent(FindType(words[2])), words[1]);
                        }
                    }
                    else if (words[0] == "hide")
                    {
                        Walk(root, words[1]).SetActive(false);
                    }
                }
            }
            finally
            {
                s_BuildingAsset = wasAsset;
                s_Filling = wasFilling;
            }
            if (live && !s_Filling && root.activeInHierarchy)
            {
                root.ChangeActive(true);
            }
            return root;
        }

        private static GameObject Walk(GameObject root, string path)
        {
            Transform current = root.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(current, false);
                }
                current = next;
            }
            return current.gameObject;
        }

        private static Type FindType(string name)
        {
            Type[] types = typeof(PrefabLoader).Assembly.GetTypes();
            Type found = types.FirstOrDefault(t => t.FullName == name) ??
                         types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (found == null)
            {
                throw new ArgumentException("Unknown prefab type " + name);
            }
            return found;
        }

        /// <summary>Fills the serialized fields of one of the game's components with new children.</summary>
        private static void Fill(Component component, string path)
        {
            Type type = component.GetType();
            if (type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
            {
                return;
            }
            for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    string fieldPath = path.Length == 0 ? field.Name : path + "/" + field.Name;
                    Type ft = field.FieldType;
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        field.SetValue(component, MakeChild(component.transform, field.Name, ft, fieldPath));
                    }
                    else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        Array items = Array.CreateInstance(ft.GetElementType(), Size(fieldPath));
                        for (int i = 0; i < items.Length; i++)
                        {
                            items.SetValue(MakeChild(component.transform, field.Name + "[" + i + "]", ft.GetElementType(), fieldPath + "[" + i + "]"), i);
                        }
                        field.SetValue(component, items);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) &&
                             typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                    {
                        IList items = (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < Size(fieldPath); i++)
                        {
                            items.Add(MakeChild(component.transform, field.Name + "[" + i + "]", ft.GetGenericArguments()[0], fieldPath + "[" + i + "]"));
                        }
                        field.SetValue(component, items);
                    }
                }
            }
        }

        private static int Size(string path)
        {
            int size;
            return s_Sizes.TryGetValue(path, out size) ? size : 0;
        }

        private static Object MakeChild(Transform parent, string name, Type type, string path)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent, false);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child.transform;
            }
            Component component = child.AddComponent(type);
            if (type == typeof(Button))
            {
                child.AddComponent<Image>();
            }
            Fill(component, path);
            return component;
        }
    }
}
