// Stand-in for UnityEngine.SceneManagement: the build list and scene loads, built in code by the host.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        readonly int index;

        internal Scene(string name, int buildIndex) { sceneName = name; index = buildIndex; }

        public string name { get { return sceneName ?? ""; } }
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        static string[] buildList = new string[0];
        static Action<string> builder;
        static Scene active = new Scene("", -1);
        static string pending;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>Stand-in only: the scene names in build order, and the code that builds a scene's objects.</summary>
        public static void SetBuildList(string[] names, Action<string> build)
        {
            buildList = (string[])names.Clone();
            builder = build;
        }

        /// <summary>
        /// Stand-in only: loads a scene at once. Destroys every object not kept by DontDestroyOnLoad, makes
        /// the scene active, runs its builder (AddComponent sends no Awake meanwhile), then sends Awake to
        /// every component of every active object in creation order.
        /// </summary>
        public static void LoadSceneNow(string sceneName)
        {
            pending = null;
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                if (!g.destroyed && g.transform.parentT is null && !g.dontDestroyOnLoad) EngineLoop.DestroyNow(g);
            }
            active = new Scene(sceneName, Array.IndexOf(buildList, sceneName));
            EngineLoop.building = true;
            try
            {
                builder?.Invoke(sceneName);
            }
            finally
            {
                EngineLoop.building = false;
            }
            EngineLoop.AwakeAll();
        }

        internal static void RunPendingLoad()
        {
            if (pending != null) LoadSceneNow(pending);
        }

        internal static void ResetState()
        {
            pending = null;
            active = new Scene("", -1);
        }
    }
}
