// Stand-in for the Unity engine: values, time, input, attributes and the plain components that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        /// <summary>
        /// Unlike Unity, which clamps t to 0..1, this stub extrapolates when t lies outside that
        /// range.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t) {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct GradientColorKey {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    [Serializable] public class Gradient {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        /// <summary> Blends between the colour keys around time. </summary>
        public Color Evaluate(float time) {
            if (colorKeys.Length == 0) return Color.white;
            var keys = colorKeys.OrderBy(k => k.time).ToArray();
            if (time <= keys[0].time) return keys[0].color;
            for (var i = 1; i < keys.Length; i++)
                if (time <= keys[i].time) return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].color;
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary> max is excluded. </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary> Both ends are included. </summary>
        public static float Range(float min, float max) { return min + (max - min) * (random.Next(0x1000001) / (float)0x1000000); }
    }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0 }

    public struct Touch {
        public Vector2 position;
    }

    /// <summary> Set by the host frame by frame. </summary>
    public static class Input {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return previous.Contains(key) && !held.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Any axis name but Horizontal reads the up and down arrows in this stub; Unity throws for
        /// an axis it has not set up.
        /// </summary>
        public static float GetAxisRaw(string axis) {
            return axis == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);
        }
        static float Axis(KeyCode plus, KeyCode minus) { return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application {
        public static void Quit() { Engine.quit = true; }
    }

    public static class Gizmos {
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the box in the Scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Texture : Object {
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object {
        public Texture texture;
        public Sprite(string name) { this.name = name; texture = new Texture(name); }
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute;
        [SerializeField] bool playing;
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// playing stays true from then on in this stub; in Unity isPlaying turns false when the
        /// clip ends.
        /// </summary>
        public void Play() { playing = true; }
    }

    /// <summary> Keeps what it was told to play. </summary>
    public class Animation : Behaviour {
        public readonly List<string> played = new List<string>();
        public void Play() { played.Add(""); }
        public void Play(string clipName) { played.Add(clipName); }
    }

    /// <summary> Keeps the parameters it was given. </summary>
    public class Animator : Behaviour {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class Camera : Behaviour {
        /// <summary> The fixed screen, in pixels, that the view maps onto. </summary>
        public const float ScreenWidth = 1000, ScreenHeight = 1000;
        public float orthographicSize = 5;
        public Color backgroundColor = Color.black;

        /// <summary>
        /// Takes the first object tagged MainCamera even when it is disabled; Unity's Camera.main
        /// gives the first enabled camera with that tag.
        /// </summary>
        public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            var unitsPerPixel = 2 * orthographicSize / ScreenHeight;
            return transform.position + new Vector3((p.x - ScreenWidth / 2) * unitsPerPixel, (p.y - ScreenHeight / 2) * unitsPerPixel, p.z);
        }
    }

    public class LineRenderer : Behaviour {
        public Material material = new Material();
        public int positionCount;
        public Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] p) { positions = p.Take(positionCount).ToArray(); }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary> Moves only by MovePosition and by the velocity that impulses give it; no gravity. </summary>
    public class Rigidbody2D : Component {
        public bool simulated = true;
        public Vector2 velocity;
        /// <summary>
        /// Moves the transform at once in this stub; Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) { if (simulated) transform.position = p; }
        /// <summary>
        /// Mass is ignored in this stub, unlike Unity, which divides the force or impulse by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime; }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal Rigidbody2D body {
            get { for (var t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r; return null; }
        }

        internal bool Overlaps(Collider2D other) {
            var a = transform.position;
            var b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D {
        public GameObject gameObject;
    }
}
