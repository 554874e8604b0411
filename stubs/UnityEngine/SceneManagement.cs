// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). Scenes are not
// written: a load destroys the objects not kept, and the host builds the new scene's objects when
// sceneLoaded is raised. Build indices come from ProjectSettings/EditorBuildSettings.asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static List<string> buildList;
        static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static string pending;

        /// <summary>Raised for the host after a load has taken effect, at the end of the frame.</summary>
        public static event Action<Scene> sceneLoaded;

        static List<string> BuildList => buildList ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"))
            .Select(line => line.Trim())
            .Where(line => line.StartsWith("path:"))
            .Select(line => Path.GetFileNameWithoutExtension(line.Substring(5).Trim()))
            .ToList();

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!BuildList.Contains(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings.");
            pending = sceneName;
        }

        internal static void FinishLoad()
        {
            active = new Scene { name = pending, buildIndex = BuildList.IndexOf(pending) };
            pending = null;
            sceneLoaded?.Invoke(active);
        }

        internal static void Reset()
        {
            active = new Scene { name = "", buildIndex = -1 };
            pending = null;
            sceneLoaded = null;
        }
    }
}
