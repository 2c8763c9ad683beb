// Stand-in for the Unity engine: the player loop, scenes, the device commands and the text view.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>Runs the stand-in engine: layers, scenes, frames, commands (the device) and the text view (the screen).</summary>
    public static class EngineHost
    {
        internal static bool quit;
        internal static string activeScene = "";
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static bool QuitRequested
        {
            get { return quit; }
        }

        /// <summary>Adds the next user layer (8, 9, ...); a known name keeps its number.</summary>
        public static void AddLayer(string name)
        {
            if (!LayerMask.layers.ContainsKey(name))
            {
                LayerMask.layers[name] = LayerMask.next++;
            }
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Runs every [RuntimeInitializeOnLoadMethod], then builds the scene.</summary>
        public static void Start(string scene)
        {
            // Unlike Unity, where these methods run by default after the first scene has loaded,
            // here all of them run before the scene's builder, whatever load type they ask for,
            // and in the order reflection finds them.
            foreach (MethodInfo m in Initializers())
            {
                try
                {
                    m.Invoke(null, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException ?? ex);
                }
            }
            LoadNow(scene);
        }

        private static List<MethodInfo> Initializers()
        {
            List<MethodInfo> list = new List<MethodInfo>();
            foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies)
            {
                string n = a.GetName().Name;
                if (a.IsDynamic || n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || n.StartsWith("Newtonsoft"))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null)
                    {
                        continue;
                    }
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null && m.GetParameters().Length == 0)
                        {
                            list.Add(m);
                        }
                    }
                }
            }
            return list;
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>Destroys the roots not kept by DontDestroyOnLoad, then runs the scene's builder.</summary>
        private static void LoadNow(string name)
        {
            foreach (GameObject go in Engine.Roots())
            {
                if (!go.keep)
                {
                    Engine.DestroyNow(go);
                }
            }
            Engine.Behaviours.RemoveAll(b => b.destroyed);
            activeScene = name;
            Action build;
            if (scenes.TryGetValue(name, out build))
            {
                build();
            }
            else
            {
                Debug.LogError("no scene named " + name);
            }
        }

        /// <summary>Loads the scene asked for since the last load, if any.</summary>
        private static void LoadPending()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                LoadNow(name);
                op.isDone = true;
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !quit; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Wait(float seconds)
        {
            Frames((int)Math.Round(seconds / Time.FrameSeconds));
        }

        /// <summary>One frame: new Starts, Update, coroutines and invokes, animations, LateUpdate, physics, then a pending scene load.</summary>
        private static void Frame()
        {
            Time.BeginFrame();
            List<Behaviour> list = Engine.Behaviours;
            for (int i = 0; i < list.Count; i++)
            {
                Behaviour b = list[i];
                if (b is MonoBehaviour && !b.started && Live(b))
                {
                    b.started = true;
                    object r = Engine.Call(b, "Start");
                    if (r is System.Collections.IEnumerator)
                    {
                        ((MonoBehaviour)b).StartCoroutine((System.Collections.IEnumerator)r);
                    }
                }
            }
            foreach (Behaviour b in list.ToArray())
            {
                if (b is MonoBehaviour && b.started && Live(b))
                {
                    Engine.Call(b, "Update");
                }
            }
            foreach (Coroutine c in Engine.Coroutines.ToArray())
            {
                if (!c.done && (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy))
                {
                    c.done = true;
                }
                if (c.Ready)
                {
                    c.Step();
                }
            }
            Engine.Coroutines.RemoveAll(c => c.done);
            foreach (Engine.Invocation inv in Engine.Invokes.ToArray())
            {
                if (!Object.Alive(inv.owner))
                {
                    Engine.Invokes.Remove(inv);
                    continue;
                }
                if (Time.timeAsDouble < inv.at - 1e-6)
                {
                    continue;
                }
                if (inv.rate > 0)
                {
                    inv.at += inv.rate;
                }
                else
                {
                    Engine.Invokes.Remove(inv);
                }
                if (inv.owner.gameObject.activeInHierarchy)
                {
                    Engine.Invoke(inv.owner, inv.method, null);
                }
            }
            foreach (Behaviour b in list.ToArray())
            {
                if (b is Animation && Live(b))
                {
                    ((Animation)b).Advance(Time.deltaTime);
                }
            }
            foreach (Behaviour b in list.ToArray())
            {
                if (b is MonoBehaviour && b.started && Live(b))
                {
                    Engine.Call(b, "LateUpdate");
                }
            }
            // Physics steps once per frame here, after LateUpdate, by the frame's delta time;
            // Unity instead runs its fixed-rate physics steps, zero or more per frame, before
            // Update.
            Physics2D.Step(Time.deltaTime);
            Engine.RunDestroys(false);
            LoadPending();
            Input.EndFrame();
            list.RemoveAll(b => b.destroyed);
        }

        private static bool Live(Behaviour b)
        {
            return !b.destroyed && b.isEnabled && b.awoken && b.go.activeInHierarchy;
        }

        /// <summary>Runs commands until quit, the end of input or Application.Quit; prints what they return.</summary>
        public static void Run(TextReader commands, TextWriter output)
        {
            TextWriter old = Engine.Out;
            Engine.Out = output;
            try
            {
                string line;
                while (!quit && (line = commands.ReadLine()) != null)
                {
                    string text = Command(line);
                    if (!string.IsNullOrEmpty(text))
                    {
                        output.WriteLine(text);
                    }
                    output.Flush();
                }
            }
            finally
            {
                Engine.Out = old;
            }
        }

        /// <summary>One command of the device or the screen (see DESIGN.md "The start"); returns its text.</summary>
        public static string Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return "";
            }
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (verb)
                {
                    case "wait":
                        Wait(Number(args[0]));
                        return "";
                    case "frames":
                        Frames(int.Parse(args[0], CultureInfo.InvariantCulture));
                        return "";
                    case "click":
                        return Click(rest);
                    case "type":
                        return Type(args[0], rest.Substring(args[0].Length).TrimStart());
                    case "tap":
                        Input.touches.Add(new Touch { position = new Vector2(Number(args[0]), Number(args[1])), phase = TouchPhase.Began });
                        Frames(1);
                        return "";
                    case "hold":
                        return Hold(Number(args[0]), Number(args[1]), Number(args[2]));
                    case "key":
                        KeyCode key;
                        if (!Enum.TryParse(rest, true, out key))
                        {
                            return "unknown key: " + rest;
                        }
                        Input.keysDown.Add(key);
                        Frames(1);
                        return "";
                    case "show":
                        return Show(rest);
                    case "scene":
                        return activeScene;
                    case "quit":
                        quit = true;
                        return "";
                    default:
                        return "unknown command: " + line;
                }
            }
            catch (IndexOutOfRangeException)
            {
                return "missing argument: " + line;
            }
            catch (FormatException)
            {
                return "bad number: " + line;
            }
        }

        private static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Hold(float x, float y, float seconds)
        {
            Input.mousePos = new Vector3(x, y, 0);
            Input.mouseDown = true;
            Wait(seconds);
            Input.mouseUp = true;
            Frames(1);
            return "";
        }

        /// <summary>An existing object by path (first segment a root), created nowhere.</summary>
        private static GameObject Resolve(string path)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            GameObject found = Pick(Engine.Roots(), parts[0]);
            for (int i = 1; i < parts.Length && found != null; i++)
            {
                found = Pick(found.transform.children.ConvertAll(child => child.go), parts[i]);
            }
            return found;
        }

        /// <summary>The object that a path segment names: NAME[k] the k-th named NAME (from 1), NAME the first, an active one before an inactive one.</summary>
        private static GameObject Pick(List<GameObject> objects, string segment)
        {
            Match indexed = Regex.Match(segment, @"^(.*)\[(\d+)\]$");
            string name = indexed.Success ? indexed.Groups[1].Value : segment;
            int k = indexed.Success ? int.Parse(indexed.Groups[2].Value) : 0;
            GameObject found = null;
            foreach (GameObject go in objects)
            {
                if (go.name == name && (indexed.Success ? --k == 0 : found == null || (!found.activeSelf && go.activeSelf)))
                {
                    found = go;
                }
            }
            return found;
        }

        /// <summary>A click as NGUI sends it: OnPress(true), OnPress(false), OnClick; only on an active object whose colliders are enabled. A scene it asks for loads at once.</summary>
        private static string Click(string path)
        {
            GameObject go = Resolve(path);
            if (go == null)
            {
                return "no object: " + path;
            }
            if (!go.activeInHierarchy)
            {
                return "inactive: " + path;
            }
            foreach (Component c in go.components)
            {
                if ((c is Collider || c is Collider2D) && !((Behaviour)c).isEnabled)
                {
                    return "disabled: " + path;
                }
            }
            go.SendMessage("OnPress", true);
            go.SendMessage("OnPress", false);
            go.SendMessage("OnClick");
            Engine.RunDestroys(false);
            LoadPending();
            return "";
        }

        /// <summary>Sets the value of the UIInput on the object, by reflection (NGUI is a separate stand-in).</summary>
        private static string Type(string path, string text)
        {
            GameObject go = Resolve(path);
            if (go == null)
            {
                return "no object: " + path;
            }
            System.Type inputType = Resources.FindType("UIInput");
            Component input = inputType == null ? null : go.GetComponent(inputType);
            if (input == null)
            {
                return "no input: " + path;
            }
            PropertyInfo p = inputType.GetProperty("value");
            if (p != null)
            {
                p.SetValue(input, text);
            }
            else
            {
                inputType.GetField("value").SetValue(input, text);
            }
            return "";
        }

        /// <summary>The text view: one line per active object under the path, indented, with what its components show.</summary>
        private static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path.Length > 0)
            {
                GameObject go = Resolve(path);
                if (go == null)
                {
                    return "no object: " + path;
                }
                ShowObject(go, 0, sb);
            }
            else
            {
                foreach (GameObject root in Engine.Roots())
                {
                    ShowObject(root, 0, sb);
                }
            }
            return sb.ToString().TrimEnd('\n');
        }

        private static void ShowObject(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.components)
            {
                string text = c.destroyed ? null : c.ShowText();
                if (!string.IsNullOrEmpty(text))
                {
                    sb.Append("  ").Append(text);
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform.children)
            {
                ShowObject(child.go, depth + 1, sb);
            }
        }
    }
}
