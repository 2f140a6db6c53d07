// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here: a plain
// replacement for the parts of UnityEngine that src/ calls, plus what a host needs to build a scene
// and run frames (Engine.Step). There is no rendering, sound or physics simulation. Cameras cast
// orthographic rays: 100 pixels to a unit, pixel (0, 0) at the camera's position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>The upper bound is exclusive; Range(0, 0) gives 0.</summary>
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
        /// <summary>Both ends are inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * source.Next() / (int.MaxValue - 1f);
    }

    public static class Time
    {
        public static float deltaTime => 1f / Engine.framesPerSecond;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>The first active object of the loaded scene with that name.</summary>
        public static GameObject Find(string name) => Engine.activeObjects.FirstOrDefault(o => o.name == name);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) Engine.routines.RemoveAll(r => r.owner.gameObject == this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
    }

    /// <summary>Objects have no parents here, so localPosition is the position.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        internal Num.Quaternion rotation = Num.Quaternion.Identity;

        public Vector3 localPosition { get => position; set => position = value; }

        /// <summary>Degrees within 0..360, applied Z, then X, then Y.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var right = Num.Vector3.Transform(Num.Vector3.UnitX, rotation);
                var up = Num.Vector3.Transform(Num.Vector3.UnitY, rotation);
                var forward = Num.Vector3.Transform(Num.Vector3.UnitZ, rotation);
                float x = MathF.Atan2(-forward.Y, MathF.Sqrt(forward.X * forward.X + forward.Z * forward.Z));
                // Lying flat (x at 90 or 270) only Y + Z is known: it is all read as Y.
                if (MathF.Abs(forward.Y) > 0.99999f)
                    return new Vector3(Degrees(x), Degrees(MathF.Atan2(-right.Z, right.X)), 0f);
                return new Vector3(Degrees(x), Degrees(MathF.Atan2(forward.X, forward.Z)), Degrees(MathF.Atan2(right.Y, up.Y)));
            }
            set => rotation = Euler(value);
        }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => rotation = Num.Quaternion.Normalize(rotation * Euler(eulers));

        internal Vector3 Turn(Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, rotation));

        static Num.Quaternion Euler(Vector3 e) =>
            Num.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180f, e.x * MathF.PI / 180f, e.z * MathF.PI / 180f);

        static float Degrees(float radians)
        {
            float d = radians * 180f / MathF.PI % 360f;
            return d + (d < 0f ? 360f : 0f);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            var started = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(started);
            Engine.Run(started);
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.anyInstance).Invoke(this, null));
    }

    public class YieldInstruction
    {
        internal float seconds;
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The left button and the pointer, set by the host; Down and Up hold for one frame.</summary>
    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static void Press() { down = !held; held = true; }
        public static void Release() { up = held; held = false; }
        internal static void EndFrame() => down = up = false;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
    }

    /// <summary>An axis-aligned box of this size around the object's position.</summary>
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Camera : Component
    {
        public static Camera main => Engine.activeObjects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pixel) =>
            new Ray(transform.position + transform.Turn(new Vector3(pixel.x / 100f, pixel.y / 100f, 0f)), transform.Turn(Vector3.forward));
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var hits = RaycastAll(ray, maxDistance);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every box that the ray enters within the distance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            var o = ray.origin.N; var d = ray.direction.N;
            foreach (var box in Engine.activeObjects.SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                float near = 0f, far = maxDistance;
                var min = (box.transform.position - box.size * 0.5f).N; var max = (box.transform.position + box.size * 0.5f).N;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (MathF.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) near = far + 1f;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far)
                    hits.Add(new RaycastHit { transform = box.transform, point = Vector3.From(o + d * near), distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    /// <summary>Records the forces put on it; nothing moves.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 force, torque;
        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
        public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
    }

    /// <summary>A blank placeholder: a name and a length in seconds, no sound data.</summary>
    public class AudioClip
    {
        public string name;
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Prints a line for each clip it plays.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        float level = 1f;
        double playedAt;
        bool playing;

        public float volume { get => level; set => level = Mathf.Clamp(value, 0f, 1f); }
        public bool isPlaying => playing && clip != null && Engine.clock - playedAt < clip.length / pitch;

        public void Play()
        {
            playing = true;
            playedAt = Engine.clock;
            Console.WriteLine($"{name} plays {clip?.name}");
        }

        public void Stop() => playing = false;
    }

    /// <summary>
    /// The host's side: scenes by build index, and the frame step at 60 frames a second, which
    /// calls Awake, then Start, then FixedUpdate and Update on the components of active objects,
    /// resumes coroutines that are due, and loads a scene asked for during the frame.
    /// </summary>
    public static class Engine
    {
        public const int framesPerSecond = 60;
        internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static double clock;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int sceneToLoad = -1;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        public static IEnumerable<GameObject> activeObjects => objects.Where(o => o.activeSelf);

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Step()
        {
            clock += 1.0 / framesPerSecond;
            var live = activeObjects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var c in live) if (awoken.Add(c)) Call(c, "Awake");
            foreach (var c in live) if (started.Add(c)) Call(c, "Start");
            foreach (var c in live) Call(c, "FixedUpdate");
            foreach (var c in live) Call(c, "Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && clock >= r.due - 1e-6) Run(r);
            Input.EndFrame();
            if (sceneToLoad < 0) return;
            objects.Clear();
            routines.Clear();
            awoken.Clear();
            started.Clear();
            int index = sceneToLoad;
            sceneToLoad = -1;
            scenes[index]();
        }

        /// <summary>Runs a coroutine to its next yield; null waits for the next frame.</summary>
        internal static void Run(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.due = clock + Math.Max((r.body.Current as YieldInstruction)?.seconds ?? 0f, 1e-5);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Call(Component c, string method)
        {
            var key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out var found))
                methods[key] = found = key.Item1.GetMethod(method, anyInstance, Type.EmptyTypes);
            if (c.gameObject.activeSelf) found?.Invoke(c, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        /// <summary>What the scene wires to the button.</summary>
        public Action onClick;

        /// <summary>A click reaches onClick only while the button is active and interactable.</summary>
        public void Click()
        {
            if (gameObject.activeSelf && interactable) onClick?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame; static fields stay.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
