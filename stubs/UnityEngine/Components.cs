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
        public int samples { get { return (int)(clipLength * frequency); } }
        public int frequency { get { return 44100; } }
        public int channels { get { return 1; } }
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, clipLength = length }; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip audioClip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float priority = 128;
        public bool ignoreListenerPause;
        float startedAt = -1f;
        float pausedAt = -1f;
        /// <summary>Stand-in: the clips PlayOneShot started, with when they end.</summary>
        internal readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

        public AudioClip clip { get { return audioClip; } set { audioClip = value; } }

        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f || pausedAt >= 0f || !isActiveAndEnabled) return false;
                if (loop) return true;
                var len = audioClip ? audioClip.length / Math.Max(0.01f, Math.Abs(pitch)) : 0f;
                return Time.unscaledTime - startedAt < len;
            }
        }

        public float time
        {
            get { return startedAt < 0f ? 0f : (Time.unscaledTime - startedAt) * pitch; }
            set { startedAt = Time.unscaledTime - value / Math.Max(0.01f, pitch); }
        }

        public void Play() { if (audioClip) { startedAt = Time.unscaledTime; pausedAt = -1f; } }
        public void PlayDelayed(float delay) { Play(); startedAt += delay; }
        public void Stop() { startedAt = -1f; pausedAt = -1f; oneShots.Clear(); }
        public void Pause() { if (startedAt >= 0f && pausedAt < 0f) pausedAt = Time.unscaledTime; }
        public void UnPause() { if (pausedAt >= 0f) { startedAt += Time.unscaledTime - pausedAt; pausedAt = -1f; } }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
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

    public class Texture : Object
    {
        public int width = 4;
        public int height = 4;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { props["_MainTex_ST_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { props["_MainTex_ST_Scale"] = value; } }

        T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T t ? t : def; }
        public void SetColor(string n, Color v) { props[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetInt(string n, int v) { props[n] = v; }
        public void SetTexture(string n, Texture v) { props[n] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST_Offset"] = v; }
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public void EnableKeyword(string k) { props["#" + k] = true; }
        public void DisableKeyword(string k) { props.Remove("#" + k); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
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
        public Material[] materials { get { Instance(); return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); instanced = true; } }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            if (mats.Length == 0) mats = new[] { new Material() };
            for (int i = 0; i < mats.Length; i++) if (mats[i]) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer { public int positionCount; public void SetPosition(int index, Vector3 position) { } }
    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh; }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public bool useOcclusionCulling = true;
        public float depth;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public bool orthographic;
        public float orthographicSize = 5f;
        /// <summary>Stand-in: how many times Render was asked for.</summary>
        public int renderCount;

        public static Camera main
        {
            get
            {
                return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
            }
        }
        public void Render() { renderCount++; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(Screen.width / 2f, Screen.height / 2f, (p - transform.position).magnitude); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + transform.forward * p.z; }
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
        public float range = 10f;
        public LightType type = LightType.Point;
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity = 0.01f;
        public static Color fogColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogStartDistance, fogEndDistance = 300f;
        public static float ambientIntensity = 1f;
        public static Color ambientLight = Color.gray;
        public static Color ambientSkyColor = Color.gray;
        public static Material skybox;
        public static float reflectionIntensity = 1f;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
        public static int vSyncCount;
        public static int antiAliasing;
        public static float shadowDistance = 40f;
        public static float lodBias = 1f;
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
            public bool loop { get { return system.looping; } set { system.looping = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }

        [SerializeField] MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        [SerializeField] bool looping = true;
        [SerializeField] bool emitting = true;
        bool playing;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { playing = false; }
        public void Clear() { }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public Camera worldCamera;
        public RenderMode renderMode;
        public float planeDistance = 100f;
        public bool overrideSorting;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class CanvasRenderer : Component { public void SetAlpha(float alpha) { } public float GetAlpha() { return 1f; } }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>Stand-in: the last state Play or a trigger asked for.</summary>
        public string currentState = "";
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }

        public void SetBool(string n, bool v) { parameters[n] = v; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && v is bool b && b; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) && v is float f ? f : 0f; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public int GetInteger(string n) { object v; return parameters.TryGetValue(n, out v) && v is int i ? i : 0; }
        public void SetTrigger(string n) { parameters[n] = true; currentState = n; }
        public void ResetTrigger(string n) { parameters.Remove(n); }
        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void StopPlayback() { speed = 0f; }
        public void StartPlayback() { }
        public void Rebind() { parameters.Clear(); }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        string playing;
        float until;
        public bool Play() { return Play(clip ? clip.name : ""); }
        public bool Play(string animation) { playing = animation; until = Time.time + (clip ? clip.length : 1f); return true; }
        public void Stop() { playing = null; }
        public bool isPlaying { get { return playing != null && Time.time < until; } }
        public bool IsPlaying(string name) { return playing == name && isPlaying; }
    }

    public class AnimationClip : Object { public float length = 1f; }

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

        public Vector3 ClosestPoint(Vector3 position)
        {
            var b = bounds;
            return Vector3.Max(b.min, Vector3.Min(b.max, position));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }
    }

    public class MeshCollider : Collider { public bool convex; }

    public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / Math.Max(0.0001f, mass) * Time.fixedDeltaTime; }
        public void AddForce(Vector3 force, ForceMode mode) { AddForce(force); }
        public void Sleep() { velocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static List<Collider> Live()
        {
            return Engine.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>The colliders whose bounds meet the box (its rotation is taken into the box's bounds).</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) { return OverlapBox(center, halfExtents, Quaternion.identity); }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            var ax = orientation * new Vector3(halfExtents.x, 0, 0);
            var ay = orientation * new Vector3(0, halfExtents.y, 0);
            var az = orientation * new Vector3(0, 0, halfExtents.z);
            var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            var box = new Bounds(center, ext * 2f);
            return Live().Where(c => c.bounds.Intersects(box)).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapBox(position, Vector3.one * radius); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            direction = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Live())
            {
                var b = c.bounds;
                for (float d = 0f; d <= maxDistance && d < best; d += 0.25f)
                    if (b.Contains(origin + direction * d)) { best = d; hit = new RaycastHit { collider = c, point = origin + direction * d, distance = d }; break; }
            }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }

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
        /// <summary>Stand-in: set once Unload was called.</summary>
        public bool unloaded;
        public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
        public string[] GetAllScenePaths() { return new string[0]; }
        public static AssetBundle LoadFromFile(string path) { return null; }
    }
}
