// Stand-in for the engine's runtime: the frame loop, physics, input, levels, prefs and the rest of
// the static API, plus the small host API (Engine) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>
        /// Seeded with 0 here and again by Reset, so runs repeat exactly, whereas Unity seeds its
        /// generator differently on each run.
        /// </summary>
        internal static System.Random random = new System.Random(0);
        internal static string pendingLevel;
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool quit;
        public static bool echo;
        public static int frame { get; private set; }
        public static int loads { get; private set; }
        public static float time { get; private set; }
        public static event Action OnReset;

        public static void Reset()
        {
            ClearScene();
            prefabBuilders.Clear(); prefabs.Clear(); levels.Clear(); touches.Clear(); keys.Clear();
            log.Clear(); errors.Clear(); PlayerPrefs.prefs.Clear();
            RenderSettings.fog = false; RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
            pendingLevel = null; Application.loadedLevelName = null; quit = false;
            platform = RuntimePlatform.Android; frame = 0; time = 0; Seed(0);
            OnReset?.Invoke();
        }

        public static void Seed(int seed) => random = new System.Random(seed);
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabBuilders[path] = build;
        public static void RegisterLevel(string name, Action build) => levels[name] = build;
        public static void SetTouches(params Touch[] list) { touches.Clear(); touches.AddRange(list); }
        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }

        static void ClearScene()
        {
            foreach (var g in scene) Kill(g);
            scene.Clear();
            Physics.Clear();
        }

        public static void LoadLevel(string name)
        {
            ClearScene();
            Application.loadedLevelName = name;
            loads++;
            if (levels.TryGetValue(name, out var build)) build();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var c in Components<Component>().Where(c => !c.awoken)) Awake(c);
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh)
                    if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            // Physics steps once per rendered frame and no FixedUpdate message is sent, unlike
            // Unity, which steps physics on its own fixed clock and calls FixedUpdate before each
            // step.
            Physics.Step();
            foreach (var b in Behaviours().Where(b => b.started)) if (Alive(b)) Send(b, "Update");
            foreach (var b in Components<MonoBehaviour>().ToList())
                foreach (var co in b.routines.ToList())
                    if (!co.done && co.frame != frame && Due(co) && Alive(b)) Step(b, co);
            foreach (var a in Components<Animation>()) a.Advance(Time.deltaTime);
            foreach (var s in Components<AudioSource>()) s.left -= Time.deltaTime;
            foreach (var b in Behaviours().Where(b => b.started)) if (Alive(b)) Send(b, "LateUpdate");
            foreach (var g in scene.ToList())
            {
                if (g.dying) { scene.Remove(g); Kill(g); continue; }
                foreach (var c in g.components.Where(c => c.dying).ToList()) { g.components.Remove(c); c.dead = true; }
            }
            if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadLevel(l); }
        }

        static bool Due(Coroutine co) => co.waitFor != null ? co.waitFor.done : co.wakeAt <= time + 1e-4f;
        static bool Alive(Component c) => !c.dying && !c.dead && !c.gameObject.dying && c.gameObject.inScene && c.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Components<T>() where T : Component =>
            scene.Where(g => g.activeInHierarchy && !g.dying).SelectMany(g => g.components.OfType<T>()).Where(c => !c.dying).ToList();
        static IEnumerable<MonoBehaviour> Behaviours() => Components<MonoBehaviour>().Where(b => b.enabled && b.awoken);

        static void Awake(Component c)
        {
            c.awoken = true;
            if (c is MonoBehaviour b) Send(b, "Awake");
        }

        static void Kill(GameObject g)
        {
            g.dead = true; g.inScene = false;
            foreach (var c in g.components) { c.dead = true; (c as MonoBehaviour)?.routines.Clear(); }
            if (g.transform.parent != null && !g.transform.parent.gameObject.dying) g.transform.parent.children.Remove(g.transform);
        }

        internal static void Destroy(Object o)
        {
            if (o is GameObject g) foreach (var t in g.Tree()) t.dying = true;
            else if (o is Component c) c.dying = true;
        }

        internal static void Step(MonoBehaviour b, Coroutine co)
        {
            co.frame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Error(e); more = false; }
            if (!more) { co.done = true; b.routines.Remove(co); return; }
            var y = co.routine.Current;
            co.waitFor = y as Coroutine;
            co.wakeAt = y is WaitForSeconds w ? time + w.seconds : time + Time.deltaTime / 2;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static MethodInfo Method(Type t, string name, int args)
        {
            if (!methods.TryGetValue((t, name, args), out var m))
            {
                for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                    m = k.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                methods[(t, name, args)] = m;
            }
            return m;
        }

        /// <summary>Calls a message on one behaviour by name; an IEnumerator result runs as a coroutine.</summary>
        public static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Error(e.InnerException); }
        }

        public static void Send(GameObject g, string name, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && Alive(b)) Send(b, name, args);
        }

        // Physics messages reach disabled behaviours too, as the engine sends them.
        internal static void SendPhysics(GameObject g, string name, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (Alive(b)) Send(b, name, arg);
        }

        /// <summary>Sends a message to every live behaviour in the scene.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var g in scene.ToList()) if (!g.dead && g.activeInHierarchy) Send(g, name, args);
        }

        static void Error(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("error: " + e);
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var p)) return p;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            p = build();
            foreach (var g in p.Tree()) { scene.Remove(g); g.inScene = false; }
            return prefabs[path] = p;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map, null);
            copy.name = src.name + "(Clone)";
            copy.transform.position = position ?? src.transform.position;
            copy.transform.rotation = rotation ?? src.transform.rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (var g in copy.Tree().Where(g => g.activeInHierarchy))
                foreach (var c in g.components.ToList()) if (!c.awoken) Awake(c);
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            map[src] = g; map[src.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.dead))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children.ToList())
                CloneTree(child.gameObject, map, g.transform);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game scripts are copied, while Unity's Instantiate
                    // also copies private fields marked for serialization.
                    if (f.IsNotSerialized || f.IsInitOnly || (!engine && !f.IsPublic)) continue;
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var m)) v = m;
                    f.SetValue(to, v);
                }
            }
        }
    }

    public struct Touch
    {
        /// <summary>
        /// Unity's Touch.position is a Vector2; here it is a Vector3 with z set to 0.
        /// </summary>
        public Vector3 position;
        public TouchPhase phase;
        public Touch(float x, float y, TouchPhase phase) { position = new Vector3(x, y, 0); this.phase = phase; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Input
    {
        public static int touchCount => Engine.touches.Count;
        public static Touch GetTouch(int index) => Engine.touches[index];
        public static Vector3 mousePosition => Engine.touches.Count > 0 ? Engine.touches[0].position : Vector3.zero;
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching.Clear(); }

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static IEnumerable<Collider> Live() => Engine.Components<Collider>();

        static bool Apart(Collider a, Collider b) =>
            a.transform.root == b.transform.root || ignored.Contains((a.gameObject.layer, b.gameObject.layer));

        internal static IEnumerable<Collider> Solids(Collider self) => Live().Where(c => !c.isTrigger && c != self && !Apart(c, self));

        static bool Overlap(Collider a, Collider b)
        {
            // Shapes are compared as boxes along the world axes with rotation ignored, unlike
            // Unity, which tests each collider's real shape and orientation.
            Vector3 d = a.Center - b.Center, h = a.Half + b.Half;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }

        static bool Moving(Collider c) { var rb = c.rigidbody; return rb != null && !rb.isKinematic; }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            // A spring joint pulls both bodies it joins; a kinematic one is not moved.
            foreach (var joint in Engine.Components<SpringJoint>().Where(j => j.connectedBody != null && j.rigidbody != null))
            {
                var d = joint.connectedBody.transform.position - joint.transform.position;
                if (d.magnitude > joint.maxDistance)
                    foreach (var (rb, pull) in new[] { (joint.rigidbody, d), (joint.connectedBody, -d) })
                        if (!rb.isKinematic)
                            rb.velocity += (pull.normalized * (joint.spring * (d.magnitude - joint.maxDistance)) - rb.velocity * joint.damper) * (dt / rb.mass);
            }
            // Bodies only integrate their velocity, so overlapping solids are never pushed apart,
            // unlike Unity, which resolves contacts.
            foreach (var rb in Engine.Components<Rigidbody>().Where(r => !r.isKinematic))
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
            }
            var list = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                    if (!Apart(list[i], list[j]) && Overlap(list[i], list[j])) now.Add((list[i], list[j]));
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (trigger) Both(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                else if (!touching.Contains((a, b)) && (Moving(a) || Moving(b)))
                {
                    Engine.SendPhysics(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                    Engine.SendPhysics(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && !a.dead && !b.dead) Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Engine.SendPhysics(a.gameObject, message, b);
            Engine.SendPhysics(b.gameObject, message, a);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            float best = distance;
            bool found = false;
            foreach (var c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 lo = c.Center - c.Half, hi = c.Center + c.Half;
                // A ray that starts inside a box hits it at distance 0, whereas Unity does not
                // report a collider that contains the ray origin.
                float near = 0, far = best;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? ray.origin.x : k == 1 ? ray.origin.y : ray.origin.z;
                    float d = k == 0 ? ray.direction.x : k == 1 ? ray.direction.y : ray.direction.z;
                    float l = k == 0 ? lo.x : k == 1 ? lo.y : lo.z, h = k == 0 ? hi.x : k == 1 ? hi.y : hi.z;
                    if (Math.Abs(d) < 1e-6f) { miss = o < l || o > h; continue; }
                    float t1 = (l - o) / d, t2 = (h - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss) continue;
                best = near; found = true;
                hit = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
            }
            return found;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform => Engine.platform;
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        /// <summary>
        /// Only sets a flag the host can read; Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds ints only, in memory, cleared by Engine.Reset; Unity writes PlayerPrefs to disk
        /// and also stores floats and strings.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Resources
    {
        // A path with no registered prefab gives a blank placeholder (missing art), kept out of the scene.
        public static Object Load(string path, Type type)
        {
            // Unity returns null for a path with no asset, and it returns only an asset of the
            // given type, while this stub ignores the type argument.
            var prefab = Engine.Prefab(path);
            if (prefab != null) return prefab;
            var blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { inScene = false };
            Engine.scene.Remove(blank);
            return blank;
        }
    }

    public static class Random
    {
        public static int Range(int min, int max) => max <= min ? min : min + Engine.random.Next(max - min);
        public static float Range(float min, float max) => min + (float)Engine.random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, while Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to Engine.log and reach the console only when Engine.echo is set, while
            // Unity always writes them to its console.
            Engine.log.Add(message?.ToString());
            if (Engine.echo) Console.WriteLine(message);
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogStartDistance, fogEndDistance;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    // No Java VM here: each call writes a log line and does nothing more.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("java new " + className); }
        public void Call(string method, params object[] args) => Debug.Log("java " + className + "." + method);
        public void CallStatic(string method, params object[] args) => Debug.Log("java " + className + "." + method);
        public T GetStatic<T>(string field)
        {
            Debug.Log("java " + className + "." + field);
            // Fields of any other type give default(T), since no Java field is read, unlike Unity,
            // which returns the field's value.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default;
        }
        public void Dispose() => Debug.Log("java dispose " + className);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }
}
