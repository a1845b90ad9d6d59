// Stands in for UnityEngine.AsyncOperation, AssetBundleRequest and SceneManagement.SceneManager: loads finish at once; a scene switch happens at the end of a frame.
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation(bool done) { isDone = done; }

        public bool isDone { get; private set; }

        /// <summary>0.9 while a loaded scene waits for activation, as in Unity; 1 when done.</summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>EngineLoop's end of frame: the pending scene comes in once activation is allowed.</summary>
        internal bool TryActivate()
        {
            if (isDone || !allowSceneActivation) return isDone;
            foreach (GameObject go in EngineLoop.s_Objects.ToArray().Where(g => g.transform.parent == null && !g.m_DontDestroyOnLoad))
                EngineLoop.DestroyNow(go);
            return isDone = true;
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) : base(true) { this.asset = asset; }

        public Object asset { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene files are not part of the sources: the new scene brings no objects of its own.
        /// Switching to it destroys every object not kept by DontDestroyOnLoad.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation(false);
            EngineLoop.s_SceneLoads.Add(operation);
            return operation;
        }
    }
}
