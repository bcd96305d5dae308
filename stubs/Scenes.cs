// Stand-in for Unity's scene loading (UnityEngine.SceneManagement, UnityEngine.Events): the host
// registers a builder for each scene name in place of the editor's scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != null;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        /// <summary>The host's scenes: a builder makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        /// <summary>Completes at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && g.scene != Engine.KeptScene).ToList())
                Engine.Remove(g);
            active = new Scene { name = sceneName };
            builders[sceneName]();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
