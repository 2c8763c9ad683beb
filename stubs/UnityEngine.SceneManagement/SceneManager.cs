// Stand-in for the Unity engine: scene loading (the start registers a builder per scene name).
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene, known by its name.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads scenes at the end of the frame: roots not kept are destroyed, then the scene's builder runs.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return EngineHost.RequestScene(sceneName);
        }
    }
}
