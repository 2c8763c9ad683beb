// Stand-in for the Unity engine: the internal bookkeeping of objects, lifecycle calls, messages and clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Internal state of the stand-in engine shared by its classes.</summary>
    internal static class Engine
    {
        /// <summary>A pending Invoke or InvokeRepeating.</summary>
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        /// <summary>A pending delayed Destroy.</summary>
        internal sealed class PendingDestroy
        {
            public Object target;
            public double at;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<PendingDestroy> Destroys = new List<PendingDestroy>();
        internal static bool LoadingAssets;
        internal static System.IO.TextWriter Out = Console.Out;

        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        private static readonly Assembly stubs = typeof(Engine).Assembly;

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        /// <summary>Scene roots in creation order.</summary>
        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Objects)
            {
                if (go.transform.parentTransform == null && !go.isAsset && !go.destroyed)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        /// <summary>True for stand-in types that GetComponent adds blank when missing.</summary>
        internal static bool AutoAdded(Type type)
        {
            return type.Assembly == stubs && typeof(Component).IsAssignableFrom(type) && type.Name != "iTween" && !type.IsAbstract
                && type != typeof(Transform) && type != typeof(Component) && type != typeof(Behaviour)
                && type != typeof(MonoBehaviour);
        }

        internal static GameObject GameObjectOf(Object o)
        {
            if (o is GameObject)
            {
                return (GameObject)o;
            }
            if (o is Component)
            {
                return ((Component)o).go;
            }
            return null;
        }

        internal static void Added(Component c)
        {
            if (c.go.isAsset)
            {
                return;
            }
            if (c is Behaviour)
            {
                Behaviours.Add((Behaviour)c);
            }
            if (c.go.activeInHierarchy)
            {
                Wake(c);
            }
        }

        private static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || b.destroyed)
            {
                return;
            }
            b.awoken = true;
            Call(b, "Awake");
            if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void ActivityChanged(GameObject go, bool now)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != now)
                {
                    return;
                }
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed)
                {
                    continue;
                }
                if (now)
                {
                    if (!b.awoken)
                    {
                        Wake(b);
                    }
                    else if (b.isEnabled)
                    {
                        Call(b, "OnEnable");
                    }
                }
                else
                {
                    if (b.awoken && b.isEnabled)
                    {
                        Call(b, "OnDisable");
                    }
                    if (b is MonoBehaviour)
                    {
                        StopCoroutines((MonoBehaviour)b);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.activeSelf && child.go.activeInHierarchy == now && !child.destroyed)
                {
                    ActivityChanged(child.go, now);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in Coroutines)
            {
                if (c.owner == (object)mb)
                {
                    c.done = true;
                }
            }
        }

        /// <summary>The most derived instance method of that name (public or private) with at most one parameter.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "|" + type.Assembly.GetName().Name + "|" + name;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length == 0)
                        {
                            found = m;
                        }
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a lifecycle method if the component has it; exceptions are logged, as the engine does.</summary>
        internal static object Call(Component c, string name)
        {
            return Invoke(c, name, null);
        }

        internal static object Invoke(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null)
            {
                return null;
            }
            return InvokeMethod(c, m, arg, arg != null);
        }

        private static object InvokeMethod(object target, MethodInfo m, object arg, bool hasArg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                args = new object[] { Coerce(arg, ps[0].ParameterType) };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            return null;
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is IConvertible && (type.IsPrimitive || type == typeof(string)))
            {
                return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>Calls the named method on every behaviour of an active object that has it; never requires a receiver.</summary>
        internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
        {
            if (go == null || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                {
                    continue;
                }
                // Unity's SendMessage by default logs an error when no method receives the
                // message. Here a missing receiver is silently skipped.
                MethodInfo m = FindMethod(c.GetType(), name);
                if (m != null)
                {
                    InvokeMethod(c, m, value, hasValue);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            Destroys.Add(new PendingDestroy { target = obj, at = Time.timeAsDouble + t });
        }

        /// <summary>Destroys what is due (called after each frame and command).</summary>
        internal static void RunDestroys(bool all)
        {
            foreach (PendingDestroy d in Destroys.ToArray())
            {
                if (all || Time.timeAsDouble >= d.at - 1e-6)
                {
                    Destroys.Remove(d);
                    if (Object.Alive(d.target))
                    {
                        DestroyNow(d.target);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
            {
                DestroyObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                DestroyObject(((Transform)obj).go);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                bool active = c.go.activeInHierarchy;
                EndComponent(c, active);
                c.go.components.Remove(c);
            }
            else if (obj != null)
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyObject(child.go);
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                EndComponent(c, active);
            }
            if (go.transform.parentTransform != null)
            {
                go.transform.parentTransform.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            go.destroyed = true;
            Objects.Remove(go);
        }

        private static void EndComponent(Component c, bool active)
        {
            if (c.destroyed)
            {
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && !c.go.isAsset)
            {
                if (active && b.awoken && b.isEnabled)
                {
                    Call(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                if (b is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)b);
                    Invokes.RemoveAll(i => i.owner == (object)b);
                }
            }
            c.destroyed = true;
        }

        /// <summary>Instantiate: clones the hierarchy of a GameObject (or of a component's object) with its components.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = GameObjectOf(original);
            if (src == null)
            {
                // Unity's Instantiate copies an object that is neither a GameObject nor a
                // component. Here the original itself comes back.
                return original;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool assets = LoadingAssets;
            LoadingAssets = false;
            GameObject copy = CloneTree(src, map);
            LoadingAssets = assets;
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            copy.SetActive(src.activeSelf);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name);
            copy.SetActive(false);
            copy.tag = src.tag;
            copy.layer = src.layer;
            // Unity's Instantiate copies the whole transform, rotation included. The clone here
            // takes only the local position and scale.
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localScale = src.transform.localScale;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.go = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.go, map);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
                if (child.go.activeSelf)
                {
                    cc.SetActive(true);
                }
            }
            foreach (Component c in copy.components)
            {
                if (!(c is Transform))
                {
                    Added(c);
                }
            }
            return copy;
        }

        /// <summary>Copies what the engine would serialize: public fields of game classes,
        /// every field of stand-in classes; values, strings, engine objects (remapped into the clone) and arrays/lists of them.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool stand = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Behaviour) && f.Name != "isEnabled")
                    {
                        continue;
                    }
                    // Unity also copies private fields marked SerializeField. Here a game class's
                    // non-public fields keep the clone's own initial values.
                    if (!stand && !f.IsPublic)
                    {
                        continue;
                    }
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    object v;
                    if (TryCopyValue(f.FieldType, f.GetValue(from), map, out v))
                    {
                        f.SetValue(to, v);
                    }
                }
            }
            from.CopyTo(to);
        }

        private static bool TryCopyValue(Type type, object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (type.IsValueType || type == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (value == null)
            {
                return false;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (!TryCopyValue(type.GetElementType(), a.GetValue(i), map, out e))
                    {
                        return false;
                    }
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object e;
                    if (!TryCopyValue(et, item, map, out e))
                    {
                        return false;
                    }
                    list.Add(e);
                }
                result = list;
                return true;
            }
            // Unity deep-copies fields that hold its Serializable classes. Here such fields, and
            // arrays or lists of them, are skipped, so the clone keeps whatever its constructor
            // set.
            return false;
        }
    }
}
