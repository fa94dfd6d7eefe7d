// Stand-in for the Unity engine: the host side that Unity's player loop would do (NOT Unity API).
// Frame loop (Start, Update, invokes, coroutines, destroys, scene loads), lifecycle calls,
// scene and prefab registration. Coroutines that yield a WWW wait until its isDone is true
// (any yielded object with a public bool isDone property is waited on the same way).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public static float Step { get; set; } = 0.05f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<MonoBehaviour> wakeQueue = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string activeScene = "";
        static string pendingScene;
        internal static int frameCount, buildDepth, assetDepth;
        static bool inFrame;
        static long invokeSeq;
        const double Eps = 1e-6;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner; public string name; public double due, rate; public long seq; public bool dead;
        }

        // ---------------- public host API ----------------

        /// <summary>Runs one frame: time advances, Start/Update, invokes, coroutines, pending destroys, pending scene load.</summary>
        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame called during a frame");
            inFrame = true;
            try
            {
                if (pendingScene != null) LoadPending();
                frameCount++;
                Time.BeginFrame(Step);
                MonoBehaviour[] snap = behaviours.ToArray();
                foreach (MonoBehaviour b in snap)
                    if (b.live && !b.destroyed && !b.started) { b.started = true; Call(b, "Start"); }
                foreach (MonoBehaviour b in snap)
                {
                    if (!b.live || b.destroyed) continue;
                    if (!b.started) { b.started = true; Call(b, "Start"); if (!b.live || b.destroyed) continue; }
                    // Only Start and Update run in the frame; this host never calls FixedUpdate or
                    // LateUpdate, which Unity also calls each frame.
                    Call(b, "Update");
                }
                RunInvokes();
                RunCoroutines();
                RunDestroys();
                if (pendingScene != null) LoadPending();
            }
            finally { inFrame = false; }
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object, clears PlayerPrefs, caches, timers and time; keeps registrations.</summary>
        public static void Reset()
        {
            pendingScene = null;
            buildDepth = assetDepth = 0;
            wakeQueue.Clear();
            for (int pass = 0; pass < 3 && roots.Count > 0; pass++)
                foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            foreach (GameObject g in roots) MarkDestroyed(g);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            prefabs.Clear();
            Resources.ClearCache();
            PlayerPrefs.DeleteAll();
            activeScene = "";
            frameCount = 0;
            inFrame = false;
            Time.ResetClock();
            Input.mousePosition = Vector3.zero;
            Camera.ResetFallback();
            Random.Reseed();
        }

        /// <summary>Registers the builder of a scene (run by LoadScene after the old scene is destroyed).</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Loads a scene at once: destroys objects not kept by DontDestroyOnLoad, runs the builder,
        /// then Awake/OnEnable of the new objects in creation order.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("No scene registered as '" + name + "'");
            pendingScene = null;
            foreach (GameObject g in roots.ToArray())
                if (!g.keep) DestroyNow(g);
            destroys.RemoveAll(d => d.Key.destroyed);
            activeScene = name;
            buildDepth++;
            try { build?.Invoke(); }
            finally
            {
                buildDepth--;
                if (buildDepth == 0) FlushWakeQueue();
            }
        }

        /// <summary>Registers a prefab for Resources.Load(path); built once, lazily, as an asset.</summary>
        public static void RegisterPrefab(string resourcesPath, Action<GameObject> build)
        {
            prefabBuilders[resourcesPath] = build;
            prefabs.Remove(resourcesPath);
        }

        /// <summary>Builds an asset now: not in the scene, no lifecycle, not found by Find*, survives scene loads.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            assetDepth++;
            try
            {
                var go = new GameObject(name);
                build?.Invoke(go);
                return go;
            }
            finally { assetDepth--; }
        }

        /// <summary>"Root/child/grand": first active root with that name (else any), then Transform.Find.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = roots.FirstOrDefault(r => r.name == parts[0] && r.activeSelf) ?? roots.FirstOrDefault(r => r.name == parts[0]);
            if (ReferenceEquals(root, null) || parts.Length == 1) return root;
            Transform t = root.transform.Find(parts[1]);
            return ReferenceEquals(t, null) ? null : t.gameObject;
        }

        // ---------------- internals ----------------

        internal static GameObject LoadPrefab(string path)
        {
            GameObject go;
            if (prefabs.TryGetValue(path, out go)) return go;
            Action<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            go = Prefab(path.Substring(path.LastIndexOf('/') + 1), build);
            prefabs[path] = go;
            return go;
        }

        internal static void RequestSceneLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        static void LoadPending()
        {
            string n = pendingScene;
            pendingScene = null;
            LoadScene(n);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (GameObject g in Subtree(r)) yield return g;
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return list;
        }

        internal static void Register(MonoBehaviour b, bool wake)
        {
            if (b.gameObject.isAsset) return;
            if (!b.registered) { b.registered = true; behaviours.Add(b); }
            if (buildDepth > 0) { b.queued = true; wakeQueue.Add(b); }
            else if (wake) Sync(b);
        }

        static void FlushWakeQueue()
        {
            MonoBehaviour[] q = wakeQueue.ToArray();
            wakeQueue.Clear();
            foreach (MonoBehaviour b in q) b.queued = false;
            foreach (MonoBehaviour b in q) Sync(b);
        }

        /// <summary>Brings the lifecycle of each behaviour in go's subtree in line with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (GameObject g in Subtree(go))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b) Sync(b);
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (b.destroyed || b.queued || b.gameObject.isAsset) return;
            if (!b.registered) { b.registered = true; behaviours.Add(b); }
            if (!b.gameObject.activeInHierarchy)
            {
                StopCoroutines(b);
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            }
            if (b.enabledField && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!b.enabledField && b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "|" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (r is IEnumerator e && name == "Start") StartCoroutine(b, e);
            }
            catch (Exception ex) { LogException(ex); }
        }

        internal static void LogException(Exception ex)
        {
            // The log keeps only the exception type, its message and the first stack line, whereas
            // Unity's console records the full stack trace.
            string top = ex.StackTrace == null ? "" : ex.StackTrace.Split('\n')[0].Trim();
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + (top.Length > 0 ? "\n  " + top : ""));
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            foreach (var d in destroys) if (ReferenceEquals(d.Key, obj) && t <= 0) return;
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroys.Where(d => d.Value <= Time.now + Eps).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.Value <= Time.now + Eps);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g) DestroyObject(g);
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    Forget(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            List<GameObject> all = Subtree(g);
            foreach (GameObject x in all)
                foreach (Component c in x.components.ToArray())
                    if (c is MonoBehaviour b && b.live && !b.destroyed) { b.live = false; Call(b, "OnDisable"); }
            var dying = new List<MonoBehaviour>();
            foreach (GameObject x in all)
                foreach (Component c in x.components)
                    if (c is MonoBehaviour b && b.awoken && !b.destroyed) dying.Add(b);
            foreach (MonoBehaviour b in dying) { b.awoken = false; Call(b, "OnDestroy"); }
            Transform p = g.transform.parentInternal;
            if (!ReferenceEquals(p, null)) { p.children.Remove(g.transform); g.transform.parentInternal = null; }
            else roots.Remove(g);
            foreach (GameObject x in all)
            {
                MarkDestroyed(x);
                foreach (Component c in x.components) if (c is MonoBehaviour b) Forget(b);
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        static void Forget(MonoBehaviour b)
        {
            b.destroyed = true;
            b.live = false;
            behaviours.Remove(b);
            wakeQueue.Remove(b);
            StopCoroutines(b);
            foreach (InvokeEntry i in invokes) if (ReferenceEquals(i.owner, b)) i.dead = true;
            invokes.RemoveAll(i => i.dead);
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate)
        {
            if (FindMethod(b.GetType(), name) == null)
            {
                Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = b, name = name, due = Time.now + Math.Max(0f, time), rate = rate, seq = invokeSeq++ });
        }

        internal static void CancelInvokes(MonoBehaviour b, string name)
        {
            foreach (InvokeEntry i in invokes)
                if (ReferenceEquals(i.owner, b) && (name == null || i.name == name)) i.dead = true;
            invokes.RemoveAll(i => i.dead);
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = invokes.Where(i => i.due <= Time.now + Eps).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
            foreach (InvokeEntry i in due)
            {
                if (i.dead || i.owner.destroyed) continue;
                if (i.rate > 0) { i.due += i.rate; i.seq = invokeSeq++; }
                else { i.dead = true; invokes.Remove(i); }
                Call(i.owner, i.name);
            }
            invokes.RemoveAll(i => i.dead);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
            if (b.destroyed || !b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            StepCoroutine(c);
            return c;
        }

        static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, b)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void StepCoroutine(Coroutine c)
        {
            c.lastFrame = frameCount;
            c.waitFor = null;
            object y;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                y = c.routine.Current;
            }
            catch (Exception ex) { LogException(ex); c.done = true; return; }
            if (c.done) return;   // stopped from inside its own step
            if (y is WaitForSeconds w) c.waitUntil = Time.now + w.seconds;
            else if (y is IEnumerator nested && !(y is Coroutine)) y = StartCoroutine(c.owner, nested);
            c.waitFor = y;
        }

        static bool Ready(Coroutine c)
        {
            object y = c.waitFor;
            if (y == null) return true;
            if (y is WaitForSeconds) return Time.now + Eps >= c.waitUntil;
            if (y is Coroutine co) return co.done;
            if (y is WWW www) return www.isDone;
            PropertyInfo p = y.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(y);
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || c.lastFrame >= frameCount) continue;
                if (Ready(c)) StepCoroutine(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
