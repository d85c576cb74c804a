// A plain stand-in for the Unity engine, which can't run here.
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y;
    public Vector3(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector3 left => new(-1, 0);
    public static Vector3 right => new(1, 0);
}

public struct Quaternion { }

/// <summary>
/// Time.time is writable here and moves only in Physics.Simulate, while Unity's is read-only.
/// </summary>
public static class Time { public static float time; }

public struct RaycastHit { public Transform transform; }

public class Object
{
    internal static List<GameObject> scene = new();

    public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject { tag = original.gameObject.tag };
        foreach (var component in original.gameObject.components.Skip(1))
            copy.Add((Component)component.MemberwiseClone());
        copy.transform.position = position;
        return copy.transform;
    }

    /// <summary>
    /// Removes the object at once, while Unity's Destroy waits until the end of the frame.
    /// </summary>
    public static void Destroy(GameObject gameObject) => scene.Remove(gameObject);

    public static T[] FindObjectsOfType<T>() => scene.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string tag;
    internal bool started;
    internal List<Component> components = new();
    public Transform transform => (Transform)components[0];

    public GameObject(params Type[] components)
    {
        foreach (var type in components.Prepend(typeof(Transform)))
            Add((Component)Activator.CreateInstance(type));
        scene.Add(this);
    }

    internal void Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, params object[] value)
    {
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component { }

public class Collider : Component { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    List<Transform> children = new();
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Only appends to the parent's child list, so the child keeps no parent link and Instantiate
    /// copies no children, unlike Unity.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class SpriteRenderer : Component { public bool flipX, flipY; }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class AudioClip : Object { }

public static class Physics
{
    // Colliders are unit squares; a ray passes the one it starts in.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo.transform = Object.FindObjectsOfType<Collider>()
            .Select(c => (c.transform, near: (c.transform.position.x - origin.x) * direction.x - 0.5f))
            .Where(h => h.near >= 0 && h.near <= maxDistance && Math.Abs(h.transform.position.y - origin.y) < 0.5f)
            .OrderBy(h => h.near).FirstOrDefault().transform;
        return hitInfo.transform != null;
    }

    /// <summary>
    /// Also starts new objects and calls FixedUpdate on each step, which Unity's Physics.Simulate
    /// does not do.
    /// </summary>
    public static void Simulate(float step)
    {
        foreach (var g in Object.scene.Where(g => !g.started).ToList())
        {
            g.started = true;
            g.SendMessage("Start");
        }
        Time.time += step;
        foreach (var g in Object.scene.ToList())
            g.SendMessage("FixedUpdate");
    }
}
