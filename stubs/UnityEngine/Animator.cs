// Stand-in for the Unity engine: an animator that stands for a walk clip, which the trigger "Stop" ends.
namespace UnityEngine;

public class Animator : Behaviour
{
    public Vector3 walkVelocity;

    public static int StringToHash(string name) => name.GetHashCode();

    /// <summary>
    /// Triggers other than Stop do nothing in this stub, while Unity sets any trigger on its
    /// controller.
    /// </summary>
    public void SetTrigger(int id)
    {
        if (id == StringToHash("Stop"))
        {
            walkVelocity = Vector3.zero;
        }
    }
}
