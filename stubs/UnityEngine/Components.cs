// Stand-in of Unity 4's built-in components and assets the scripts touch: Animation, audio,
// Camera, colliders, Rigidbody, Renderer, Light, GUIText, Material, textures, TextAsset and
// AssetBundle. Plain value-keeping stand-ins: nothing is drawn, played, simulated or animated
// (an animation ends at once). Kept values are [SerializeField] so Instantiate copies them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TrackedReference
    {
        internal TrackedReference() { }
    }

    public class Motion : Object
    {
        internal Motion() { }
    }

    public sealed class AnimationClip : Motion
    {
        internal float m_length;

        internal AnimationClip(string name) { m_name = name; }

        public float length => m_length;
    }

    public sealed class AnimationState : TrackedReference
    {
        internal readonly AnimationClip m_clip;
        internal WrapMode m_wrapMode;
        internal float m_speed = 1f;
        internal float m_time;

        internal AnimationState(string name) { m_clip = new AnimationClip(name); }

        public WrapMode wrapMode { get => m_wrapMode; set => m_wrapMode = value; }
        public float length => m_clip.m_length;
        public float speed { get => m_speed; set => m_speed = value; }
        public float time { get => m_time; set => m_time = value; }
        public AnimationClip clip => m_clip;
    }

    /// <summary>Has no clips: a state is made on first use (length 0); Play ends at once.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        [SerializeField] WrapMode m_wrapMode;
        internal string m_lastPlayed;

        public AnimationState this[string name]
        {
            get
            {
                if (!m_states.TryGetValue(name, out AnimationState s)) m_states[name] = s = new AnimationState(name);
                return s;
            }
        }

        public bool Play() => true;

        /// <summary>
        /// Records the name and reports success with no clip behind it, while Unity's
        /// Animation.Play returns false when there is no clip of that name to play.
        /// </summary>
        public bool Play(string animation)
        {
            m_lastPlayed = animation;
            return true;
        }

        public void Stop() { }

        public bool isPlaying => false;

        public bool IsPlaying(string name) => false;

        /// <summary>
        /// Always null here, while Unity returns the clip added under that name.
        /// </summary>
        public AnimationClip GetClip(string name) => null;

        public WrapMode wrapMode { get => m_wrapMode; set => m_wrapMode = value; }

        public IEnumerator GetEnumerator() => m_states.Values.GetEnumerator();
    }

    public sealed class AudioClip : Object
    {
        internal float m_length;

        internal AudioClip() { }

        public float length => m_length;
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] float m_volume = 1f;
        [SerializeField] AudioClip m_clip;
        internal bool m_playing;

        public float volume { get => m_volume; set => m_volume = value; }
        public AudioClip clip { get => m_clip; set => m_clip = value; }
        public void Play() => m_playing = true;
        public void Stop() => m_playing = false;
        /// <summary>
        /// Ignores the clip, while Unity plays it once on top of whatever the source is already
        /// playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Screen and world points convert with plain offsets around the screen centre (1 unit = 1 pixel).</summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_depth;

        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.m_tag != "MainCamera" || !go.IsLiveActive) continue;
                    foreach (Component c in go.m_components)
                        if (c is Camera cam && !cam.m_destroyed && cam.m_enabled) return cam;
                }
                return null;
            }
        }

        public float depth { get => m_depth; set => m_depth = value; }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
    }

    public class Collider : Component
    {
        [SerializeField] bool m_enabled = true;

        public bool enabled { get => m_enabled; set => m_enabled = value; }

        /// <summary>An empty box at the object's position.</summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class Collider2D : Behaviour { }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_size = new Vector2(1f, 1f);
        [SerializeField] Vector2 m_center;

        public Vector2 size { get => m_size; set => m_size = value; }
        public Vector2 center { get => m_center; set => m_center = value; }
    }

    public class Collision { }

    public sealed class Rigidbody : Component
    {
        [SerializeField] bool m_freezeRotation;
        internal Vector3 m_velocity;

        /// <summary>
        /// The force is dropped and velocity stays as it was set, while Unity's physics would speed
        /// the body up.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public bool freezeRotation { get => m_freezeRotation; set => m_freezeRotation = value; }
        public Vector3 velocity { get => m_velocity; set => m_velocity = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_enabled = true;
        [SerializeField] Material[] m_materials = Array.Empty<Material>();

        public bool enabled { get => m_enabled; set => m_enabled = value; }
        public Material[] materials { get => m_materials; set => m_materials = value ?? Array.Empty<Material>(); }
    }

    public sealed class Light : Behaviour { }

    public class GUIElement : Behaviour { }

    public sealed class GUIText : GUIElement
    {
        [SerializeField] string m_text = string.Empty;

        public string text { get => m_text; set => m_text = value; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        internal Material() { }

        public void SetTexture(string propertyName, Texture texture) => m_textures[propertyName] = texture;
    }

    public class Texture : Object
    {
        internal int m_width, m_height;
        internal FilterMode m_filterMode;
        internal TextureWrapMode m_wrapMode;

        internal Texture() { }

        public virtual int width => m_width;
        public virtual int height => m_height;
        public FilterMode filterMode { get => m_filterMode; set => m_filterMode = value; }
        public TextureWrapMode wrapMode { get => m_wrapMode; set => m_wrapMode = value; }
    }

    /// <summary>Keeps its size and the encoded image it was loaded from; pixels are not kept.</summary>
    public sealed class Texture2D : Texture
    {
        internal byte[] m_encoded;

        public Texture2D(int width, int height) { m_width = width; m_height = height; }

        /// <summary>
        /// The format and mipmap flag are ignored, while Unity uses them to choose the pixel layout
        /// and whether mip levels exist.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void Apply() { }

        /// <summary>
        /// Does nothing, so no colour is stored, while in Unity the pixel is kept and shows after
        /// Apply.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }

        /// <summary>
        /// Gives back the bytes last accepted by LoadImage, or an empty array, instead of encoding
        /// the current pixels as Unity does; after a JPEG load the result is the JPEG data, not
        /// PNG.
        /// </summary>
        public byte[] EncodeToPNG() => m_encoded ?? Array.Empty<byte>();

        /// <summary>Takes the size from a PNG or JPEG header; false (and an 8x8 texture) for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            if (TryImageSize(data, out int w, out int h))
            {
                m_width = w; m_height = h; m_encoded = data;
                return true;
            }
            m_width = 8; m_height = 8; m_encoded = null;
            return false;
        }

        static bool TryImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length && d[i] == 0xFF)
                {
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class TextAsset : Object
    {
        internal string m_text;

        internal TextAsset(string text) { m_text = text; }

        public string text => m_text;
    }

    /// <summary>There are no asset bundles here: CreateFromFile gives null.</summary>
    public sealed class AssetBundle : Object
    {
        internal AssetBundle() { }

        public Object mainAsset => null;

        public static AssetBundle CreateFromFile(string path) => null;

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
