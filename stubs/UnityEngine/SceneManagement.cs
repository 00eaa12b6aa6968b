// Stand-in for the Unity engine's scene loading: a builder per build index.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Action[] scenes = { };

    public static void LoadScene(int sceneBuildIndex)
    {
        GameObject.all.Clear();
        scenes[sceneBuildIndex]();
    }
}
