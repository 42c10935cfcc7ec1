// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts, the example and the tests call, each doing the plain thing Unity does. Engine
// holds the host's part: the registered scenes, the frame and the keys held down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Scenes = new();
        public static readonly List<GameObject> Objects = new();
        public static readonly HashSet<KeyCode> Held = new();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> Invokes = new();
        internal static float Now;

        internal static IEnumerable<T> Live<T>() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToList();

        // Awake, then Start, then FixedUpdate and Update for the live scripts, then the due Invokes.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Now += Time.deltaTime;
            var live = Live<MonoBehaviour>();
            foreach (var b in live.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            // Start, FixedUpdate and Update run here for disabled scripts as well, unlike Unity,
            // which calls them only on enabled ones.
            foreach (var b in live.Where(b => !b.started && b)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once per frame, even when Time.timeScale is 0, unlike Unity, which
            // runs it on its own fixed step and not while time is stopped.
            foreach (var b in live.Where(b => b)) { Call(b, "FixedUpdate"); Call(b, "Update"); }
            foreach (var i in Invokes.Where(i => i.due <= Now).ToList())
            {
                Invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
        }

        internal static bool Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return false;
            m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            return true;
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object o) => !(o is null) && o.alive;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a new empty object with "(Clone)" added to the name is made, without the original's
        /// components or children, unlike Unity, which copies them.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");
        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) Engine.Objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            Components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
                .Select(c => c.gameObject.GetComponentInChildren<T>()).Where(c => c != null)).FirstOrDefault();

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public void SendMessage(string methodName, object value = null)
        {
            bool sent = false;
            foreach (var c in Components.ToList())
                sent |= Engine.Call(c, methodName, value);
            if (!sent) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Engine.Now + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (p, r) = (position, rotation);
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
            float angle = MathF.Acos(MathF.Min(dot * sign, 1)), sin = MathF.Sin(angle);
            if (sin < 1e-5f) return b;
            float ka = MathF.Sin((1 - t) * angle) / sin, kb = sign * MathF.Sin(t * angle) / sin;
            return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName => Engine.Scenes[loadedLevel].name;
        public static event Action quitting;

        public static void LoadLevel(string name) => LoadLevel(Engine.Scenes.FindIndex(s => s.name == name));

        public static void LoadLevel(int index)
        {
            foreach (var b in Engine.Objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
                Engine.Call(b, "OnDestroy");
            Engine.Objects.ForEach(o => o.destroyed = true);
            Engine.Objects.Clear();
            Engine.Invokes.Clear();
            loadedLevel = index;
            Engine.Scenes[index].build();
        }

        public static void Quit() { Debug.Log("Quit"); quitting?.Invoke(); }
        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);
    }

    public static class Resources
    {
        // Finds the file by name, whatever its extension, under Resources/ beside the program.
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(dir) && Directory.GetFiles(dir, path + ".*").Any() ? new GameObject(path, false) : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetTrigger here, like AudioSource.Play below, does nothing; in Unity they set the
        /// trigger and play the clip.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }
}
