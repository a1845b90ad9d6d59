// Stands in for UnityEngine.Resources: loading assets by path under a Resources folder.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Serves Load(path, type); nothing is there unless a host sets it.</summary>
        public static Func<string, Type, Object> Loader;

        public static T Load<T>(string path) where T : Object { return Loader?.Invoke(path, typeof(T)) as T; }

        /// <summary>Nothing here holds memory an unused asset could give back: done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
    }
}
