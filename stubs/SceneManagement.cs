// A plain stand-in for the Unity engine's scene manager; scenes themselves are not written.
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
        static string active = "";
        internal static readonly List<GameObject> objects = new List<GameObject>();

        public static Scene GetActiveScene() => new Scene { name = active };

        // Unloads every object of the current scene and makes the named scene active.
        public static void LoadScene(string sceneName)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            active = sceneName;
        }

        // The components of the scene's live, active objects.
        internal static List<T> Active<T>() =>
            objects.Where(o => !o.gone && o.activeSelf).SelectMany(o => o.components).Where(c => !c.destroyed).OfType<T>().ToList();
    }
}
