// Stand-in for the Spine runtime for Unity: SkeletonAnimation, the component that plays a skeleton's animations.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Holds a skeleton and its AnimationState, which it advances each frame by Time.deltaTime.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;

        // Each component owns its state and skeleton; a copy made by Instantiate gets fresh ones.
        private Spine.AnimationState mState;
        private Skeleton mSkeleton;
        private SkeletonAnimation owner;

        public Spine.AnimationState state
        {
            get
            {
                Own();
                return mState;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                Own();
                return mSkeleton;
            }
        }

        private void Own()
        {
            if (mState == null || !ReferenceEquals(owner, this))
            {
                owner = this;
                mState = new Spine.AnimationState();
                mSkeleton = new Skeleton();
            }
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }

        protected internal override string ShowText()
        {
            string name = state.ToString();
            return name.Length == 0 ? null : "spine " + name;
        }
    }
}
