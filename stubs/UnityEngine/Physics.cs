// Stand-in for the Unity engine: rigid bodies (mass 1) and box colliders, with no bounce.
namespace UnityEngine;

public enum ForceMode
{
    Impulse
}

public class Rigidbody : Component
{
    public bool useGravity = true;
    public bool isKinematic;
    internal Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class BoxCollider : Component
{
    public Vector3 size;
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}
