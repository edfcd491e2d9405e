// Stand-in for the Unity engine: the mouse, which the example moves, presses and releases.
namespace UnityEngine;

public static class Input
{
    public static Vector3 mousePosition;
    private static bool _pressed;
    private static bool _released;

    /// <summary>
    /// Only button 0 ever reads as pressed in this stub.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && _pressed;
    public static bool GetMouseButtonUp(int button) => button == 0 && _released;

    public static void Press() => _pressed = true;
    public static void Release() => _released = true;
    internal static void EndFrame() => _pressed = _released = false;
}
