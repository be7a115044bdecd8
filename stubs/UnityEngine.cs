// A plain stand-in for the Unity engine, not Unity: the members that the level's scripts call, and the
// few that a host needs to drive them (Engine, AddComponent, Find, SendMessage, AddClip, GetBool,
// isPlaying). Nothing is drawn, animated or simulated; rotations are not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's side: the scene's objects, its coroutines and its clock (decimal: 32 frames of 0.1 s make 3.2 s).
public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine, decimal at)> routines = new();
    internal static decimal clock;

    // Calls the message on the enabled scripts of the active objects, as Awake, Start and Update are called.
    public static void Send(string message)
    {
        foreach (GameObject obj in scene.Where(obj => obj.activeSelf).ToList())
            obj.Call(message, null, true);
    }

    // One frame: Update, then the coroutines whose wait has passed resume.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        clock += (decimal)deltaTime;
        Send("Update");
        foreach (var routine in routines.Where(routine => routine.at <= clock).ToList())
        {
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

    /// <summary>
    /// This stub marks the object destroyed at once, while Unity delays destruction until after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject && Engine.scene.Remove(gameObject))
            gameObject.components.ForEach(component => component.destroyed = true);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // This stub copies only the name with (Clone), the tag and the position, ignoring
        // rotation. Unity clones the object with all its components and children.
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        return copy;
    }

    public static T FindObjectOfType<T>() where T : Object => Engine.scene.SelectMany(obj => obj.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(obj => obj.name == name && obj.activeSelf);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A message that no script has is skipped silently here. Unity's default SendMessage logs an
    /// error when there is no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null) => Call(methodName, value, false);

    internal void Call(string methodName, object value, bool enabledOnly)
    {
        foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(script => script.enabled || !enabledOnly).ToList())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // This object's components and those of every object below it through Transform.parent.
    public T[] GetComponentsInChildren<T>() => Engine.scene.Where(obj => IsAbove(obj.transform)).SelectMany(obj => obj.components.OfType<T>()).ToArray();

    bool IsAbove(Transform node) => node != null && (node == transform || IsAbove(node.parent));
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour { public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine); }

public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

public static class Time { public static float deltaTime { get; internal set; } }

public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }

public static class Mathf { public static float Max(params float[] values) => values.Max(); }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public override string ToString() => $"({x}, {y}, {z})";
}

/// <summary>
/// This identity is all zeros, whereas Unity's is (0, 0, 0, 1).
/// </summary>
public struct Quaternion { public static Quaternion identity => new(); }

public struct Bounds
{
    Vector3 min, max;

    public Bounds(Vector3 center, Vector3 size) => (min, max) = (Map(center, size, (c, s) => c - s / 2), Map(center, size, (c, s) => c + s / 2));

    public Vector3 extents => Map(max, min, (high, low) => (high - low) / 2);

    public void Encapsulate(Bounds bounds) => (min, max) = (Map(min, bounds.min, Math.Min), Map(max, bounds.max, Math.Max));

    static Vector3 Map(Vector3 a, Vector3 b, Func<float, float, float> f) => new Vector3(f(a.x, b.x), f(a.y, b.y), f(a.z, b.z));
}

public class Collider : Component { }

public class Material : Object { public Material(string name) => this.name = name; }

// Draws nothing: its bounds are what the host sets.
public class Renderer : Component
{
    public bool enabled = true;
    public Material sharedMaterial;
    public Bounds bounds;
}

public class TrailRenderer : Renderer { }

public class ParticleRenderer : Renderer { }

public class ParticleSystemRenderer : Renderer { }

public class AnimationClip : Object { public float length; }

public class AnimationState
{
    public float speed = 1;
    public float time;
    public float length { get; internal set; }
}

public class Animation : Behaviour
{
    readonly Dictionary<string, AnimationState> states = new();

    public AnimationState this[string name] => states[name];

    public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

    public void Play() { } // nothing is animated: the clip keeps the speed and time that the script set
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new();
    public float speed = 1;

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
