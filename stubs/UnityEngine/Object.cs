// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour): a plain
// scene tree with no rendering, run by Host's player loop. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects here live in Host's plain scene tree rather than a native engine, and their
    /// lifetime, activation and Awake, OnEnable and OnDisable calls are driven from these classes
    /// and Host's frame loop.
    /// </summary>
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        /// <summary>True while the object exists, as the scripts' "if (x)" tests need.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        /// <summary>
        /// Unity clones any object, but this only rebuilds a prefab from its file and throws for
        /// anything else.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject;
            if (go == null || go.m_PrefabPath == null)
            {
                throw new NotSupportedException("Only prefabs loaded through Resources can be instantiated");
            }
            return PrefabLoader.Build(go.m_PrefabPath, true) as T;
        }

        /// <summary>
        /// Unity destroys after the current frame, removes only the component when given one, and
        /// calls OnDestroy. This destroys at once and takes the whole GameObject even when given a
        /// component. It runs OnDisable for an active object but never OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null && obj is Component)
            {
                go = ((Component)obj).gameObject;
            }
            if (go == null || go.m_Destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                go.ChangeActive(false);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.m_Children.Remove(go.transform);
            }
            go.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly bool m_Live;
        internal string m_PrefabPath;
        private bool m_ActiveSelf = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            m_Live = !PrefabLoader.s_BuildingAsset;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            AddComponent(typeof(RectTransform));
            if (m_Live)
            {
                Host.s_Objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_Live && !m_Destroyed && m_ActiveSelf &&
                       (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                ChangeActive(!was);
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down the tree as it turns active or inactive.</summary>
        internal void ChangeActive(bool active)
        {
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.enabled)
                {
                    if (active)
                    {
                        b.Activate();
                    }
                    else
                    {
                        Host.Call(b, "OnDisable");
                    }
                }
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    child.gameObject.ChangeActive(active);
                }
            }
        }

        internal void MarkDestroyed()
        {
            m_Destroyed = true;
            Host.s_Objects.Remove(this);
            foreach (Component c in m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.MarkDestroyed();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy && !PrefabLoader.s_Filling)
            {
                b.Activate();
            }
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        /// <summary>Looks on this object first, then down its children.</summary>
        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity's default, which skips components on
            // inactive objects.
            T found = m_GameObject.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.m_Children)
            {
                found = child.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Transform m_Parent;

        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles = Vector3.zero;
        public Vector3 localPosition = Vector3.zero;

        public Transform parent
        {
            get { return m_Parent; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        /// <summary>
        /// worldPositionStays is ignored, so local values never change, unlike Unity, which adjusts
        /// them to keep the world pose when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
            }
            if (was != gameObject.activeInHierarchy)
            {
                gameObject.ChangeActive(!was);
            }
        }

        public void SetAsLastSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent.m_Children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(t => t.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it does not call OnEnable or OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal readonly List<IEnumerator> m_Coroutines = new List<IEnumerator>();

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Host.s_Behaviours.Add(this);
                Host.Call(this, "Awake");
            }
            Host.Call(this, "OnEnable");
        }

        /// <summary>Runs the routine to its first yield now; Host steps it once a frame after that.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                m_Coroutines.Add(routine);
            }
            return new Coroutine();
        }
    }

    public class Coroutine
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
