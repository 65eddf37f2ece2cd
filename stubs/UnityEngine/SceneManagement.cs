// Stand-in for the Unity engine's scene manager: the host registers a builder for each scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        internal static Scene s_activeScene;
        internal static string s_sceneToLoad;

        // For the host: what builds the named scene.
        public static void RegisterScene(string name, Action build)
        {
            s_builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return s_activeScene;
        }

        // At the end of the frame; at once when no frame runs.
        public static void LoadScene(string sceneName)
        {
            s_sceneToLoad = sceneName;
            if (!Engine.s_inFrame)
            {
                Engine.LoadScene(sceneName);
            }
        }
    }
}
