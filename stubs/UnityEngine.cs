// Stand-in for the part of the Unity engine's API (UnityEngine) that the scripts in src/ call.
// It is not the engine: no renderer, no real physics, no scenes, no sound. The engine's side
// (the example, the tests) builds objects, sends trigger messages, sets input and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
    // Only gives the namespace that the menu scripts name; nothing in it is called.
    internal class Placeholder { }
}

namespace UnityEngine
{
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    public enum KeyCode { LeftShift, RightShift, UpArrow, DownArrow }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Any index other than 0 or 1 gives z here, unlike Unity, which throws for an index
        /// outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN components here, unlike Unity, whose normalizing gives a
            // zero vector.
            this.direction = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Transform transform;
    }

    public class Object
    {
        public string name;

        // The object leaves the scene at the end of the frame, or of the first frame t seconds on.
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject is removed. Passing a component does nothing here, unlike Unity,
            // which removes that component.
            if (obj is GameObject gameObject) Engine.later.Add((gameObject, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options are ignored, so a message with no receiver logs nothing. Unity logs an
            // error in that case under RequireReceiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => gameObject.SendMessage(methodName, value, options);
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));
        /// <summary>
        /// The angles are simply added and never wrapped into 0 to 360, unlike Unity's eulerAngles.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        // Turns around Z, then X, then Y, as the engine applies Euler angles.
        public Vector3 TransformDirection(Vector3 direction)
        {
            Turn(ref direction.x, ref direction.y, eulerAngles.z);
            Turn(ref direction.y, ref direction.z, eulerAngles.x);
            Turn(ref direction.z, ref direction.x, eulerAngles.y);
            return direction;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            float r = degrees * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r), turned = a * cos - b * sin;
            b = a * sin + b * cos;
            a = turned;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

        // Message methods are found by name, public or not; one that returns IEnumerator runs as a coroutine,
        // save the per-frame ones, which the engine refuses as coroutines and never calls.
        internal void Call(string methodName, object value = null, bool perFrame = false)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (perFrame && method?.ReturnType == typeof(IEnumerator))
            {
                Debug.Log($"Script error ({GetType().Name}): {methodName}() can not be a coroutine.");
                return;
            }
            if (method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
                StartCoroutine(routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider : Component
    {
        // The collider is a box of this size around its transform's position.
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        // No collisions: the transform moves by the whole displacement.
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Canvas : Behaviour { }

    public class AnimationState
    {
        public float speed = 1;
        // The clip's length in seconds; no clips are loaded, so it is 0 unless the engine's side sets it.
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public void Play(string animation) => playing = animation;
        /// <summary>
        /// The fade length is ignored, and a played clip never stops on its own here, unlike in
        /// Unity.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
        /// <summary>
        /// Any name gets a new state here, unlike Unity, which returns null for a clip the
        /// Animation lacks.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // Each clip played, for the engine's side to read.
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == "MainCamera")?.GetComponent<Camera>();

        // No projection: the ray starts at the camera and runs along its forward direction.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here, unlike Unity, which reports the actual window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Physics
    {
        // The nearest collider that the ray crosses; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (var collider in Engine.objects.SelectMany(g => g.components.OfType<Collider>()))
            {
                Vector3 origin = ray.origin, direction = ray.direction, centre = collider.transform.position, size = collider.size;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float low = centre[i] - size[i] / 2, high = centre[i] + size[i] / 2;
                    inside &= origin[i] >= low && origin[i] <= high;
                    if (direction[i] == 0)
                    {
                        if (origin[i] < low || origin[i] > high) far = -1;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { distance = near, collider = collider, transform = collider.transform };
            }
            return hitInfo.collider != null;
        }
    }

    public static class GUI
    {
        public static Color color, backgroundColor;
        static readonly Stack<Rect> groups = new Stack<Rect>();

        // Each box of the frame with its on-screen rect; nothing is drawn.
        public static readonly List<(Rect rect, string text)> boxes = new List<(Rect, string)>();

        public static void BeginGroup(Rect position) => groups.Push(OnScreen(position));
        public static void EndGroup() => groups.Pop();
        public static void Box(Rect position, string text) => boxes.Add((OnScreen(position), text));

        static Rect OnScreen(Rect r)
        {
            var group = groups.Count > 0 ? groups.Peek() : default;
            return new Rect(group.x + r.x, group.y + r.y, r.width, r.height);
        }
    }

    public static class Input
    {
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// An axis gives its set value at once, or 0 if never set. Unity smooths keyboard axes and
        /// throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        // The engine's side: a button press lasts one frame; keys and axes hold until set again.
        public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);
        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void Clear(bool all)
        {
            buttonsDown.Clear();
            if (all) { keys.Clear(); axes.Clear(); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        // Kept in a file beside the program's build output, so a value outlives the run.
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(path);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        // Set by Quit, for the engine's side to read.
        public static bool hasQuit { get; internal set; }

        // Loading a level clears the scene's objects at the end of the frame.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.doomed.UnionWith(Engine.objects);
        }

        public static void Quit() => hasQuit = true;
    }

    // The engine's side: the scene's objects and the frame loop.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        public const float fixedDeltaTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly List<(GameObject gameObject, float at)> later = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static float fixedTimeDue;

        // Runs a coroutine to its next yield; a WaitForSeconds counts game time.
        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = Time.frameCount;
            routines.Add(routine);
        }

        // Steps one frame: Start, FixedUpdate at the fixed step, Update, coroutines, OnGUI.
        public static void Step(float deltaTime = fixedDeltaTime)
        {
            Time.frameCount++;
            Time.time += deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            for (fixedTimeDue += deltaTime; fixedTimeDue > fixedDeltaTime - 1e-4f; fixedTimeDue -= fixedDeltaTime)
            {
                Time.deltaTime = fixedDeltaTime;
                Send("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            Send("Update");
            foreach (var routine in routines.Where(r => r.frame < Time.frameCount && r.resumeAt < Time.time + 1e-4f).ToList())
                Resume(routine);
            GUI.boxes.Clear();
            Send("OnGUI");
            doomed.UnionWith(later.Where(l => l.at < Time.time + 1e-4f).Select(l => l.gameObject));
            later.RemoveAll(l => doomed.Contains(l.gameObject));
            objects.RemoveAll(doomed.Contains);
            routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
            doomed.Clear();
            Input.Clear(false);
        }

        // Empties the scene and the engine's records, as at a new start.
        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            later.Clear();
            routines.Clear();
            fixedTimeDue = 0;
            Input.Clear(true);
            GUI.boxes.Clear();
            Application.loadedLevelName = null;
            Application.hasQuit = false;
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(g => g.activeSelf)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started)) behaviour.Call(message, perFrame: true);
        }
    }
}
