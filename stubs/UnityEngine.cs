// A plain stand-in for the Unity engine, not Unity itself: the members that this level's scripts call,
// and the few that a host needs to drive them as the engine does (Engine, AddComponent, SendMessage,
// AddClip, GetBool, isPlaying). Nothing is drawn, animated or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: the loaded scene's objects, its coroutines and its frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, decimal at)> routines = new List<(MonoBehaviour, IEnumerator, decimal)>();

        /// <summary>
        /// Seconds since the scene loaded, kept in decimal so that frames of 0.1 s add up to 3.2 s exactly.
        /// </summary>
        internal static decimal clock;

        /// <summary>
        /// Calls the message on every enabled script of every active object, as Awake, Start and Update are called.
        /// </summary>
        public static void Send(string message)
        {
            foreach (GameObject obj in scene.ToList())
            {
                if (obj.activeSelf)
                    obj.Call(message, null, true);
            }
        }

        /// <summary>
        /// One frame: Update, then the coroutines whose wait has passed resume.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += (decimal)deltaTime;
            Send("Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.at > clock)
                    continue;
                routines.Remove(routine);
                if (routine.owner)
                    Resume(routine.owner, routine.routine);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, clock + (decimal)((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.scene.Remove(gameObject);
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
            }
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.SelectMany(obj => obj.components).OfType<T>().FirstOrDefault();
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
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object's components and those of every object below it through Transform.parent.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            Engine.scene.Where(obj => obj.IsBelow(transform)).SelectMany(obj => obj.components.OfType<T>()).ToArray();

        bool IsBelow(Transform root)
        {
            for (Transform node = transform; node != null; node = node.parent)
            {
                if (node == root)
                    return true;
            }
            return false;
        }

        public void SendMessage(string methodName, object value = null) => Call(methodName, value, false);

        internal void Call(string methodName, object value, bool enabledOnly)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null && (script.enabled || !enabledOnly))
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Max(params float[] values) => values.Max();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Bounds
    {
        Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
            max = new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2);
        }

        public Vector3 extents => new Vector3((max.x - min.x) / 2, (max.y - min.y) / 2, (max.z - min.z) / 2);

        public void Encapsulate(Bounds bounds)
        {
            min = new Vector3(Math.Min(min.x, bounds.min.x), Math.Min(min.y, bounds.min.y), Math.Min(min.z, bounds.min.z));
            max = new Vector3(Math.Max(max.x, bounds.max.x), Math.Max(max.y, bounds.max.y), Math.Max(max.z, bounds.max.z));
        }
    }

    public class Collider : Component
    {
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    /// <summary>
    /// Draws nothing: bounds are what the host sets.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Bounds bounds;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length { get; internal set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states[name];

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

        /// <summary>
        /// Nothing is animated here: the clip keeps the speed and time that the script set.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill;

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Drops the scene's objects and their coroutines, and restarts the scene's clock.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject obj in Engine.scene.ToList())
                Object.Destroy(obj);
            Engine.routines.Clear();
            Engine.clock = 0;
            active.name = sceneName;
        }
    }
}
