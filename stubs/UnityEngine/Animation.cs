// Stand-in for the Unity engine: legacy Animation with blank clips that only carry time and events.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An event on a clip: calls its function by SendMessage when play passes its time.</summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;

        /// <summary>The state whose play fired the event.</summary>
        public AnimationState animationState { get; internal set; }
    }

    /// <summary>A blank clip: it lasts until its latest event, or 0.5 s when it has none.</summary>
    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> list = new List<AnimationEvent>();

        public AnimationEvent[] events
        {
            get { return list.ToArray(); }
            set
            {
                list.Clear();
                if (value != null)
                {
                    list.AddRange(value);
                }
            }
        }

        public void AddEvent(AnimationEvent evt)
        {
            list.Add(evt);
        }

        public float length
        {
            get
            {
                float end = 0;
                foreach (AnimationEvent e in list)
                {
                    if (e.time > end)
                    {
                        end = e.time;
                    }
                }
                // Unity takes a clip's length from its curves. These clips have none, so the
                // length is the latest event time, or 0.5 s when no event lies after time 0.
                return end > 0 ? end : 0.5f;
            }
        }
    }

    /// <summary>The play state of one named animation of an Animation.</summary>
    public class AnimationState
    {
        internal Animation owner;
        internal AnimationClip own;
        internal bool playing;
        internal bool fresh;
        public float time;
        public float speed = 1f;
        public string name;

        /// <summary>The clip added under the state's name, else the Animation's default clip.</summary>
        public AnimationClip clip
        {
            get { return own ?? owner.clip; }
        }

        public float length
        {
            get { return clip.length; }
        }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }
    }

    /// <summary>Legacy animation: named states play the clip added under their name, else share the default clip; events fire as play passes them.</summary>
    public class Animation : Behaviour
    {
        private AnimationClip defaultClip;
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip
        {
            get
            {
                // Unity gives null when no default clip has been set. Here a blank clip is made on
                // first read and kept.
                if (defaultClip == null)
                {
                    defaultClip = new AnimationClip();
                }
                return defaultClip;
            }
            set { defaultClip = value; }
        }

        public AnimationState this[string animName]
        {
            get
            {
                AnimationState s;
                // Unity's indexer gives null for a name with no clip. Here any name gets a state,
                // which is created on first use and kept.
                if (!states.TryGetValue(animName, out s))
                {
                    s = new AnimationState { owner = this, name = animName };
                    states[animName] = s;
                }
                return s;
            }
        }

        /// <summary>Makes clip the one that the state of that name plays.</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            this[newName].own = clip;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                {
                    if (s.playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Plays from the state's current time at its speed; the other states stop.</summary>
        public bool Play(string animName)
        {
            AnimationState state = this[animName];
            foreach (AnimationState s in states.Values)
            {
                s.playing = false;
            }
            state.playing = true;
            state.fresh = true;
            // Unity's Play returns false when no clip has that name. This one always returns true.
            return true;
        }

        internal override void CopyTo(Component clone)
        {
            ((Animation)clone).defaultClip = defaultClip;
        }

        /// <summary>Advances the playing state by scaled time and fires the events it passes.</summary>
        internal void Advance(float dt)
        {
            foreach (AnimationState s in new List<AnimationState>(states.Values))
            {
                if (!s.playing)
                {
                    continue;
                }
                float length = s.clip.length;
                float from = s.time;
                float to = from + dt * s.speed;
                bool ended = false;
                if (s.speed >= 0 && to >= length)
                {
                    to = length;
                    ended = true;
                }
                else if (s.speed < 0 && to <= 0)
                {
                    to = 0;
                    ended = true;
                }
                s.time = to;
                bool first = s.fresh;
                s.fresh = false;
                if (ended)
                {
                    s.playing = false;
                }
                foreach (AnimationEvent e in s.clip.events)
                {
                    bool passed = s.speed >= 0
                        ? (e.time > from || (first && e.time == from)) && e.time <= to
                        : (e.time < from || (first && e.time == from)) && e.time >= to;
                    if (passed && !destroyed && gameObject.activeInHierarchy)
                    {
                        e.animationState = s;
                        Fire(e);
                    }
                }
                if (ended && s.speed >= 0 && !s.playing)
                {
                    s.time = 0;
                }
            }
        }

        private void Fire(AnimationEvent e)
        {
            foreach (Component c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = Engine.FindMethod(c.GetType(), e.functionName);
                if (m == null)
                {
                    continue;
                }
                System.Reflection.ParameterInfo[] ps = m.GetParameters();
                object arg = null;
                if (ps.Length == 1)
                {
                    System.Type t = ps[0].ParameterType;
                    if (t == typeof(string))
                    {
                        arg = e.stringParameter;
                    }
                    else if (t == typeof(float))
                    {
                        arg = e.floatParameter;
                    }
                    else if (t == typeof(int))
                    {
                        arg = e.intParameter;
                    }
                    else if (t == typeof(AnimationEvent))
                    {
                        arg = e;
                    }
                    else
                    {
                        arg = e.objectReferenceParameter;
                    }
                }
                Engine.Invoke(c, e.functionName, arg);
            }
        }
    }
}
