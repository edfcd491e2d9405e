// Stand-in for the Unity engine: the player's frame, with a fixed time step. A body that strikes a box stops there.
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public const int FramesPerSecond = 60;
    private const float DeltaTime = 1f / FramesPerSecond;
    internal static readonly List<GameObject> _objects = new();
    private static readonly List<(GameObject obj, int frame)> _destroys = new();
    private static HashSet<(BoxCollider, BoxCollider)> _touching = new();
    private static int _frame;

    internal static IEnumerable<GameObject> Live => _objects.Where(o => o.activeSelf);

    public static void Frame()
    {
        var scripts = Enabled<MonoBehaviour>().ToList();
        foreach (var script in scripts.Where(s => !s._started))
        {
            script._started = true;
            Send(script, "Start");
        }
        foreach (var script in scripts)
        {
            Send(script, "Update");
        }
        foreach (var animator in Enabled<Animator>())
        {
            animator.transform.Translate(animator.walkVelocity * DeltaTime);
        }
        foreach (var body in All<Rigidbody>().Where(b => !b.isKinematic))
        {
            if (body.useGravity)
            {
                body.velocity += new Vector3(0, -9.81f, 0) * DeltaTime;
            }
            body.transform.position += body.velocity * DeltaTime;
        }
        Collide();
        foreach (var due in _destroys.Where(d => d.frame <= _frame).ToList())
        {
            _destroys.Remove(due);
            Remove(due.obj);
        }
        _frame++;
        SceneManager.EndFrame();
        Input.EndFrame();
    }

    /// <summary>
    /// The delay is rounded to whole frames, whereas Unity measures it in seconds.
    /// </summary>
    internal static void Destroy(GameObject obj, float t) => _destroys.Add((obj, _frame + (int)MathF.Round(t * FramesPerSecond)));

    internal static void DestroyAll() => _objects.ToList().ForEach(Remove);

    internal static void Send(Component component, string message, params object[] args)
    {
        component.GetType().GetMethod(message, Instance | Public | NonPublic)?.Invoke(component, DoNotWrapExceptions, null, args, null);
    }

    private static IEnumerable<T> All<T>() => Live.SelectMany(o => o._components).OfType<T>();

    private static IEnumerable<T> Enabled<T>() where T : Behaviour => All<T>().Where(b => b.enabled);

    private static void Remove(GameObject obj)
    {
        obj._destroyed = true;
        obj._components.ForEach(c => c._destroyed = true);
        _objects.Remove(obj);
    }

    private static void Collide()
    {
        var boxes = All<BoxCollider>().ToList();
        var touching = boxes.SelectMany((a, i) => boxes.Skip(i + 1).Where(b => Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in touching.Where(p => !_touching.Contains(p) && (Moving(p.a) || Moving(p.b))).ToList())
        {
            Hit(a, b);
            Hit(b, a);
        }
        _touching = touching;
    }

    private static bool Overlap(BoxCollider a, BoxCollider b)
    {
        var (p, q) = (a.transform.position - b.transform.position, a.size + b.size);
        // Boxes are tested as axis-aligned, ignoring rotation, unlike Unity, whose box colliders
        // turn with their transform.
        return Math.Abs(p.x) * 2 < q.x && Math.Abs(p.y) * 2 < q.y && Math.Abs(p.z) * 2 < q.z;
    }

    private static bool Moving(BoxCollider box) => box.GetComponent<Rigidbody>() is { isKinematic: false };

    private static void Hit(BoxCollider box, BoxCollider other)
    {
        if (box.GetComponent<Rigidbody>() is { } body)
        {
            // A hit only zeroes the velocity and leaves the boxes overlapping, where Unity would
            // also push them apart.
            body.velocity = Vector3.zero;
        }
        foreach (var script in box.gameObject._components.OfType<MonoBehaviour>().ToList())
        {
            Send(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }
}
