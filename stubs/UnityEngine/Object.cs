// Stand-in for the Unity engine: objects, components, the transform hierarchy and the behaviour life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
#pragma warning disable 660, 661
    public class Object {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original); }
        public static void Destroy(Object o) {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null && o == go) go.doomed = true;
            Engine.doomed.Add(o);
        }
        public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).transform.root.gameObject.kept = true; }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, doomed;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            active = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t) {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = Attach(t);
            (c as Behaviour)?.Sync();
            return c;
        }
        internal Component Attach(Type t) {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            Serialization.FillDefaults(c);
            return c;
        }

        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        // The object itself is always searched; its children only while active, unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return Enumerable.Repeat(this, 1)
                .Concat(transform.children.SelectMany(c => c.gameObject.Tree(includeInactive)))
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        internal IEnumerable<GameObject> Tree(bool includeInactive = true) {
            if (!includeInactive && !activeInHierarchy) return Enumerable.Empty<GameObject>();
            return Enumerable.Repeat(this, 1).Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree(includeInactive)));
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        /// <summary>
        /// Always world up, since transforms here have no rotation, unlike Unity, where up follows
        /// the rotation.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }

        public Vector3 position {
            // World position is the parent's position plus the local one, with none of the parent
            // rotation or scale that Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Keeps the world position, as the engine does by default.
        public void SetParent(Transform p) {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
            Engine.SyncTree(gameObject);
        }
    }

    public class RectTransform : Transform {
        /// <summary>
        /// Here simply the local position, whereas Unity measures it from the anchors.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }

    public class Behaviour : Component {
        bool enabledSelf = true;
        internal bool awoken, live, started;

        public bool enabled { get { return enabledSelf; } set { enabledSelf = value; Sync(); } }
        public bool isActiveAndEnabled { get { return enabledSelf && gameObject.activeInHierarchy; } }

        // Brings the messages in line with the state: Awake once the object is active (not while a scene
        // or clone is still being made), then OnEnable or OnDisable as it turns on or off.
        internal void Sync() {
            if (destroyed) return;
            var active = gameObject.activeInHierarchy;
            if (active && !awoken) {
                if (Engine.building > 0) return;
                awoken = true;
                Engine.Send(this, "Awake");
            }
            var want = active && awoken && enabledSelf && !destroyed;
            if (want == live) return;
            live = want;
            if (!active) Engine.coroutines.RemoveAll(c => c.owner == this);
            Engine.Send(this, want ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c != null) Engine.coroutines.Remove(c); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
        internal bool realtime;

        internal bool Ready { get { return frame < Engine.frame && (realtime ? Time.realtimeSinceStartup : Time.time) >= until; } }

        internal void Step() {
            if (!routine.MoveNext()) {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Engine.frame;
            var wait = routine.Current as WaitForSeconds;
            var real = routine.Current as WaitForSecondsRealtime;
            realtime = real != null;
            // Only WaitForSeconds and WaitForSecondsRealtime delay longer than a frame; any other
            // yield, a nested coroutine included, resumes on the next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            until = wait != null ? Time.time + wait.seconds : real != null ? Time.realtimeSinceStartup + real.seconds : 0;
        }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }
}
