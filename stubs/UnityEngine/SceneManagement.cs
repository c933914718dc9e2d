// Plain stand-in for the Unity engine's UnityEngine.SceneManagement (SceneManager, Scene), written for this project.
// Scenes are registered by the host with a builder; a load replaces the scene's objects at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static readonly List<string> names = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        internal static int activeIndex = -1;

        /// <summary>Host-facing: registers a scene; its build index is the registration order.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            int index = names.IndexOf(name);
            if (index >= 0)
            {
                builders[index] = builder;
                return;
            }
            names.Add(name);
            builders.Add(builder);
        }

        /// <summary>The loaded scene; before any load, a scene with no name and build index -1.</summary>
        public static Scene GetActiveScene()
        {
            return activeIndex < 0 ? new Scene("", -1) : new Scene(names[activeIndex], activeIndex);
        }

        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = names.IndexOf(sceneName);
            if (index < 0)
            {
                NotFound(sceneName);
                return;
            }
            Engine.RequestSceneLoad(index, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= names.Count)
            {
                NotFound("#" + sceneBuildIndex);
                return;
            }
            Engine.RequestSceneLoad(sceneBuildIndex, null);
        }

        /// <summary>As LoadScene; the operation is done once the scene is replaced (a following frame).</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = names.IndexOf(sceneName);
            if (index < 0)
            {
                NotFound(sceneName);
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            Engine.RequestSceneLoad(index, op);
            return op;
        }

        internal static Action Builder(int index) { return builders[index]; }

        static void NotFound(string scene)
        {
            Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been registered.");
        }
    }
}
