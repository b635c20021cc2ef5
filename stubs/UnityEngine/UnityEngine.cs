// Plain stand-in for the Unity engine: not Unity. Only the objects, components and values that the
// game's scripts and the host example use; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

        /// <summary>
        /// This stub makes a shallow copy that shares the original's component list and is not
        /// added to the scene, unlike Unity, which copies the object with its components and
        /// children into the scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)original.MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this field calls neither OnEnable nor OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                Engine.scripts.Add(script);
                if (activeSelf) Engine.Call(script, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating calls no OnDisable and leaves children running in this stub, unlike Unity,
        /// which calls OnDisable and deactivates the children in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (value)
                foreach (var script in components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
                    Engine.Call(script, "OnEnable");
        }
    }

    /// <summary>A child's position follows its parent's position and its parent's x scale.</summary>
    public class Transform : Component
    {
        Vector3 _local;
        public Transform parent;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Only the parent's x scale counts here; Unity applies the parent's full scale and
            // rotation.
            get => parent == null ? _local
                : parent.position + new Vector3(_local.x * parent.localScale.x, _local.y, _local.z);
            set
            {
                if (parent == null) { _local = value; return; }
                var origin = parent.position;
                _local = new Vector3((value.x - origin.x) / parent.localScale.x, value.y - origin.y, value.z - origin.z);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>
        /// This stub uses a fixed 1/60 s every frame, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    /// <summary>The engine's log goes to standard error, so the host's output stays readable.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
    }

    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) =>
            transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Sprite : Object { }

    public class Collider2D : Behaviour { }

    /// <summary>A box of the given size centred on its transform; any two that overlap send trigger messages.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class CapsuleCollider : Component { }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == "MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
