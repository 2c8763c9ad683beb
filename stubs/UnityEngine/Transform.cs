// Stand-in for the Unity engine: Transform (hierarchy, position and scale; rotation is identity only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, scale and place in the hierarchy of a GameObject.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPos;
                }
                return parentTransform.TransformPoint(localPos);
            }
            set
            {
                localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                {
                    return localScl;
                }
                return Vector3.Scale(parentTransform.lossyScale, localScl);
            }
        }

        /// <summary>
        /// Rotation always reads as identity and the setter drops the value, unlike Unity, which
        /// stores it. TransformPoint and InverseTransformPoint therefore ignore rotation.
        /// </summary>
        public Quaternion rotation
        {
            get { return Quaternion.identity; }
            set { }
        }

        /// <summary>Local point to world point.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            return position + Vector3.Scale(lossyScale, p);
        }

        /// <summary>World point to local point.</summary>
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 d = p - position;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform)
            {
                return;
            }
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            bool was = go.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = Alive(p) ? p : null;
            if (parentTransform != null)
            {
                parentTransform.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                localScl = new Vector3(ps.x == 0 ? worldScale.x : worldScale.x / ps.x, ps.y == 0 ? worldScale.y : worldScale.y / ps.y,
                    ps.z == 0 ? worldScale.z : worldScale.z / ps.z);
            }
            bool now = go.activeInHierarchy;
            if (was != now && !go.isAsset)
            {
                Engine.ActivityChanged(go, now);
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>The i-th child; missing children up to i are created as placeholders.</summary>
        public Transform GetChild(int index)
        {
            // An index past the last child creates placeholder children named Child plus their
            // index, unlike Unity, which throws.
            while (children.Count <= index)
            {
                AddPlaceholder("Child" + children.Count);
            }
            return children[index];
        }

        /// <summary>The child at the path; missing children on the way are created as placeholders.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.go.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                // A path part with no matching child creates a placeholder child. Unity's Find
                // returns null instead.
                t = next ?? t.AddPlaceholder(part);
            }
            return t;
        }

        private Transform AddPlaceholder(string childName)
        {
            bool assets = Engine.LoadingAssets;
            Engine.LoadingAssets = go.isAsset;
            GameObject child = new GameObject(childName);
            Engine.LoadingAssets = assets;
            child.layer = go.layer;
            child.transform.parentTransform = this;
            children.Add(child.transform);
            return child.transform;
        }
    }
}
