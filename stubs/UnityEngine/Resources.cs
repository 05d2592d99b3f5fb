// Stand-in for UnityEngine.Resources (no asset database here): text assets and prefab files from the Resources folder
// beside the binaries; anything else, or a prefab with no file, is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); }
        }
    }

    public class ResourceRequest
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        /// <summary>
        /// Only these three endings are read as text here, while Unity also imports other text
        /// files, such as .xml, .csv and .html, as TextAssets.
        /// </summary>
        static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes" };

        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// The asset is loaded at once and set before the request is returned; unlike Unity's
        /// ResourceRequest, this class is not an AsyncOperation, so it has no isDone or progress
        /// and cannot be yielded on.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load<T>(path) };
        }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Load(path, typeof(GameObject)) as GameObject;
                return go != null ? go.GetComponent(type) : null;
            }
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".prefab"))
            {
                return Cached(path + ".prefab", () => Prefab.Load(file + ".prefab"));
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string textFile = s_textExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (textFile != null)
                {
                    return Cached(path + "#text", () => new TextAsset(File.ReadAllBytes(textFile)) { name = Path.GetFileName(path) });
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            // A path with no matching file still gives an object here, and the same one again
            // until it is destroyed, whereas Unity's Resources.Load returns null when nothing is
            // at the path.
            Type t = type == typeof(Object) ? typeof(GameObject) : type;
            return Cached(path + "#" + t.Name, () => Placeholder(path, t));
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (!s_cache.TryGetValue(key, out o) || !o)
            {
                o = make();
                s_cache[key] = o;
            }
            return o;
        }

        static Object Placeholder(string path, Type t)
        {
            string name = Path.GetFileName(path);
            if (t == typeof(GameObject))
            {
                GameObject go = new GameObject(name, true);
                go.m_asset = true;
                return go;
            }
            Object o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct().OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => Load<T>(path.TrimEnd('/') + "/" + n)).Where(o => o != null).ToArray();
        }
    }

    // Reads a prefab file: one object a line, two spaces of indent a level, the first line the root.
    // Line: Name [inactive tag=T layer=N pos=x,y,z rot=x,y,z scale=x,y,z] : Type Type{"field":value,...}
    // A string "@path" in a field of an object type points at the object or component at that path under the root.
    static class Prefab
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        public static GameObject Load(string file)
        {
            var stack = new List<GameObject>();
            var fills = new List<KeyValuePair<Component, string>>();
            GameObject root = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                string head = line, comps = "";
                int sep = line.IndexOf(" : ", StringComparison.Ordinal);
                if (sep >= 0)
                {
                    head = line.Substring(0, sep);
                    comps = line.Substring(sep + 3);
                }
                string attrs = "";
                int br = head.IndexOf('[');
                if (br >= 0 && head.EndsWith("]"))
                {
                    attrs = head.Substring(br + 1, head.Length - br - 2);
                    head = head.Substring(0, br);
                }
                GameObject go = new GameObject(head.Trim(), true);
                go.m_asset = true;
                ApplyAttributes(go, attrs);
                if (depth == 0)
                {
                    root = go;
                }
                else
                {
                    go.transform.SetParentRaw(stack[depth - 1].transform);
                }
                if (stack.Count > depth)
                {
                    stack.RemoveRange(depth, stack.Count - depth);
                }
                stack.Add(go);
                foreach (KeyValuePair<string, string> c in SplitComponents(comps))
                {
                    Type t = FindType(c.Key);
                    if (t == null)
                    {
                        throw new InvalidDataException(file + ": no component type " + c.Key);
                    }
                    Component comp = t == typeof(Transform) ? go.transform : go.AddComponentRaw(t);
                    if (c.Value != null)
                    {
                        fills.Add(new KeyValuePair<Component, string>(comp, c.Value));
                    }
                }
            }
            foreach (var fill in fills)
            {
                using (JsonDocument doc = JsonDocument.Parse(fill.Value))
                {
                    JsonUtility.Overwrite(doc.RootElement, fill.Key, (p, type) => Resolve(root, p, type));
                }
            }
            return root;
        }

        static object Resolve(GameObject root, string path, Type type)
        {
            Transform t = path == "@" ? root.transform : root.transform.Find(path.Substring(1));
            if (t == null)
            {
                throw new InvalidDataException("prefab " + root.name + ": nothing at " + path);
            }
            if (type == typeof(GameObject))
            {
                return t.gameObject;
            }
            return t.gameObject.GetComponent(type);
        }

        static void ApplyAttributes(GameObject go, string attrs)
        {
            foreach (string a in attrs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = a.Split(new[] { '=' }, 2);
                switch (kv[0])
                {
                    case "inactive":
                        go.SetActiveRaw(false);
                        break;
                    case "tag":
                        go.tag = kv[1];
                        break;
                    case "layer":
                        go.layer = int.Parse(kv[1]);
                        break;
                    case "pos":
                        go.transform.localPosition = Vec(kv[1]);
                        break;
                    case "rot":
                        go.transform.localRotation = Quaternion.Euler(Vec(kv[1]));
                        break;
                    case "scale":
                        go.transform.localScale = Vec(kv[1]);
                        break;
                    default:
                        throw new InvalidDataException("unknown prefab attribute " + a);
                }
            }
        }

        static Vector3 Vec(string s)
        {
            float[] f = s.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(f[0], f[1], f[2]);
        }

        // "A B{json} C" -> (A, null), (B, json), (C, null)
        static IEnumerable<KeyValuePair<string, string>> SplitComponents(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                while (i < s.Length && s[i] == ' ')
                {
                    i++;
                }
                int start = i;
                while (i < s.Length && s[i] != ' ' && s[i] != '{')
                {
                    i++;
                }
                string name = s.Substring(start, i - start);
                string json = null;
                if (i < s.Length && s[i] == '{')
                {
                    int open = i, depth = 0;
                    bool inString = false;
                    for (; i < s.Length; i++)
                    {
                        char ch = s[i];
                        if (inString)
                        {
                            if (ch == '\\')
                            {
                                i++;
                            }
                            else if (ch == '"')
                            {
                                inString = false;
                            }
                        }
                        else if (ch == '"')
                        {
                            inString = true;
                        }
                        else if (ch == '{')
                        {
                            depth++;
                        }
                        else if (ch == '}' && --depth == 0)
                        {
                            i++;
                            break;
                        }
                    }
                    json = s.Substring(open, i - open);
                }
                if (name.Length > 0)
                {
                    yield return new KeyValuePair<string, string>(name, json);
                }
            }
        }

        static Type FindType(string name)
        {
            Type t;
            if (!s_types.TryGetValue(name, out t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => SafeTypes(a))
                    .Where(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name))
                    .OrderBy(x => x.FullName == name ? 0 : x.Namespace == null ? 1 : 2).FirstOrDefault();
                s_types[name] = t;
            }
            return t;
        }

        static IEnumerable<Type> SafeTypes(System.Reflection.Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return e.Types.Where(x => x != null);
            }
        }
    }
}
