// Stand-in for the Unity 5 engine (UnityEngine): only the members that src/ and the start call.
// No renderer, physics, sound or device: a scene of GameObjects, a frame loop with timers and
// coroutines, and plain values kept so that the start can show them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null tests false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        /// <summary>
        /// This accepts only a GameObject, unlike Unity's Destroy, which also takes components.
        /// Removal waits for the job pass at the end of a Frame, even for t = 0.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f) => Engine.Later(null, t, obj.Remove);

        public static GameObject Instantiate(GameObject original) => original.Clone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone();
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Inactive objects are included here, unlike Unity's FindObjectsOfType, which returns only
        /// active ones. FindObjectOfType below inherits this.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => GameObject.roots.ToArray().SelectMany(g => g.GetComponentsInChildren<T>()).ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        /// <summary>A RectTransform among the types becomes the transform, as for a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public static GameObject Find(string name) =>
            FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!activeInHierarchy) return;
            foreach (GameObject g in Tree().Where(g => g.activeInHierarchy))
            {
                g.Call("OnEnable");
            }
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value) => Call(methodName, value);

        internal void Call(string method, params object[] args)
        {
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
            {
                m.Call(method, args);
            }
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                if (copy is Transform t)
                {
                    clone.transform = t;
                }
                clone.Attach(copy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        internal void Remove()
        {
            transform.SetParent(null, false);
            roots.Remove(this);
            foreach (GameObject g in Tree())
            {
                g.destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        /// <summary>
        /// Parent rotation and scale are ignored here: the world position is just the sum of local
        /// positions, unlike in Unity.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform == null) GameObject.roots.Remove(gameObject); else parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent == null) GameObject.roots.Add(gameObject); else parent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }

        internal object Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // As in Unity, a value is not converted to the parameter's type: an int for a float fails.
            if (m != null && args != null && !m.GetParameters().Zip(args, (p, a) => p.ParameterType.IsInstanceOfType(a)).All(ok => ok))
            {
                throw new ArgumentException(method + " takes " + string.Join(", ", m.GetParameters().Select(p => p.ParameterType.Name)));
            }
            return m?.Invoke(this, args);
        }

        public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Call(methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Later(this, time, () => Call(methodName), repeatRate);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void StartCoroutine(string methodName, object value = null) =>
            StartCoroutine((IEnumerator)Call(methodName, value == null ? null : new[] { value }));
    }

    /// <summary>The engine's frame loop, which the start runs; not a Unity class.</summary>
    public static class Engine
    {
        class Job { public MonoBehaviour owner; public double due; public float every; public Action run; }

        static readonly List<Job> jobs = new List<Job>();
        internal static double now;

        internal static void Later(MonoBehaviour owner, float delay, Action run, float every = 0f) =>
            jobs.Add(new Job { owner = owner, due = now + delay, run = run, every = every });

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // WaitForSeconds resumes when due; any other yield on the next frame.
            Later(owner, routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2, () => Step(owner, routine));
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.gameObject.activeInHierarchy).ToArray();
            foreach (MonoBehaviour m in live.Where(m => !m.started))
            {
                m.started = true;
                m.Call("Start");
            }
            foreach (MonoBehaviour m in live.Where(m => !m.gameObject.destroyed))
            {
                m.Call("Update");
            }
            foreach (Job job in jobs.Where(j => j.due <= now).ToArray())
            {
                bool alive = job.owner == null || !job.owner.gameObject.destroyed;
                if (alive && job.every > 0) job.due += job.every; else jobs.Remove(job);
                if (alive) job.run();
            }
        }
    }

    public static class Application
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quitting;

        /// <summary>Removes the objects of the scene, then builds the scene the start registered under that name.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject g in GameObject.roots.ToArray())
            {
                g.Remove();
            }
            scenes[name]();
        }

        public static void Quit() => quitting = true;

        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>Set by the start so that saved data survives a restart; in memory only when null.</summary>
        public static string file;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= file != null && File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            // Every SetInt and DeleteAll writes the file at once, while Unity writes on
            // PlayerPrefs.Save or on quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// Each frame is a fixed 1/32 s here, unlike Unity, where deltaTime is the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 1 / 32f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int seed { set => random = new System.Random(value); }

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Profiler
    {
        public static uint usedHeapSize => (uint)GC.GetTotalMemory(false);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This reports the memory available to the .NET GC in megabytes, not the device's RAM as
        /// in Unity.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Camera : Component
    {
        /// <summary>
        /// These are fixed constants here; in Unity the field of view and pixel size are properties
        /// of each camera.
        /// </summary>
        public const float fieldOfView = 60, pixelWidth = 480, pixelHeight = 800;

        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>Perspective from the camera's position, looking along +z: z is the depth.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Camera rotation is ignored, unlike in Unity.
            float unit = 2 * p.z * (float)Math.Tan(fieldOfView * Math.PI / 360) / pixelHeight;
            return transform.position + new Vector3((p.x - pixelWidth / 2) * unit, (p.y - pixelHeight / 2) * unit, p.z);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// velocity is a plain value that nothing integrates, unlike in Unity's physics.
        /// </summary>
        public Vector3 velocity;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider { }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial(string name) { this.name = name; }
    }

    public enum LightShadows { None, Hard }

    public class Light : Component
    {
        public LightShadows shadows;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// A trigger stays true here; Unity resets it once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public record struct Vector2(float x, float y)
    {
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public override string ToString() => this == yellow ? "yellow" : this == gray ? "gray" : $"RGBA({r}, {g}, {b}, {a})";
    }
}
