// Stand-in for the Unity engine: GameObject (name, tag, layer, activity, components, SendMessage, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An object in a scene (or a prefab asset) holding a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keep;
        private bool active = true;
        private readonly Transform tr;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.LoadingAssets;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                {
                    return false;
                }
                Transform p = tr.parentTransform;
                return p == null || p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now && !isAsset)
            {
                Engine.ActivityChanged(this, now);
            }
        }

        public bool CompareTag(string t)
        {
            // A tag that is not defined just compares false in this stub; Unity reports an
            // undefined tag as an error.
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Collider))
            {
                type = typeof(BoxCollider);
            }
            else if (type == typeof(Renderer))
            {
                type = typeof(MeshRenderer);
            }
            else if (type == typeof(Collider2D))
            {
                type = typeof(BoxCollider2D);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && Alive(c))
                {
                    return c;
                }
            }
            // Unlike Unity, whose GetComponent returns null when no component of the type is
            // present, this stub adds one for types that Engine.AutoAdded accepts, as long as the
            // object is not destroyed.
            if (Engine.AutoAdded(type) && !destroyed)
            {
                return AddComponent(type);
            }
            return null;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && Alive(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && Alive(c))
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = FindInChildren(typeof(T), includeInactive);
            // The same adding happens here where Unity would return null.
            if (c == null && Engine.AutoAdded(typeof(T)) && !destroyed)
            {
                c = AddComponent(typeof(T));
            }
            return (T)(object)c;
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component c = FindComponent(type);
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in tr.children)
            {
                c = child.go.FindInChildren(type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in tr.children)
            {
                child.go.CollectInChildren(list, includeInactive);
            }
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true);
        }

        /// <summary>Finds an existing root by the first segment of the path, then goes on like Transform.Find.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (GameObject root in Engine.Roots())
            {
                // Only roots are matched against the first segment, so a single name finds no
                // object below a root; Unity's GameObject.Find also finds active objects deeper in
                // the hierarchy.
                if (root.name == parts[0] && root.activeInHierarchy)
                {
                    if (parts.Length == 1)
                    {
                        return root;
                    }
                    return root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
                }
            }
            return null;
        }
    }
}
