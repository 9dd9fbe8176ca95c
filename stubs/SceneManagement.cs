// Stand-in for Unity's scene manager. The host registers each scene by name with the code that builds
// it, as a build's scene list does; a load happens at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>Host-side: registers a scene that LoadScene can load.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Host.Clear();
            scenes[name]();
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
        }
    }
}
