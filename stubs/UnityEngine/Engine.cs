// Stand-in for the Unity engine (UnityEngine): objects, components, the life cycle called by name, coroutines,
// Invoke, Time, and the frame loop. `Engine` is the stand-in's own entry (not Unity's): the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool dead;
        [NonSerialized] string n;
        public virtual string name { get => n; set => n = value; }

        /// Like Unity: a destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object o) => !(o is null || o.dead);
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// Copies the object's whole tree and its components' fields (NonSerialized ones excepted; arrays, lists,
        /// dictionaries and UnityEvents as new ones); references into the original tree point at their copies.
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(src, null, map);
            copy.name = src.name + "(Clone)";
            // Every field not marked NonSerialized is copied here, private ones and dictionaries
            // too; Unity's Instantiate copies only serialized fields, so private fields without
            // SerializeField and dictionaries come out with their defaults.
            foreach (var (o, c) in map)
                if (o is Component)
                    for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(c, Map(f.GetValue(o), map));
            if (parent) copy.transform.SetParent(parent, false); else Engine.Refresh(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { active = s.active };
            map[s] = g;
            if (s.transform is RectTransform) g.Add(typeof(RectTransform));
            if (parent) { g.transform.p = parent; parent.children.Add(g.transform); }
            foreach (var c in s.components) map[c] = c is Transform ? g.transform : g.Add(c.GetType());
            foreach (var ch in s.transform.children) Clone(ch.gameObject, g.transform, map);
            return g;
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array a)
            {
                a = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map), i);
                return a;
            }
            if (v is Events.UnityEventBase e) return e.Copy(x => Map(x, map));
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Map(x, map));
                return n;
            }
            if (v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry x in d) n[Map(x.Key, map)] = Map(x.Value, map);
                return n;
            }
            return v;
        }

        /// Destroys the object at the end of the frame.
        public static void Destroy(Object obj) { if (!(obj is null)) Engine.doomed.Add(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            // A Transform passed here is only marked dead while its object lives on; Unity refuses
            // to destroy a Transform and logs an error.
            if (obj is GameObject g) Kill(g);
            else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); End(c); }
            else obj.dead = true;
        }

        static void Kill(GameObject g)
        {
            foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
            foreach (var c in g.components.ToArray()) End(c);
            g.dead = true;
            Engine.objects.Remove(g);
            g.transform.p?.children.Remove(g.transform);
        }

        static void End(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.on) { b.on = false; b.Call("OnDisable"); }
                b.StopAllCoroutines();
                if (b.awoken) b.Call("OnDestroy");
                Engine.behaviours.Remove(b);
            }
            c.dead = true;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new();
        [NonSerialized] internal bool active = true, asset;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            Add(typeof(Transform));
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.p is null ? !asset : transform.p.gameObject.activeInHierarchy);

        /// Activation calls Awake (the first time) and OnEnable in the tree; deactivation calls OnDisable.
        public void SetActive(bool value) { if (active == value) return; active = value; Engine.Refresh(this); }

        /// <summary>
        /// Compares whole names only; Unity's Find also takes a path with slashes, such as a child
        /// under its parent.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) { var c = Add(componentType); (c as MonoBehaviour)?.Sync(); return c; }

        internal Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            if (c is Transform n)
            {
                // A RectTransform replaces the plain Transform, keeping its place in the tree.
                var o = transform;
                transform = n;
                components.Insert(0, n);
                if (o is null) return n;
                components.Remove(o);
                (n.lp, n.lr, n.ls, n.p, n.children) = (o.lp, o.lr, o.ls, o.p, o.children);
                foreach (var ch in n.children) ch.p = n;
                if (n.p is object) n.p.children[n.p.children.IndexOf(o)] = n;
                o.dead = true;
                return n;
            }
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>() => Walk().OfType<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) => Walk().Where(type.IsInstanceOfType).ToArray();

        /// Active objects only, as Unity's default.
        IEnumerable<Component> Walk()
        {
            if (!activeInHierarchy) yield break;
            foreach (var c in components.ToArray()) yield return c;
            foreach (var ch in transform.children.ToArray()) foreach (var c in ch.gameObject.Walk()) yield return c;
        }
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
    }

    public class Behaviour : Component
    {
        bool e = true;
        /// Update runs only while enabled (and active); toggling calls OnEnable / OnDisable.
        public bool enabled { get => e; set { if (e == value) return; e = value; (this as MonoBehaviour)?.Sync(); } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, on, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        /// Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Advance(c);
            return c;
        }

        /// As in Unity, only a routine that this behaviour started is stopped.
        public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.routines) if (ReferenceEquals(c.owner, this)) c.done = true; }

        /// Calls the named method (private too) after the given simulated seconds.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(v => ReferenceEquals(v.b, this) && v.m == methodName);

        internal void Sync()
        {
            if (dead) return;
            bool act = gameObject.activeInHierarchy;
            if (act && !awoken) { awoken = true; Call("Awake"); if (dead) return; }
            bool want = act && enabled;
            if (want != on)
            {
                on = want;
                if (want && !started) Engine.starts.Add(this);
                Call(want ? "OnEnable" : "OnDisable");
            }
            if (!act) StopAllCoroutines();
        }

        internal void Call(string m)
        {
            var t = GetType();
            if (!methods.TryGetValue((t, m), out var mi))
            {
                for (var x = t; mi == null && x != typeof(MonoBehaviour); x = x.BaseType)
                    mi = x.GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(t, m)] = mi;
            }
            // As in Unity, an exception in a script is logged and the loop goes on.
            try { mi?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float s;
        public WaitForSeconds(float seconds) { s = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double until;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    /// <summary>
    /// The stand-in's own entry (not Unity's): the host advances simulated time a frame at a time. A frame runs
    /// pending Starts, Updates, due Invokes, due coroutines, then OnFrame (tweens, ad network), then end-of-frame
    /// destroys.
    /// </summary>
    public static class Engine
    {
        public static event Action OnFrame, OnReset;
        internal static List<GameObject> objects = new();
        internal static List<MonoBehaviour> behaviours = new(), starts = new();
        internal static List<Coroutine> routines = new();
        internal static List<(MonoBehaviour b, string m, double t)> invokes = new();
        internal static List<Object> doomed = new();
        internal static double now;
        internal static int frame;

        /// A new object kept out of the scene as a prefab asset is (never active in hierarchy, no life cycle, not
        /// found), with whatever is parented under it; Instantiate copies it into the scene.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// Clears the world, time, PlayerPrefs, input and the host's settings, reseeds Random, then raises OnReset.
        public static void Reset()
        {
            foreach (var g in objects) { g.dead = true; foreach (var c in g.components) c.dead = true; }
            objects.Clear(); behaviours.Clear(); starts.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            now = 0; frame = 0;
            Time.time = Time.deltaTime = Time.smoothDeltaTime = 0;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Random.InitState(0);
            Screen.dpi = 0;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            EventSystems.EventSystem.current = null;
            OnReset?.Invoke();
        }

        public static void Step(float dt = 0.02f)
        {
            frame++;
            now += dt;
            Time.time = (float)now;
            // smoothDeltaTime simply equals the step here; Unity's is smoothed over recent frames.
            Time.deltaTime = Time.smoothDeltaTime = dt;
            Input.Frame();
            for (int i = 0; i < starts.Count; i++) { var b = starts[i]; if (b.on && !b.started) { b.started = true; b.Call("Start"); } }
            starts.Clear();
            // Only Start and Update run each frame here; FixedUpdate and LateUpdate, which Unity
            // also calls, never run.
            foreach (var b in behaviours.ToArray()) if (b.on && b.started) b.Call("Update");
            var due = invokes.Where(v => v.t <= now + 1e-6).ToArray();
            invokes.RemoveAll(v => v.t <= now + 1e-6);
            foreach (var v in due) if (v.b) v.b.Call(v.m);
            foreach (var c in routines.ToArray())
                if (!c.done && frame > c.frame && now >= c.until - 1e-6) Advance(c);
            routines.RemoveAll(c => c.done);
            OnFrame?.Invoke();
            while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); Object.DestroyImmediate(o); }
            Input.Clear(false);
        }

        public static void Run(float seconds, float dt = 0.02f) { for (int n = (int)Math.Round(seconds / dt); n > 0; n--) Step(dt); }

        /// Ends the run: OnApplicationQuit on every live component.
        public static void Quit() { foreach (var b in behaviours.ToArray()) if (b.awoken) b.Call("OnApplicationQuit"); }

        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.components.ToArray()) (c as MonoBehaviour)?.Sync();
            foreach (var t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        /// Runs the routine to its next yield (null: next frame; WaitForSeconds: after that long).
        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); c.done = true; return; }
            if (c.done) return;
            if (!more) { c.done = true; return; }
            c.frame = frame;
            // Any other yielded value, a Coroutine included, waits just one frame here; Unity
            // waits until a yielded Coroutine has finished.
            c.until = now + (c.routine.Current is WaitForSeconds w ? w.s : 0);
        }
    }
}
