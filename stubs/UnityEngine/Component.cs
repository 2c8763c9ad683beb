// Stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
    /// <summary>A part attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go == null ? null : go.transform; }
        }

        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
            }
        }

        public bool CompareTag(string t)
        {
            return go.tag == t;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        /// <summary>Text view: what the component shows on screen, or null (NGUI widgets override it).</summary>
        protected internal virtual string ShowText()
        {
            return null;
        }

        /// <summary>Stand-in hook: copies this component's state to a clone made by Instantiate.</summary>
        internal virtual void CopyTo(Component clone)
        {
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (go != null && !go.isAsset && awoken && go.activeInHierarchy && !destroyed)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
