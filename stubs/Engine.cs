// Stand-in for Unity's engine services: time, input, scenes, resources, log, plain 2D physics,
// rendering, camera, sound and animation state. It is not the engine: rendering, sound and
// animation only keep state; physics moves bodies and answers overlap queries, nothing more.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        static float m_DeltaTime;
        /// <summary>Scaled frame time; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime { get => inFixedStep ? fixedDeltaTime : m_DeltaTime; internal set => m_DeltaTime = value; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, A, D, E, Q, Z, Tab, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>Reads what the host pressed; a Down or Up holds for the frame in which the state changed.</summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> before = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame()
        {
            down = new HashSet<string>(held.Except(before));
            up = new HashSet<string>(before.Except(held));
            before = new HashSet<string>(held);
        }
        internal static void Reset() { held.Clear(); before.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        /// <summary>
        /// An unknown button name gives false here; Unity throws for a button that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        /// <summary>
        /// Returns the set value at once, and 0 for an unknown axis. Unity smooths keyboard axes
        /// over time and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButton(int button) => held.Contains("Mouse" + button);
    }

    /// <summary>Scene loads and quitting are recorded for the host to read; no scene is loaded.</summary>
    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();
        internal static bool quit;
        public static void LoadLevel(string name) => levels.Add(name);
        public static void Quit() => quit = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> items = new Dictionary<string, Object>();
        public static Object Load(string path) => items.TryGetValue(path, out var o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();
        public static void Log(object message)
        {
            lines.Add(message?.ToString() ?? "Null");
            Console.WriteLine(message);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The enabled colliders, on the mask's layers, that the circle touches.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.objects.Where(o => o.Live && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.Distance(point) <= radius).ToArray();
        }

        /// <summary>One fixed step: gravity and velocity move each body; a falling box body lands on a solid static box.</summary>
        internal static void Step(List<GameObject> live)
        {
            float dt = Time.fixedDeltaTime;
            var floors = live.Where(o => o.GetComponent<Rigidbody2D>() == null)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled && !b.isTrigger).ToList();
            foreach (var go in live)
            {
                var body = go.GetComponent<Rigidbody>();
                if (body != null) body.Step(dt);
                var rb = go.GetComponent<Rigidbody2D>();
                if (rb == null) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                Vector3 next = go.transform.position + (Vector3)(rb.velocity * dt);
                var box = go.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && !box.isTrigger && rb.velocity.y < 0)
                    foreach (var floor in floors)
                    {
                        float bottom = box.Min.y, fall = next.y - go.transform.position.y;
                        bool over = box.Max.x > floor.Min.x && box.Min.x < floor.Max.x;
                        if (over && bottom >= floor.Max.y - 1e-4f && bottom + fall < floor.Max.y)
                        {
                            next.y += floor.Max.y - (bottom + fall);
                            rb.velocity = new Vector2(rb.velocity.x, 0);
                        }
                    }
                go.transform.position = next;
            }
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Every collider other than a box counts as a point at its transform, so
        /// PolygonCollider2D's points are ignored here; Unity tests the collider's shape.
        /// </summary>
        internal virtual float Distance(Vector2 p) => ((Vector2)transform.position - p).magnitude;
    }

    /// <summary>Used by the host to build grounds and bodies.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one, offset;
        Vector2 Half => new Vector2(Math.Abs(size.x * transform.lossyScale.x), Math.Abs(size.y * transform.lossyScale.y)) / 2;
        Vector2 Center => (Vector2)transform.position + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);
        internal Vector2 Min => Center - Half;
        internal Vector2 Max => Center + Half;
        internal override float Distance(Vector2 p)
        {
            float dx = Math.Max(Math.Max(Min.x - p.x, p.x - Max.x), 0), dy = Math.Max(Math.Max(Min.y - p.y, p.y - Max.y), 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    public enum ForceMode { Acceleration }

    public sealed class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        Vector3 torque;
        /// <summary>Torque in the body's own axes; with Acceleration it is added to the angular velocity at the next step.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => this.torque += transform.rotation * torque;
        /// <summary>
        /// Angular velocity here never turns the transform; in Unity it rotates the body.
        /// </summary>
        internal void Step(float dt)
        {
            angularVelocity += torque * dt;
            torque = Vector3.zero;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public sealed class Material : Object
    {
        internal readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0f;
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;
        public Material material { get => m_Material ?? (m_Material = new Material()); set => m_Material = value; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class Sprite : Object
    {
        public Bounds bounds { get; internal set; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1920, pixelHeight = 1080;

        /// <summary>The enabled camera whose object is tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.Live && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic: the screen maps onto a box orthographicSize high around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)pixelWidth / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
                c.y + (position.y / pixelHeight * 2 - 1) * orthographicSize, c.z + position.z);
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is never acted on here; Unity plays the clip when the source wakes.
        /// </summary>
        public bool loop, mute, playOnAwake = true;
        float m_Volume = 1f;
        [NonSerialized] internal bool playing;
        [NonSerialized] internal int plays;
        [NonSerialized] float started;
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp(value, 0f, 1f); }
        /// <summary>True from Play until Stop or, unless looping, until the clip's length has passed.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time - started < clip.length);
        public void Play() { playing = true; started = Time.time; plays++; }
        public void Stop() => playing = false;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds parameters and the current state; the host moves states with Play, as the controller's transitions would.</summary>
    public sealed class Animator : Behaviour
    {
        [NonSerialized] internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] internal readonly HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] string state = "";
        [NonSerialized] float stateStart;
        internal float clipLength = 1f;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        /// <summary>
        /// A trigger stays set until ResetTrigger; in Unity, a transition that uses it clears it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void Play(string stateName) { state = stateName; stateStart = Time.time; }
        /// <summary>normalizedTime counts clip lengths since the state began.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, normalizedTime = (Time.time - stateStart) / clipLength };
    }
}
