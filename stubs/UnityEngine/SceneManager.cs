// Stand-in for the Unity engine: scenes are the level builders that the example lists, in build order.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public readonly record struct Scene(int buildIndex);

public static class SceneManager
{
    public static readonly List<Action> scenes = new();
    private static int _active;
    private static int? _pending;

    public static Scene GetActiveScene() => new Scene(_active);

    public static void LoadScene(int buildIndex)
    {
        if (buildIndex < 0 || buildIndex >= scenes.Count)
        {
            Console.WriteLine($"Scene with build index {buildIndex} couldn't be loaded: it is not in the build settings");
            return;
        }
        _pending = buildIndex;
    }

    internal static void EndFrame()
    {
        if (_pending is int next)
        {
            _pending = null;
            // Every object is removed, including any that Unity would keep through
            // DontDestroyOnLoad.
            Engine.DestroyAll();
            _active = next;
            scenes[next]();
        }
    }
}
