// Stand-in for the Unity engine's player loop. Not part of Unity's API: the start (player/) and the
// tests drive it. It calls the scripts' messages by name as Unity does (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), runs coroutines and Invoke, advances time
// a fixed step a frame, destroys objects, clones them for Instantiate and loads scenes through the
// builders that the start registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public enum Phase { Immediate, Fixed, Update, EndOfFrame }

        internal class InvokeEntry
        {
            public string method;
            public float at;
            public float repeat;
        }

        /// <summary>Seconds of game time a frame takes (before Time.timeScale).</summary>
        public const float FrameStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferDepth;
        static bool inFrame;
        static string pendingScene;
        static AsyncOperation pendingAsync;
        static string pendingAsyncScene;
        static float fixedAccumulator;
        static bool buildingScene;

        /// <summary>Raised at the end of every frame.</summary>
        public static event Action FrameEnded;

        // ---------- scenes ----------

        /// <summary>Registers the code that builds a scene: what a scene file would hold.</summary>
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
            if (!buildOrder.Contains(name)) buildOrder.Add(name);
        }

        internal static string SceneAt(int index) { return index >= 0 && index < buildOrder.Count ? buildOrder[index] : null; }
        internal static int SceneIndex(string name) { return buildOrder.IndexOf(name); }

        internal static void RequestScene(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (inFrame) pendingScene = name;
            else LoadSceneNow(name);
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            var op = new AsyncOperation();
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingAsync = op;
            pendingAsyncScene = name;
            return op;
        }

        /// <summary>Destroys every object that is not kept across loads and builds the named scene.</summary>
        public static void LoadSceneNow(string name)
        {
            Action build;
            if (!builders.TryGetValue(name, out build)) { RequestScene(name); return; }
            foreach (var r in Roots().ToList())
                if (!r.dontDestroyOnLoad) DestroyNow(r);
            foreach (var a in objects.Where(g => g.isAssetRoot && g.sceneAsset).ToList()) DestroyNow(a);
            pendingScene = null;
            SceneManager.active = new Scene(name, SceneIndex(name));
            Time.timeSinceLevelLoad = 0f;
            buildingScene = true;
            try { Build(build); }
            finally { buildingScene = false; }
        }

        /// <summary>Runs code that creates objects as a scene file would: the objects wake only
        /// after it, with their fields set.</summary>
        public static void Build(Action create)
        {
            deferDepth++;
            try { create(); }
            finally
            {
                deferDepth--;
                if (deferDepth == 0) WakeAll();
            }
        }

        /// <summary>Destroys every object, kept ones too, and clears the scene state (for tests).</summary>
        public static void Reset()
        {
            foreach (var r in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(r);
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingScene = null;
            pendingAsync = null;
            fixedAccumulator = 0f;
            Time.ResetClock();
            Input.Clear();
        }

        // ---------- the frame ----------

        /// <summary>Runs one frame: Start, FixedUpdate and physics, Update, Invoke and coroutines,
        /// LateUpdate, the end of the frame, then deferred destroys and a requested scene.</summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.Advance(FrameStep);
                RunStarts();
                if (Time.timeScale > 0f)
                {
                    fixedAccumulator += Time.deltaTime;
                    while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
                    {
                        fixedAccumulator -= Time.fixedDeltaTime;
                        Time.inFixed = true;
                        foreach (var b in Running()) Send(b, "FixedUpdate");
                        Physics.Step();
                        Time.inFixed = false;
                        StepCoroutines(Phase.Fixed);
                    }
                }
                foreach (var b in Running())
                {
                    b.EngineUpdate();
                    Send(b, "Update");
                }
                RunInvokes();
                StepCoroutines(Phase.Update);
                RunStarts();
                foreach (var b in Running()) Send(b, "LateUpdate");
                StepCoroutines(Phase.EndOfFrame);
                Input.EndFrame();
                for (int i = delayedDestroy.Count - 1; i >= 0; i--)
                    if (delayedDestroy[i].Key <= Time.time)
                    {
                        pendingDestroy.Add(delayedDestroy[i].Value);
                        delayedDestroy.RemoveAt(i);
                    }
                foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
                pendingDestroy.Clear();
                if (pendingAsync != null)
                {
                    // Load progress climbs by a fixed 0.1 a frame, whatever the scene holds, while
                    // Unity's progress follows the actual loading work; both hold at 0.9 until
                    // allowSceneActivation is set.
                    pendingAsync.loadProgress = Mathf.Min(0.9f, pendingAsync.loadProgress + 0.1f);
                    if (pendingAsync.loadProgress >= 0.9f && pendingAsync.allowSceneActivation)
                    {
                        var op = pendingAsync;
                        var scene = pendingAsyncScene;
                        pendingAsync = null;
                        inFrame = false;
                        LoadSceneNow(scene);
                        op.Complete();
                    }
                }
            }
            finally { inFrame = false; }
            if (pendingScene != null) LoadSceneNow(pendingScene);
            FrameEnded?.Invoke();
        }

        /// <summary>Runs frames until the given game seconds have passed (at least one frame).</summary>
        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds or the game seconds run out; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(maxSeconds / FrameStep));
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static IEnumerable<Behaviour> Running()
        {
            foreach (var c in components.ToArray())
                if (c is Behaviour b && b.running && !b.destroyed && b.started && b.enabled && b.go.activeInHierarchy)
                    yield return b;
        }

        static void RunStarts()
        {
            foreach (var c in components.ToArray())
                if (c is Behaviour b && b.running && !b.started && !b.destroyed && b.enabled && b.go.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void RunInvokes()
        {
            foreach (var c in components.ToArray())
            {
                var m = c as MonoBehaviour;
                if (m == null || m.invokes.Count == 0 || m.destroyed) continue;
                foreach (var e in m.invokes.ToArray())
                {
                    if (e.at > Time.time + 1e-5f || !m.invokes.Contains(e)) continue;
                    if (e.repeat > 0f) e.at += e.repeat;
                    else m.invokes.Remove(e);
                    Send(m, e.method);
                }
            }
        }

        static void StepCoroutines(Phase phase)
        {
            foreach (var c in components.ToArray())
            {
                var m = c as MonoBehaviour;
                if (m == null || m.coroutines.Count == 0) continue;
                foreach (var co in m.coroutines.ToArray())
                {
                    if (m.destroyed || !m.go.activeInHierarchy) { co.Stop(); continue; }
                    co.Step(phase);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour m, string method, float time, float repeat)
        {
            if (FindMethod(m.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            m.invokes.Add(new InvokeEntry { method = method, at = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        // ---------- messages ----------

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition);
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name if the script has it; an exception is logged, as
        /// Unity logs it, and the frame goes on.</summary>
        public static void Send(object c, string name, object[] args = null)
        {
            var m = FindMethod(c.GetType(), name, args == null ? 0 : args.Length);
            // A message handler may leave out its parameter (OnTriggerEnter()).
            if (m == null && args != null) { m = FindMethod(c.GetType(), name, 0); args = null; }
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, args);
                // Any message that returns an IEnumerator is started as a coroutine here, Update
                // and Awake included, while Unity runs only Start and certain event messages as
                // coroutines and reports an error for an Update written as one.
                if (r is IEnumerator e && c is MonoBehaviour mb && !mb.destroyed && mb.go.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        // ---------- lifecycle ----------

        internal static void RegisterObject(GameObject g) { objects.Add(g); }

        internal static void ComponentAdded(Component c)
        {
            components.Add(c);
            if (deferDepth > 0 || !c.go.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.awaking = true;
                Send(b, "Awake");
                b.awaking = false;
            }
            // Objects its Awake makes wake at once; OnEnable waits until that Awake has returned.
            if (b.awaking) return;
            if (b.enabled && !b.running && !b.destroyed && b.go.activeInHierarchy)
            {
                b.running = true;
                b.EngineEnabled();
                Send(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.running) return;
            b.running = false;
            Send(b, "OnDisable");
            b.EngineDisabled();
            if (b is MonoBehaviour m && !b.go.activeInHierarchy) m.StopAllCoroutines();
        }

        internal static void ActiveChanged(GameObject g, bool now)
        {
            if (deferDepth > 0 || g.IsAsset) return;
            foreach (var o in Subtree(g).ToList())
                foreach (var c in o.components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c is Behaviour b) Sleep(b);
                }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (deferDepth > 0) return;
            if (value) Wake(b);
            else Sleep(b);
        }

        static void WakeAll()
        {
            foreach (var r in Roots().ToList())
                foreach (var o in Subtree(r).ToList())
                    foreach (var c in o.components.ToArray())
                    {
                        if (c.destroyed) continue;
                        if (o.activeInHierarchy) Wake(c);
                        else if (c is Behaviour b && b.running) Sleep(b);
                    }
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var ch in g.transform.children.ToArray())
                foreach (var d in Subtree(ch.gameObject)) yield return d;
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return objects.Where(g => !g.destroyed && g.transform.parent == null && !g.isAssetRoot).ToList();
        }

        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static IList<GameObject> RootObjects() { return Roots().ToList(); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !g.IsAsset).ToList();
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
                return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy).Cast<Object>().ToList();
            if (type == typeof(GameObject))
                return SceneObjects().Where(g => g.activeInHierarchy).Cast<Object>().ToList();
            // Any other type, such as a ScriptableObject, finds nothing in this stub, while
            // Unity's FindObjectsOfType also returns the loaded ScriptableObject instances of that
            // type.
            return Enumerable.Empty<Object>();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (inFrame) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = Subtree(g).ToList();
                foreach (var o in all)
                    foreach (var c in o.components.ToArray())
                        if (c is Behaviour b) Sleep(b);
                foreach (var o in all)
                    foreach (var c in o.components.ToArray())
                        if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                if (!ReferenceEquals(g.transform.parentTr, null)) RemoveRef(g.transform.parentTr.children, g.transform);
                foreach (var o in all)
                {
                    foreach (var c in o.components) { c.destroyed = true; RemoveRef(components, c); if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.invokes.Clear(); } }
                    o.destroyed = true;
                    RemoveRef(objects, o);
                }
                return;
            }
            if (obj is Transform) { DestroyNow(((Transform)obj).gameObject); return; }
            if (obj is Component comp)
            {
                if (comp is Behaviour b)
                {
                    Sleep(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                if (comp is MonoBehaviour m) { m.StopAllCoroutines(); m.invokes.Clear(); }
                comp.destroyed = true;
                RemoveRef(comp.go.components, comp);
                RemoveRef(components, comp);
                return;
            }
            obj.destroyed = true;
        }

        /// <summary>Removes this very object: a destroyed Object equals null, and so every other destroyed one.</summary>
        static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindLastIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // ---------- assets and Instantiate ----------

        /// <summary>Makes a prefab: an object that sits outside the scene and runs no messages;
        /// Instantiate clones it into the scene. One that a scene's builder makes belongs to that
        /// scene's data and goes when the next scene loads.</summary>
        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name);
            g.isAssetRoot = true;
            g.sceneAsset = buildingScene;
            return g;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), typeof(Object));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            deferDepth++;
            try
            {
                root = CloneTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && !(sc is Transform))
                        CopyFields(sc, pair.Value, map, typeof(MonoBehaviour));
                root.isAssetRoot = false;
                if (position.HasValue)
                {
                    if (parent != null) root.transform.SetParent(parent, true);
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
                else if (parent != null) root.transform.SetParent(parent, worldSpace);
            }
            finally { deferDepth--; }
            if (deferDepth == 0) WakeAll();
            if (original is GameObject) return root;
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var types = src.transform is RectTransform ? new[] { typeof(RectTransform) } : null;
            var g = new GameObject(src.name, types);
            map[src] = g;
            map[src.transform] = g.transform;
            g.tag = src.tag;
            g.layer = src.layer;
            g.SetActive(src.activeSelf);
            var t = g.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (src.transform is RectTransform sr)
            {
                var dr = (RectTransform)t;
                dr.anchoredPosition = sr.anchoredPosition; dr.sizeDelta = sr.sizeDelta;
                dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot;
            }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g;
                g.components.Add(nc);
                components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                map[c] = nc;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.parentTr = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type stopAt)
        {
            for (var t = src.GetType(); t != null && t != stopAt && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        internal static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return v;
            if (v is Events.UnityEventBase ev) return ev.CloneWith(x => CopyValue(x, map, depth + 1));
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) nl.Add(CopyValue(x, map, depth + 1));
                return nl;
            }
            // Nested serializable classes are copied only to a depth of 8 in this stub, where
            // Unity's serializer allows 10; below that depth the clone shares the original
            // instance, as the final return does.
            if (depth < 8 && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var n = Activator.CreateInstance(type, true);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            // Any other reference, such as a Dictionary in a public field, is handed to the clone
            // as the same instance, so original and clone share it; Unity does not serialize such
            // types, and its clone keeps its own field value instead.
            return v;
        }
    }
}
