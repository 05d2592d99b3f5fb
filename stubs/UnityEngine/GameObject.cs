// Stand-in for UnityEngine.GameObject, Component and Behaviour (no Unity here): hierarchy, activation, components, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_scene = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_asset;
        bool m_active = true;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            ActivateTree();
        }

        internal GameObject(string name, bool raw)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            s_scene.Add(this);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_scene.Where(g => !g.m_asset && g.IsAlive).ToList();
        }

        /// <summary>
        /// Non-asset objects and their components are marked destroyed and dropped without
        /// OnDisable or OnDestroy, unlike Unity's scene unload, which calls both.
        /// </summary>
        internal static void ClearScene()
        {
            foreach (GameObject g in s_scene.ToList())
            {
                if (!g.m_asset)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.m_components)
                    {
                        c.m_destroyed = true;
                    }
                    s_scene.Remove(g);
                }
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_active && !m_destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy);
            }
        }

        internal bool Live
        {
            get { return !m_asset && activeInHierarchy; }
        }

        internal void SetActiveRaw(bool value)
        {
            m_active = value;
        }

        /// <summary>
        /// A destroyed object is silently ignored here, unlike Unity, which throws a
        /// MissingReferenceException when a destroyed object is used.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == m_active || m_destroyed)
            {
                return;
            }
            bool wasLive = Live;
            m_active = value;
            if (!wasLive && Live)
            {
                ActivateTree();
            }
            else if (wasLive && !Live)
            {
                DeactivateTree();
            }
        }

        // Awake/OnEnable for every component of the live part of this hierarchy.
        internal void ActivateTree()
        {
            if (!Live)
            {
                return;
            }
            foreach (Component c in m_components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.IsAlive && Live)
                {
                    mb.Activate();
                }
            }
            foreach (Transform child in m_transform.Children())
            {
                if (Live)
                {
                    child.gameObject.ActivateTree();
                }
            }
        }

        internal void DeactivateTree()
        {
            foreach (Component c in m_components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.Deactivate();
                }
            }
            foreach (Transform child in m_transform.Children())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.DeactivateTree();
                }
            }
        }

        internal Component AddComponentRaw(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.m_gameObject = this;
            c.name = name;
            m_components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type t)
        {
            Component c = AddComponentRaw(t);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && Live)
            {
                mb.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && c.IsAlive)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type t)
        {
            return m_components.FirstOrDefault(c => t.IsInstanceOfType(c) && c.IsAlive);
        }

        public T[] GetComponents<T>()
        {
            return m_components.Where(c => c is T && c.IsAlive).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_transform.Children())
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }

        /// <summary>
        /// The walk goes up through inactive objects too, unlike Unity's GetComponentInParent,
        /// which returns components only on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        // Calls the named method, public or not, on every component that has it.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            // Every alive component is tried, not only MonoBehaviour scripts as in Unity. So a
            // Camera's or AudioSource's own method of that name can answer, such as
            // AudioSource.Play for SendMessage("Play").
            foreach (Component c in m_components.ToList())
            {
                if (c.IsAlive && Messages.Send(c, methodName, value))
                {
                    found = true;
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in SceneObjects())
            {
                if (g.name == parts[parts.Length - 1] && g.activeInHierarchy && PathMatches(g.m_transform, parts, name.StartsWith("/")))
                {
                    return g;
                }
            }
            return null;
        }

        static bool PathMatches(Transform t, string[] parts, bool rooted)
        {
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                t = t.parent;
                if (t == null || t.name != parts[i])
                {
                    return false;
                }
            }
            return !rooted || t.parent == null;
        }

        internal override void DoDestroy()
        {
            if (m_destroyed)
            {
                return;
            }
            if (Live)
            {
                DeactivateTree();
            }
            DestroyTree();
            m_transform.SetParentRaw(null);
        }

        void DestroyTree()
        {
            foreach (Transform child in m_transform.Children())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component c in m_components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.Destroyed();
                }
                c.m_destroyed = true;
            }
            m_destroyed = true;
            s_scene.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string t)
        {
            return m_gameObject.CompareTag(t);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        internal override void DoDestroy()
        {
            // Destroying a Transform is silently ignored here, whereas Unity refuses it and logs
            // an error.
            if (this is Transform)
            {
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.Deactivate();
                mb.Destroyed();
            }
            m_destroyed = true;
            m_gameObject.m_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    mb.EnabledChanged();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_gameObject.activeInHierarchy; }
        }
    }

    // Finds and calls Unity's messages by name, public or not.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type t, string name)
        {
            MethodInfo[] ms;
            if (!s_cache.TryGetValue((t, name), out ms))
            {
                var list = new List<MethodInfo>();
                for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                {
                    foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsAbstract && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() && o.GetParameters().Length == m.GetParameters().Length))
                        {
                            list.Add(m);
                        }
                    }
                }
                ms = list.ToArray();
                s_cache[(t, name)] = ms;
            }
            return ms;
        }

        // Calls the method with no argument or with the value; returns whether one was there.
        internal static bool Send(object target, string name, object value)
        {
            MethodInfo[] ms = Find(target.GetType(), name);
            if (ms.Length == 0)
            {
                return false;
            }
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                return false;
            }
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return true;
            }
            MonoBehaviour mb = target as MonoBehaviour;
            if (result is System.Collections.IEnumerator && mb != null)
            {
                mb.StartCoroutine((System.Collections.IEnumerator)result);
            }
            return true;
        }
    }
}
