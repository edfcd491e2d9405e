// Stand-in for the Unity engine: objects and their components. It has no child objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool _destroyed;

    public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy is always active and gets shallow copies of the components, while Unity keeps
        // the original's active state.
        var copy = new GameObject { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var component in original._components.Skip(1))
        {
            copy.Add(component.Clone());
        }
        return copy;
    }

    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

    public static bool operator !=(Object a, Object b) => !(a == b);

    private static bool Alive(Object obj) => obj is not null && !obj._destroyed;
}

public class GameObject : Object
{
    internal readonly List<Component> _components = new();
    public string tag = "Untagged";

    public GameObject()
    {
        transform = Add(new Transform());
        Engine._objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string value) => Engine.Live.Where(o => o.CompareTag(value)).ToArray();

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        _components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// This returns only the object's own components; Unity's version also searches child objects.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject._components.OfType<T>().ToArray();

    internal Component Clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool _started;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    public void Translate(Vector3 translation) => position += rotation * translation;
}
