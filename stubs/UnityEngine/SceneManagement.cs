// Stand-in for Unity's SceneManagement: scenes are built by code that the start registers under their names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene = string.Empty;
        private static string pendingScene;

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        // The scene is loaded at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        internal static void Reset()
        {
            activeScene = string.Empty;
            pendingScene = null;
        }

        internal static void RunPendingLoad()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            Engine.objects.Where(item => item.transform.parent is null && !item.keptOnLoad).ToList().ForEach(Engine.DestroyNow);
            activeScene = sceneName;
            // A name that was never registered throws here, while Unity logs an error and loads
            // nothing.
            builders[sceneName]();
        }
    }
}
