// Stands in for UnityEngine.SceneManagement and AsyncOperation: scenes have no content, loading one destroys what is not kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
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
        private static readonly List<(string Name, AsyncOperation Operation)> PendingLoads =
            new List<(string, AsyncOperation)>();

        private static string _activeSceneName = "";

        public static Scene GetActiveScene() => new Scene { name = _activeSceneName };

        public static void LoadScene(string sceneName)
        {
            // Everything outside DontDestroyOnLoad belongs to the scene being left.
            foreach (GameObject gameObject in GameObject.World.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.KeptOnLoad)
                    Object.Destroy(gameObject);
            }

            _activeSceneName = sceneName;
        }

        /// <summary>
        /// The load completes at the start of the next frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            PendingLoads.Add((sceneName, operation));
            return operation;
        }

        internal static void FinishPendingLoads()
        {
            var loads = PendingLoads.ToArray();
            PendingLoads.Clear();
            foreach ((string name, AsyncOperation operation) in loads)
            {
                LoadScene(name);
                operation.Complete();
            }
        }

        internal static void Clear()
        {
            PendingLoads.Clear();
            _activeSceneName = "";
        }
    }
}
