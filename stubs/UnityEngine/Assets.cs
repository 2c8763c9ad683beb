// Stand-in for the Unity engine: assets (AudioClip, Sprite, TextAsset) and AnimationCurve.
namespace UnityEngine
{
    /// <summary>A blank sound clip known by its name.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>A blank sprite known by its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A text file from Resources.</summary>
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    /// <summary>A key of an AnimationCurve.</summary>
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
        }
    }

    /// <summary>A curve through keys: cubic Hermite with the keys' tangents, clamped outside the keys.</summary>
    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        /// <summary>An empty curve, as the XML serializer makes one before it reads the keys.</summary>
        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
            System.Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float t)
        {
            if (keys.Length == 0)
            {
                return 0;
            }
            if (t <= keys[0].time)
            {
                return keys[0].value;
            }
            Keyframe last = keys[keys.Length - 1];
            if (t >= last.time)
            {
                return last.value;
            }
            int i = 0;
            while (t > keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = keys[i];
            Keyframe k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0)
            {
                return k1.value;
            }
            float s = (t - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2 * s3 - 3 * s2 + 1;
            float h10 = s3 - 2 * s2 + s;
            float h01 = -2 * s3 + 3 * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
