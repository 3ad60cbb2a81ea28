// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: scenes are builders registered by the host (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> _pending = new List<KeyValuePair<string, AsyncOperation>>();

        public static void RegisterScene(string name, Action build)
        {
            _builders[name] = build;
        }

        // as Unity's, the scene loads in the next frame
        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        static void Build(string sceneName)
        {
            // An unregistered name throws here, when the queued load runs, not at the LoadScene
            // call; Unity logs an error instead of throwing.
            if (!_builders.TryGetValue(sceneName, out Action build))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            foreach (Transform root in EngineLoop._roots.ToArray())
            {
                if (!root._gameObject._dontDestroy)
                    EngineLoop.DestroyNow(root._gameObject);
            }
            Lifecycle._suspend++;
            try
            {
                build();
            }
            finally
            {
                Lifecycle._suspend--;
            }
            foreach (Transform root in EngineLoop._roots.ToArray())
                Lifecycle.Refresh(root._gameObject);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            _pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void RunPending()
        {
            KeyValuePair<string, AsyncOperation>[] list = _pending.ToArray();
            _pending.Clear();
            foreach (KeyValuePair<string, AsyncOperation> kv in list)
            {
                Build(kv.Key);
                kv.Value.isDone = true;
            }
        }

        internal static void Clear()
        {
            _builders.Clear();
            _pending.Clear();
        }
    }
}
