// Stand-in for the Unity engine: objects, components, a clock and a frame loop, just enough for
// the mod to run outside the game. No physics, rendering, scenes or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        public string name;
        bool destroyed;

        public Object() { live.Add(this); }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject gameObject) return (T)(Object)Instantiate(gameObject, null);
            var copy = (T)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            live.Add(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) => original.Copy(parent, original.name + "(Clone)");

        /// <summary>
        /// The object is destroyed at once here, unlike Unity, which delays the destruction to the
        /// end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            live.Remove(obj);
            obj.OnDestroy();
        }

        internal virtual void OnDestroy() { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        /// <summary>
        /// Activating an object here runs no Awake or OnEnable, unlike Unity, which calls them when
        /// an object becomes active.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy) (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included here, unlike Unity, whose GetComponentsInChildren skips
        /// inactive objects by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Copies the whole hierarchy, each component field by field, as Unity's Instantiate does.
        internal GameObject Copy(Transform parent, string copyName)
        {
            var copy = new GameObject(copyName) { activeSelf = activeSelf };
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                // Fields are copied as they are, so references to objects inside the hierarchy
                // still point at the original's objects, unlike Unity, which remaps them to the
                // copy; no Awake runs on copies either, unlike Unity.
                Component target = copy.Attach(component.GetType());
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(target, field.GetValue(component));
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, child.gameObject.name);
            copy.transform.SetParent(parent);
            return copy;
        }

        internal override void OnDestroy()
        {
            transform.SetParent(null);
            Destroy(transform);
            foreach (Component component in components) Destroy(component);
            foreach (Transform child in transform.children.ToArray()) Destroy(child.gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();
        bool started;

        // Runs the routine at once up to its first yield; the frame loop resumes it later.
        public void StartCoroutine_Auto(IEnumerator routine) => Advance(routine);

        void Advance(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        internal void Call(string method) =>
            ((Action)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.CreateDelegate(typeof(Action), this))?.Invoke();

        internal void Frame()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            if (this) Call("Update");
        }

        internal void Resume()
        {
            foreach (var routine in routines.ToArray())
            {
                // A wait is over once the clock has run its length, give or take float rounding.
                if (!this || Time.time + 1e-4f < routine.Value) continue;
                routines.Remove(routine);
                Advance(routine.Key);
            }
        }
    }

    // The engine's part: each call is one frame of the given length.
    public static class Loop
    {
        public static void Step(float seconds)
        {
            Time.time += seconds;
            MonoBehaviour[] behaviours = Resources.FindObjectsOfTypeAll<MonoBehaviour>().Where(behaviour => behaviour.gameObject.activeInHierarchy).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour) behaviour.Frame();
            foreach (MonoBehaviour behaviour in behaviours) behaviour.Resume();
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// System.Random gives other numbers for a seed than Unity's generator, so a seed here does
        /// not reproduce the same draws in the game.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int RandomRange(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.live.OfType<T>().ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Only lets a using line of the mod compile.
    public class GraphicsBuffer { }
}

// Namespaces that the mod imports and uses nothing from.
namespace UnityEngine.UI { public class Image { } }
namespace UnityEngine.Video { public class Placeholder { } }
namespace UnityEngine.Rendering { public class Placeholder { } }
