// Plain stand-ins for Unity's UI Image and scene loading, not Unity: the members that the splash screen calls.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Drops the scene's objects and their coroutines, and restarts the scene's clock.
        public static void LoadScene(string sceneName)
        {
            Engine.scene.ToList().ForEach(Object.Destroy);
            Engine.routines.Clear();
            Engine.clock = 0;
            active.name = sceneName;
        }
    }
}
