// Stand-in for Unity's rendering, particles, audio and animation components (engine: not rebuilt).
// Nothing is drawn, emitted, heard or animated: each keeps the values the scripts set and read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        public Color color = new Color(1, 1, 1, 1);
        internal Renderer owner;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            _floats = new Dictionary<string, float>(source._floats);
        }

        public float GetFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { _floats[name] = value; }
    }

    public class Renderer : Component
    {
        private Material _material;

        // Like the engine, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (_material == null || _material.owner != this)
                    _material = new Material(_material ?? new Material()) { owner = this };
                return _material;
            }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; } = 1f;
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public bool GetBool(string name) { bool v; return _bools.TryGetValue(name, out v) && v; }
        public void SetBool(string name, bool value) { _bools[name] = value; }
    }
}
