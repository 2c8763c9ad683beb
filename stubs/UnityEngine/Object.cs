// Stand-in for the Unity engine: the base of every engine object (null checks, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of engine objects; a destroyed object compares equal to null.</summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        internal static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a);
            bool lb = Alive(b);
            if (!la || !lb)
            {
                return !la && !lb;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !Alive(this);
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Uses the short type name, while Unity prints the namespace-qualified one, such as
            // UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj))
            {
                Engine.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.GameObjectOf(target);
            if (go != null)
            {
                // Any object is kept by marking its root here; Unity keeps only root GameObjects
                // or their components and warns instead when given a child.
                go.transform.root.gameObject.keep = true;
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy || go.isAsset)
                {
                    continue;
                }
                if (go is T)
                {
                    found.Add(go as T);
                }
                foreach (Component c in go.components)
                {
                    if (c is T && Alive(c) && (!(c is Behaviour) || ((Behaviour)(object)c).enabled))
                    {
                        found.Add(c as T);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
