// Stand-in for Unity's PlayerPrefs: one JSON file, PlayerPrefs.json, under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    // Each key holds an int, a float or a string; asking for another type gives the default, as in
    // Unity. The file is read on first use and written again on every change:
    // {"ints":{"k":1},"floats":{"f":0.5},"strings":{"s":"x"}}
    public static class PlayerPrefs
    {
        /// <summary>
        /// The lock lets these calls come from any thread in this stub, whereas Unity throws when
        /// PlayerPrefs is used off the main thread.
        /// </summary>
        static readonly object s_lock = new object();
        static Dictionary<string, object> s_values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // Forgets what was read, so that the next call reads the file again (tests change the folder).
        internal static void Reload()
        {
            lock (s_lock)
            {
                s_values = null;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v = Get(key);
            return v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v = Get(key);
            return v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            lock (s_lock)
            {
                return Values.ContainsKey(key);
            }
        }

        // Every change is already on disk.
        public static void Save()
        {
            lock (s_lock)
            {
                Write();
            }
        }

        static object Get(string key)
        {
            lock (s_lock)
            {
                object v;
                return Values.TryGetValue(key, out v) ? v : null;
            }
        }

        static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            lock (s_lock)
            {
                Values[key] = value;
                Write();
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = Read(FilePath);
                }
                return s_values;
            }
        }

        static Dictionary<string, object> Read(string path)
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement part;
                    if (doc.RootElement.TryGetProperty("ints", out part))
                    {
                        foreach (JsonProperty p in part.EnumerateObject())
                        {
                            values[p.Name] = p.Value.GetInt32();
                        }
                    }
                    if (doc.RootElement.TryGetProperty("floats", out part))
                    {
                        foreach (JsonProperty p in part.EnumerateObject())
                        {
                            values[p.Name] = p.Value.ValueKind == JsonValueKind.String
                                ? float.Parse(p.Value.GetString(), System.Globalization.CultureInfo.InvariantCulture)
                                : p.Value.GetSingle();
                        }
                    }
                    if (doc.RootElement.TryGetProperty("strings", out part))
                    {
                        foreach (JsonProperty p in part.EnumerateObject())
                        {
                            values[p.Name] = p.Value.GetString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + " (" + e.Message + "), starting empty");
                values.Clear();
            }
            return values;
        }

        // Written to a temporary file and moved over the old one, so a crash leaves one or the other.
        static void Write()
        {
            string path = FilePath;
            string temp = path + ".tmp";
            var options = new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (FileStream stream = File.Create(temp))
            {
                using (var w = new Utf8JsonWriter(stream, options))
                {
                    w.WriteStartObject();
                    WritePart(w, "ints", typeof(int));
                    WritePart(w, "floats", typeof(float));
                    WritePart(w, "strings", typeof(string));
                    w.WriteEndObject();
                }
            }
            File.Move(temp, path, true);
        }

        static void WritePart(Utf8JsonWriter w, string name, Type type)
        {
            w.WriteStartObject(name);
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                if (kv.Value.GetType() != type)
                {
                    continue;
                }
                if (kv.Value is int)
                {
                    w.WriteNumber(kv.Key, (int)kv.Value);
                }
                else if (kv.Value is float)
                {
                    float f = (float)kv.Value;
                    if (float.IsNaN(f) || float.IsInfinity(f))
                    {
                        w.WriteString(kv.Key, f.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        w.WriteNumber(kv.Key, f);
                    }
                }
                else
                {
                    w.WriteString(kv.Key, (string)kv.Value);
                }
            }
            w.WriteEndObject();
        }
    }
}
