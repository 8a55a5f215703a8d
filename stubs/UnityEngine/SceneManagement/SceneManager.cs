// Stand-in for the engine's scene manager: scenes are not written, so a load records the request and, at the end of the frame, unloads or adds scenes by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Holds only a name, unlike Unity's Scene, which also gives a build index, a path, a validity
    /// check and the scene's root objects.
    /// </summary>
    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }

        public bool isLoaded
        {
            get { return sceneName != null && SceneManager.loaded.Contains(sceneName); }
        }
    }

    /// <summary>
    /// Empty here, unlike Unity's AsyncOperation, which reports isDone and progress and has
    /// allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    public static class SceneManager
    {
        internal static readonly List<string> loaded = new List<string>();
        static readonly List<KeyValuePair<string, LoadSceneMode>> requests = new List<KeyValuePair<string, LoadSceneMode>>();
        static string active;

        internal static readonly Scene DontDestroyScene = new Scene { sceneName = "DontDestroyOnLoad" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset(string firstScene)
        {
            loaded.Clear();
            requests.Clear();
            History.Clear();
            sceneLoaded = null;
            loaded.Add(firstScene);
            active = firstScene;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { sceneName = active };
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene { sceneName = loaded.Contains(name) ? name : null };
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            requests.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        internal static readonly List<string> History = new List<string>();

        internal static void ProcessLoads()
        {
            if (requests.Count == 0) return;
            var pending = requests.ToArray();
            requests.Clear();
            foreach (var request in pending)
            {
                History.Add(request.Key);
                if (request.Value == LoadSceneMode.Single)
                {
                    foreach (string name in loaded.ToArray()) Engine.UnloadScene(name);
                    loaded.Clear();
                    active = request.Key;
                }
                if (!loaded.Contains(request.Key)) loaded.Add(request.Key);
                sceneLoaded?.Invoke(new Scene { sceneName = request.Key }, request.Value);
            }
        }
    }
}
