// Stand-in for the Spine runtime: AnimationState and TrackEntry, the animation player of a skeleton, on blank data.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Plays one animation per track. With blank skeleton data every animation lasts 0.5 s; a non-looping one
    /// raises Event once at its middle and leaves its track at its end; a looping one loops with no events.
    /// </summary>
    public class AnimationState
    {
        /// <summary>Blank skeleton data: the length of every animation.</summary>
        internal const float Duration = 0.5f;

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        public event EventDelegate Event;

        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry(animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Advances every track by delta seconds.</summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                {
                    continue;
                }
                entry.time += delta;
                if (entry.loop)
                {
                    continue;
                }
                if (!entry.eventFired && entry.time >= entry.endTime / 2)
                {
                    entry.eventFired = true;
                    if (Event != null)
                    {
                        Event(this, i, new Spine.Event());
                    }
                }
                // A handler may have set a new animation on this track: only the finished entry leaves.
                if (entry.time >= entry.endTime && tracks[i] == entry)
                {
                    tracks[i] = null;
                }
            }
        }

        /// <summary>The name of the animation on track 0.</summary>
        public override string ToString()
        {
            TrackEntry entry = GetCurrent(0);
            return entry == null ? "" : entry.animationName;
        }
    }

    /// <summary>An animation playing on a track: its time so far and its length.</summary>
    public class TrackEntry
    {
        internal readonly string animationName;
        internal readonly bool loop;
        internal bool eventFired;

        internal TrackEntry(string animationName, bool loop)
        {
            this.animationName = animationName;
            this.loop = loop;
            endTime = AnimationState.Duration;
        }

        public float time { get; internal set; }

        public float endTime { get; internal set; }

        public override string ToString()
        {
            return animationName;
        }
    }

    /// <summary>A key event of an animation (blank data: one at the middle of each non-looping animation).</summary>
    public class Event
    {
    }
}
