// Stand-in for the Unity engine: plain components with no renderer behind them (renderers, 3D colliders, particles, audio).
namespace UnityEngine
{
    /// <summary>Base of renderers.</summary>
    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    /// <summary>A mesh renderer (no drawing here).</summary>
    public class MeshRenderer : Renderer
    {
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);
    }

    /// <summary>Draws a sprite (no drawing here).</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        protected internal override string ShowText()
        {
            return sprite == null ? null : "sprite " + sprite.name;
        }
    }

    /// <summary>A 3D collider; NGUI clicks need it enabled.</summary>
    public class Collider : Behaviour
    {
    }

    /// <summary>A box collider (for NGUI clicks).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>A particle effect; it only knows whether it plays.</summary>
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startRotation;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Plays sound clips (silently here).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>Text view: the clip that plays (the speaker).</summary>
        protected internal override string ShowText()
        {
            return isPlaying ? "playing " + clip.name : null;
        }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
        }
    }
}
