// Stand-in for the Unity engine (UnityEngine): audio, rendering, camera, light, particles, animator,
// physics and asset bundles. Nothing is drawn or played: these hold their values, an AudioSource
// reports isPlaying for its clip's length, and trigger colliders raise OnTriggerEnter/Exit when
// their boxes meet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Stand-in: a placeholder clip lasts one second unless the start sets it.</summary>
        [SerializeField] float clipLength = 1f;
        public float length { get { return clipLength; } set { clipLength = value; } }
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, clipLength = length }; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip audioClip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        float startedAt = -1f;
        /// <summary>Stand-in: the clips PlayOneShot started, with when they end.</summary>
        internal readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

        public AudioClip clip { get { return audioClip; } set { audioClip = value; } }

        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f || !isActiveAndEnabled) return false;
                if (loop) return true;
                var len = audioClip ? audioClip.length / Math.Max(0.01f, Math.Abs(pitch)) : 0f;
                // The end comes from the clip length divided by the pitch. For example, a 1-second
                // clip at pitch 2 counts as playing for 0.5 seconds of unscaled time, while Unity
                // reports the real playback state.
                return Time.unscaledTime - startedAt < len;
            }
        }

        public void Play() { if (audioClip) startedAt = Time.unscaledTime; }
        public void Stop() { startedAt = -1f; oneShots.Clear(); }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        /// <summary>
        /// volumeScale is ignored here, unlike Unity, which scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c) oneShots.Add(new KeyValuePair<AudioClip, float>(c, Time.unscaledTime + c.length));
        }

        /// <summary>Stand-in only: the clips sounding now (the clip and any one-shots), for the start's show.</summary>
        public IEnumerable<AudioClip> Sounding()
        {
            if (isPlaying) yield return audioClip;
            if (!isActiveAndEnabled) yield break;
            foreach (var s in oneShots)
                if (s.Value > Time.unscaledTime) yield return s.Key;
        }

        internal override void EngineEnabled() { if (playOnAwake && audioClip) Play(); }
        internal override void EngineDisabled() { Stop(); }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        /// <summary>
        /// The width and height are not kept in this stub, unlike Unity, which creates a texture of
        /// that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Material source) { shader = source.shader; foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { props["_MainTex_ST_Offset"] = value; } }

        T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T t ? t : def; }
        public void SetColor(string n, Color v) { props[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetTexture(string n, Texture v) { props[n] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] mats = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            if (mats.Length == 0) mats = new[] { new Material() };
            for (int i = 0; i < mats.Length; i++) if (mats[i]) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public bool useOcclusionCulling = true;
        /// <summary>Stand-in: how many times Render was asked for.</summary>
        public int renderCount;
        public void Render() { renderCount++; }
    }

    public class Light : Behaviour { }

    public static class RenderSettings
    {
        public static float fogDensity = 0.01f;
        public static float ambientIntensity = 1f;
        public static Material skybox;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem s) { system = s; }
            public MinMaxGradient startColor { get { return system.startColorValue; } set { system.startColorValue = value; } }
        }

        [SerializeField] MinMaxGradient startColorValue = new MinMaxGradient(Color.white);

        public MainModule main { get { return new MainModule(this); } }
        /// <summary>
        /// Play does nothing here, unlike Unity, which starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// This stub always returns zero, unlike Unity, which gives the root-motion movement of the
        /// last evaluated frame.
        /// </summary>
        public Vector3 deltaPosition { get { return Vector3.zero; } }

        public void SetBool(string n, bool v) { parameters[n] = v; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && v is bool b && b; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void StopPlayback() { }
    }

    // ---------- physics ----------

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                var t = transform;
                var half = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                var rot = t.rotation;
                var ax = rot * new Vector3(half.x, 0, 0);
                var ay = rot * new Vector3(0, half.y, 0);
                var az = rot * new Vector3(0, 0, half.z);
                var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(LocalCenter), ext * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
        /// <summary>
        /// The transform moves at once here, unlike Unity, which moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
    }


    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live()
        {
            return Engine.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>The colliders whose bounds meet the box (its rotation is taken into the box's bounds).</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            var ax = orientation * new Vector3(halfExtents.x, 0, 0);
            var ay = orientation * new Vector3(0, halfExtents.y, 0);
            var az = orientation * new Vector3(0, 0, halfExtents.z);
            var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            var box = new Bounds(center, ext * 2f);
            // The test compares axis-aligned bounds, unlike Unity, which tests the exact shapes.
            // For example, a box with half extents 0.5 rotated 45° about y covers about 1.41 units
            // in x instead of 1, so colliders near its corners also count.
            return Live().Where(c => c.bounds.Intersects(box)).ToArray();
        }

        /// <summary>One physics step: gravity-free; trigger pairs where one side is a trigger and one
        /// side has a Rigidbody get OnTriggerEnter when they start to meet and OnTriggerExit when they part.</summary>
        internal static void Step()
        {
            var live = Live();
            var bounds = live.Select(c => c.bounds).ToArray();
            var bodies = live.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var ra = bodies[i];
                    var rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    // Meeting is judged only by axis-aligned bounds, so touching boxes that are
                    // rotated can report a meeting before Unity's exact shapes would.
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!touching.Contains(key)) Notify("OnTriggerEnter", key.Item1, key.Item2);
                }
            foreach (var gone in touching.Where(k => !now.Contains(k)).ToList())
                if (gone.Item1 && gone.Item2) Notify("OnTriggerExit", gone.Item1, gone.Item2);
            touching.Clear();
            foreach (var k in now) touching.Add(k);
        }

        static void Notify(string message, Collider a, Collider b)
        {
            Deliver(message, a, b);
            Deliver(message, b, a);
        }

        static void Deliver(string message, Collider self, Collider other)
        {
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var g in targets)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour m && m.isActiveAndEnabled) Engine.Send(m, message, new object[] { other });
        }
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Unload does nothing here, unlike Unity, which frees the bundle and, when asked, the
        /// objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
