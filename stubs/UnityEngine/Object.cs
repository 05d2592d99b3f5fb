// Stand-in for UnityEngine.Object (no Unity here): names, fake null, deferred Destroy and Instantiate copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        readonly int m_id = s_nextId++;
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID()
        {
            return m_id;
        }

        internal bool IsAlive
        {
            get { return !m_destroyed; }
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aa = Alive(a), bb = Alive(b);
            // Two distinct destroyed objects compare equal here, unlike Unity, which compares
            // their instance IDs when neither reference is null, so there a destroyed object
            // equals only itself or null.
            if (!aa || !bb)
            {
                return aa == bb;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // The same object, or null for a destroyed one (lists find destroyed objects by reference).
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (ReferenceEquals(other, null) && !Alive(this));
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        /// <summary>
        /// Prints the short type name, unlike Unity, which prints the namespace-qualified one, as
        /// in Cube (UnityEngine.GameObject).
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
            {
                PlayerLoop.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj))
            {
                obj.DoDestroy();
            }
        }

        internal virtual void DoDestroy()
        {
            m_destroyed = true;
        }

        /// <summary>
        /// Does nothing in this stub; in Unity the target's root object then survives the loading
        /// of a new scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // Every live component of that type on an active object, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    list.AddRange(go.GetComponents<T>());
                }
            }
            return list.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
    }

    // Copies a hierarchy the way Unity's serializer does: new components, then their serialized fields.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcRoot, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.m_asset = false;
            root.ActivateTree();
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.SetActiveRaw(src.activeSelf);
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = dst.AddComponentRaw(c.GetType());
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform)
            {
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.SetParentRaw(dst.transform);
            }
            return dst;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (Type b = t; b != null && b != typeof(object) && b != typeof(Object); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), f.FieldType, map);
                if (v != Skip)
                {
                    f.SetValue(dst, v);
                }
            }
        }

        static readonly object Skip = new object();

        // Whether Unity's serializer keeps a value of this type.
        static bool Kept(Type t)
        {
            if (t.IsArray)
            {
                return Kept(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Kept(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && !t.IsAbstract && !t.IsInterface && !(t.Namespace ?? "").StartsWith("System"));
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map)
        {
            if (!Kept(declared))
            {
                return Skip;
            }
            // A null field stays null in this stub, whereas Unity's serializer gives a null field
            // of a serializable class or an array a new empty instance in the copy.
            if (v == null)
            {
                return null;
            }
            Type t = v.GetType();
            if (v is Object)
            {
                object mapped;
                return map.TryGetValue(v, out mapped) ? mapped : v;
            }
            if (t.IsPrimitive || t.IsEnum || v is string)
            {
                return v;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map), i);
                }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    n.Add(CopyValue(e, t.GetGenericArguments()[0], map));
                }
                return n;
            }
            object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
