// Stand-in for the Unity engine, with Engine.Frame as its frame loop. No rendering, gravity or collision
// response; colliders are spheres, rotations turn about the vertical axis only, a new parent keeps the local
// position, and each sound that starts is one console line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine;

public class Object
{
    public string name;
    internal virtual bool Gone => false;
    public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Unlike Unity, which copies the whole hierarchy and points references inside it at the
        // copies, this copies only the object's own components, field by field, so children are
        // dropped and references still lead to the original.
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        clone.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
        clone.components.ForEach(c => c.gameObject = clone);
        return clone;
    }

    public static void Destroy(GameObject obj, float t = 0) => obj.removeAt = Engine.now + t;

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    internal double removeAt = double.MaxValue;
    internal bool started;
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public Transform transform { get; }

    bool active = true;
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    internal override bool Gone => !all.Contains(this);
    internal bool Due => removeAt <= Engine.now || transform.parent is not null && transform.parent.gameObject.Due;
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Any component with a method of that name is called, not only MonoBehaviours as in Unity, and
    /// a missing receiver is ignored, where Unity by default logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, value is null ? null : new[] { value });
    }

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    internal override bool Gone => gameObject.Gone;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;

    public Vector3 position
    {
        get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent is null ? value : Quaternion.Euler(0, -parent.rotation.yaw, 0) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent is null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent is null ? value : Quaternion.Euler(0, -parent.rotation.yaw, 0) * value;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 up => rotation * Vector3.up;
    public Transform Find(string name) => GameObject.all.FirstOrDefault(g => ReferenceEquals(g.transform.parent, this) && g.name == name)?.transform;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal float yaw;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { yaw = y };
    public Vector3 eulerAngles => new Vector3(0, (yaw % 360 + 360) % 360, 0);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { yaw = a.yaw + b.yaw };

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        float angle = rotation.yaw * MathF.PI / 180, cos = MathF.Cos(angle), sin = MathF.Sin(angle);
        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    public static float timeScale = 1;
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
}

public class Collider : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    AudioClip playing;

    public bool isPlaying { get; private set; }

    public AudioClip clip { get => playing; set { isPlaying &= ReferenceEquals(value, playing); playing = value; } }

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine($"sound: {playing.name} ({gameObject.name})");
    }

    /// <summary>
    /// Position and volume are ignored here.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine($"sound: {clip.name}");
}

public enum KeyCode { Space, Return, A, D, S, W, LeftArrow, RightArrow, DownArrow, UpArrow }

public static class Input
{
    public static Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new();
    internal static HashSet<KeyCode> held = new(), down = new();

    /// <summary>
    /// Gives -1, 0 or 1 at once, where Unity's GetAxis for keys eases toward that value per the
    /// axis settings.
    /// </summary>
    public static float GetAxis(string axisName) =>
        (held.Contains(axes[axisName].positive) ? 1 : 0) - (held.Contains(axes[axisName].negative) ? 1 : 0);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Engine
{
    internal static double now;

    public static void Frame(float deltaTime, params KeyCode[] held)
    {
        (Input.down, Input.held) = (held.Except(Input.held).ToHashSet(), held.ToHashSet());
        var step = deltaTime * Time.timeScale;
        now += step;
        var objects = GameObject.all.Where(g => g.activeInHierarchy).ToList();
        foreach (var obj in objects.Where(g => !g.started))
        {
            obj.started = true;
            obj.SendMessage("Start");
        }
        foreach (var obj in objects) obj.SendMessage("Update");
        if (step > 0)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * step;
                body.transform.rotation *= Quaternion.Euler(0, body.angularVelocity.y * step * 180 / MathF.PI, 0);
            }
            var colliders = Object.FindObjectsOfType<Collider>();
            // Only the trigger side gets OnTriggerEnter, and it gets it in every frame of the
            // overlap, where Unity sends it to both colliders once on entry.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders)
                    if (!ReferenceEquals(trigger, other)
                        && (trigger.transform.position - other.transform.position).magnitude < trigger.radius + other.radius)
                        trigger.SendMessage("OnTriggerEnter", other);
        }
        GameObject.all.RemoveAll(g => g.Due);
    }
}
