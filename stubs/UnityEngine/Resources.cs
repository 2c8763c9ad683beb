// Stand-in for the Unity engine: Resources read from the Resources folder beside the program
// (text assets, the JSON-lines prefab manifest, audio lists, blank sprites).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>An operation that the stand-in finishes at once or at the end of the frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>Loads assets from Resources/ in the output folder.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object[]> cache = new Dictionary<string, Object[]>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// Only TextAsset and Sprite are handled here, and any other type gives null. Unity loads
        /// any asset type found under a Resources folder.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                // Only these four extensions are tried, in this order, and the first file that
                // exists wins. Unity's TextAsset also accepts other text extensions, such as .csv.
                foreach (string ext in new[] { ".xml", ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    }
                }
                return null;
            }
            if (type == typeof(Sprite))
            {
                // A blank Sprite is made from the path alone, whether or not a file exists, so
                // this never returns null. Unity returns null for a missing asset.
                return new Sprite { name = path };
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }

        /// <summary>GameObject: the prefabs of Prefabs/&lt;Folder&gt;.txt; AudioClip: the clips of Audio/&lt;Folder&gt;.txt.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            // Unity loads every asset in the folder, but this stub reads a manifest file
            // <path>.txt with one entry per line. The result is cached per type and path, so later
            // calls return the same array instance.
            string key = type.Name + ":" + path;
            Object[] found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            string file = Path.Combine(Root, path + ".txt");
            List<Object> list = new List<Object>();
            if (File.Exists(file))
            {
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    if (type == typeof(AudioClip))
                    {
                        list.Add(new AudioClip { name = line });
                    }
                    else if (type == typeof(GameObject))
                    {
                        list.Add(BuildPrefab(JObject.Parse(line), path));
                    }
                }
            }
            found = list.ToArray();
            cache[key] = found;
            return found;
        }

        /// <summary>
        /// Nothing is unloaded here, and the operation is returned already done. Unity's call runs
        /// asynchronously and unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        /// <summary>Builds one prefab asset (never in a scene, never awake) from its manifest line.</summary>
        private static GameObject BuildPrefab(JObject json, string folder)
        {
            bool assets = Engine.LoadingAssets;
            Engine.LoadingAssets = true;
            try
            {
                List<KeyValuePair<Component, JObject>> settings = new List<KeyValuePair<Component, JObject>>();
                GameObject root = BuildObject(json, null, settings, folder);
                foreach (KeyValuePair<Component, JObject> s in settings)
                {
                    Configure(s.Key, s.Value, root, folder);
                }
                return root;
            }
            finally
            {
                Engine.LoadingAssets = assets;
            }
        }

        private static GameObject BuildObject(JObject json, Transform parent, List<KeyValuePair<Component, JObject>> settings, string folder)
        {
            GameObject go = new GameObject((string)json["name"]);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            JToken t;
            if (json.TryGetValue("layer", out t))
            {
                go.layer = LayerMask.NameToLayer((string)t);
                if (go.layer < 0)
                {
                    Debug.LogError("prefab " + folder + ": unknown layer " + t);
                    go.layer = 0;
                }
            }
            if (json.TryGetValue("tag", out t))
            {
                go.tag = (string)t;
            }
            if (json.TryGetValue("position", out t))
            {
                go.transform.localPosition = (Vector3)ToValue(typeof(Vector3), t, null);
            }
            if (json.TryGetValue("components", out t))
            {
                foreach (JObject c in t)
                {
                    Type type = FindType((string)c["type"]);
                    if (type == null)
                    {
                        Debug.LogError("prefab " + folder + "/" + go.name + ": unknown component " + c["type"]);
                        continue;
                    }
                    settings.Add(new KeyValuePair<Component, JObject>(go.AddComponent(type), c));
                }
            }
            if (json.TryGetValue("children", out t))
            {
                foreach (JObject child in t)
                {
                    BuildObject(child, go.transform, settings, folder);
                }
            }
            if (json.TryGetValue("active", out t))
            {
                go.SetActive((bool)t);
            }
            return go;
        }

        /// <summary>A component class by simple name, from the game's assemblies and the stand-ins.</summary>
        internal static Type FindType(string name)
        {
            Type found;
            if (name == null)
            {
                return null;
            }
            if (types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies)
            {
                if (a.IsDynamic)
                {
                    continue;
                }
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    all = ex.Types;
                }
                foreach (Type type in all)
                {
                    if (type != null && type.Name == name && typeof(Component).IsAssignableFrom(type))
                    {
                        found = type;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                types[name] = found;
            }
            return found;
        }

        private static void Configure(Component c, JObject json, GameObject root, string folder)
        {
            Type type = c.GetType();
            foreach (JProperty p in json.Properties())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                if (c is Animation && p.Name == "clip")
                {
                    ((Animation)c).clip = new AnimationClip { name = (string)p.Value };
                    continue;
                }
                if (c is Animation && p.Name == "events")
                {
                    foreach (JObject e in p.Value)
                    {
                        ((Animation)c).clip.AddEvent(new AnimationEvent
                        {
                            time = (float?)e["time"] ?? 0f,
                            functionName = (string)e["function"],
                            stringParameter = (string)e["stringParameter"],
                            floatParameter = (float?)e["floatParameter"] ?? 0f,
                            intParameter = (int?)e["intParameter"] ?? 0
                        });
                    }
                    continue;
                }
                FieldInfo f = type.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo prop = f == null ? type.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance) : null;
                if (f == null && (prop == null || !prop.CanWrite))
                {
                    Debug.LogError("prefab " + folder + "/" + root.name + ": " + type.Name + " has no member " + p.Name);
                    continue;
                }
                object value = ToValue(f != null ? f.FieldType : prop.PropertyType, p.Value, root);
                if (f != null)
                {
                    f.SetValue(c, value);
                }
                else
                {
                    prop.SetValue(c, value);
                }
            }
        }

        private static object ToValue(Type type, JToken v, GameObject root)
        {
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                JArray a = (JArray)v;
                Vector3 r = new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0f);
                return type == typeof(Vector2) ? (object)(Vector2)r : r;
            }
            if (type.IsEnum)
            {
                return v.Type == JTokenType.String ? Enum.Parse(type, (string)v) : Enum.ToObject(type, (int)v);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                Transform t = root.transform.Find((string)v);
                return type == typeof(Transform) ? t : t.GetComponent(type);
            }
            return v.ToObject(type);
        }
    }
}
