// Plain stand-in for the Unity engine: not Unity. The frame loop, the keyboard, trigger boxes and
// scene loads that the game's scripts rely on, and the one entry that the host drives them through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Q, E, A, D, W, S, LeftShift, LeftControl, LeftAlt, UpArrow, DownArrow, LeftArrow, RightArrow, Return }

    /// <summary>The keys that the host holds in this frame, with Unity's default buttons and axes.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        static readonly Dictionary<string, KeyCode> Buttons = new Dictionary<string, KeyCode>
        {
            ["Fire1"] = KeyCode.LeftControl,
            ["Fire2"] = KeyCode.LeftAlt,
        };

        // Negative keys, then positive keys.
        static readonly Dictionary<string, KeyCode[]> Axes = new Dictionary<string, KeyCode[]>
        {
            ["Horizontal"] = new[] { KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow },
            ["Vertical"] = new[] { KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow },
        };

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetButton(string buttonName) => GetKey(Buttons[buttonName]);
        public static bool GetButtonDown(string buttonName) => GetKeyDown(Buttons[buttonName]);

        public static float GetAxisRaw(string axisName)
        {
            var keys = Axes[axisName];
            return (GetKey(keys[2]) || GetKey(keys[3]) ? 1f : 0f) - (GetKey(keys[0]) || GetKey(keys[1]) ? 1f : 0f);
        }
    }

    /// <summary>
    /// The host's entry: it registers a builder for each scene by name, loads one, and runs frames
    /// with the keys held. A frame calls Start, then sends the trigger messages, then calls Update.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string pending;
        static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        static List<(Collider2D, Collider2D)> _touching = new List<(Collider2D, Collider2D)>();

        public static string Scene { get; private set; }

        public static void Register(string scene, Action build) => Builders[scene] = build;

        /// <summary>Every object goes, and the scene's builder makes the new ones.</summary>
        public static void Load(string scene)
        {
            if (!Builders.TryGetValue(scene, out var build))
                throw new ArgumentException($"No builder is registered for scene '{scene}'.");
            objects.Clear();
            scripts.Clear();
            destroyed.Clear();
            _touching.Clear();
            pending = null;
            Scene = scene;
            build();
        }

        public static void Frame(params KeyCode[] keys)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            foreach (var script in scripts.ToList())
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            Physics();
            foreach (var script in scripts.ToList())
                if (script.started && Runs(script)) Call(script, "Update");

            foreach (var gone in destroyed.OfType<GameObject>())
            {
                objects.Remove(gone);
                scripts.RemoveAll(s => s.gameObject == gone);
            }
            destroyed.Clear();
            if (pending != null) Load(pending);
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeSelf;

        static void Physics()
        {
            var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            var touching = new List<(Collider2D, Collider2D)>();
            for (var i = 0; i < boxes.Count; i++)
                for (var j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        touching.Add((boxes[i], boxes[j]));
            foreach (var pair in _touching.Except(touching).ToList()) Send("OnTriggerExit2D", pair);
            foreach (var pair in touching)
                Send(_touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
            _touching = touching;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Mathf.Abs(p.x - q.x) * 2f < a.size.x + b.size.x && Mathf.Abs(p.y - q.y) * 2f < a.size.y + b.size.y;
        }

        // Each message goes, with the other collider, to every script on both objects, enabled or not.
        static void Send(string message, (Collider2D a, Collider2D b) pair)
        {
            foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, message, pair.b);
            foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, message, pair.a);
        }

        // The scripts' message methods are private, so they are found by name.
        internal static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
