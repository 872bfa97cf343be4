// Stand-in for the Unity engine: the frame loop that a host program drives, messages, clones, destruction,
// scene loading and plain 2D contacts. No renderer and no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame, building;
        internal static string sceneToLoad;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary> Set by Application.Quit; the host ends its loop. </summary>
        public static bool quit;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        public static IEnumerable<GameObject> Roots { get { return Objects.Where(o => o.transform.parent == null); } }
        internal static IEnumerable<T> All<T>() { return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()); }

        /// <summary> Runs one frame of the given real length. </summary>
        public static void Frame(float realDelta) {
            frame++;
            Time.unscaledDeltaTime = realDelta;
            Time.deltaTime = realDelta * Time.timeScale;
            Time.realtimeSinceStartup += realDelta;
            Time.time += Time.deltaTime;
            var live = All<Behaviour>().Where(b => !b.gameObject.doomed).ToArray();
            foreach (var b in live.Where(b => b.live && !b.started)) {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
            }
            foreach (var b in live.Where(b => b.live && b.started)) Send(b, "Update");
            // Physics runs once per frame, after Update, with the frame's scaled delta time; Unity
            // instead steps physics on its own fixed timestep.
            Physics();
            foreach (var c in coroutines.ToArray().Where(c => c.Ready && coroutines.Contains(c))) c.Step();
            foreach (var o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            if (sceneToLoad != null) LoadScene();
            Input.previous = new HashSet<KeyCode>(Input.held);
        }

        /// <summary> Empties the world, for a new game in the same process. </summary>
        public static void Reset() {
            // OnDestroy may make a new object (a singleton read there), so until none is left.
            while (objects.Count > 0) foreach (var o in Roots) DestroyNow(o);
            doomed.Clear();
            coroutines.Clear();
            contacts.Clear();
            SceneManager.Reset();
            sceneToLoad = null;
            quit = false;
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = 0;
            Input.held.Clear();
            Input.previous.Clear();
            Input.touches.Clear();
        }

        /// <summary> Runs build with Awake and OnEnable held back until all that it makes exists. </summary>
        public static void Build(Action build) {
            var first = objects.Count;
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (var o in objects.Skip(first).ToArray()) SyncTree(o, false);
        }

        static void LoadScene() {
            var name = sceneToLoad;
            sceneToLoad = null;
            foreach (var o in Roots.Where(o => !o.kept)) DestroyNow(o);
            Build(SceneManager.builders[name]);
            SceneManager.Loaded(name);
        }

        internal static void SyncTree(GameObject root, bool deep = true) {
            foreach (var o in deep ? root.Tree() : new[] { root })
                foreach (var b in o.components.OfType<Behaviour>().ToArray()) b.Sync();
        }

        // A message is found on the most derived class that declares it, public or private.
        internal static object Send(Behaviour b, string name, params object[] args) {
            var key = (b.GetType(), name);
            if (!messages.TryGetValue(key, out var m)) {
                for (var t = b.GetType(); m == null && t != typeof(Behaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(q => q.Name == name && q.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            try { return m?.Invoke(b, args); }
            catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void DestroyNow(Object o) {
            if (!o) return;
            if (o is GameObject g) {
                foreach (var c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (var c in g.components.ToArray().Reverse()) DestroyNow(c);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c && !(o is Transform)) {
                c.gameObject.components.Remove(c);
                if (c is Behaviour b) {
                    if (b.live) Send(b, "OnDisable");
                    b.live = false;
                    coroutines.RemoveAll(q => q.owner == b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
            }
            o.destroyed = true;
        }

        // Copies the original's whole hierarchy; references inside it point at the copies.
        internal static T Clone<T>(T original) where T : Object {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Build(() => {
                var copy = CloneTree(source, null, map);
                foreach (var pair in map.ToArray()) {
                    if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                    if (!(pair.Key is GameObject)) Serialization.Copy(pair.Key, pair.Value, map);
                }
                copy.transform.position = source.transform.position;
            });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name, source.transform.GetType()) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1)) map[c] = copy.Attach(c.GetType());
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static object CloneValue(object v, Dictionary<Object, Object> map) {
            switch (v) {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return v;
                case Delegate d: {
                    // A listener is bound again to the copy of its target, or of what its closure holds.
                    var target = d.Target;
                    var bound = target;
                    if (target is Object) bound = CloneValue(target, map);
                    else if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) {
                        bound = RuntimeHelpers.GetUninitializedObject(target.GetType());
                        foreach (var f in target.GetType().GetFields())
                            f.SetValue(bound, f.GetValue(target) is Object fo ? CloneValue(fo, map) : f.GetValue(target));
                    }
                    return bound == target ? d : Delegate.CreateDelegate(d.GetType(), bound, d.Method);
                }
                case Array a: {
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (var i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map), i);
                    return r;
                }
                case IList l: {
                    var r = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var e in l) r.Add(CloneValue(e, map));
                    return r;
                }
            }
            var type = v.GetType();
            if (type.IsValueType || !Serialization.IsSerializable(type)) return v;
            var result = Activator.CreateInstance(type, true);
            Serialization.Copy(v, result, map);
            return result;
        }

        static void Physics() {
            // Bodies move only by their velocity, with no gravity, drag or mass applied, unlike
            // Unity's Rigidbody2D, which falls under gravity by default.
            foreach (var body in All<Rigidbody2D>().Where(q => q.simulated))
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var colliders = All<Collider2D>().Where(c => c.enabled && (c.body == null || c.body.simulated)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Length; i++)
                for (var j = i + 1; j < colliders.Length; j++) {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.body == b.body || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    // Only enter messages are sent, once when a pair first overlaps; there is no
                    // stay or exit message, and overlapping bodies are not pushed apart as they
                    // are in Unity.
                    if (contacts.Contains((a, b))) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            contacts = now;
        }

        static void Touch(Collider2D self, Collider2D other) {
            var trigger = self.isTrigger || other.isTrigger;
            foreach (var b in self.GetComponents<MonoBehaviour>())
                if (trigger) Send(b, "OnTriggerEnter2D", other);
                else Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }
    }
}
