// Stands in for UnityEngine.AssetBundle and Caching. Unity's bundle format is not readable here: a bundle
// is a zip archive whose entries are the assets, named by their project path
// ("assets/resources/external/etc/txtdata/item.txt"); every entry loads as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        /// <summary>By project path, in any case.</summary>
        private readonly Dictionary<string, byte[]> m_Assets = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        private AssetBundle() { }

        /// <summary>Null (with an error) when the file is missing or not a bundle, as in Unity.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return LoadFromMemory(File.ReadAllBytes(path));
        }

        internal static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.Name.Length > 0))
                        using (Stream s = entry.Open())
                        {
                            var data = new MemoryStream();
                            s.CopyTo(data);
                            bundle.m_Assets[entry.FullName] = data.ToArray();
                        }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The data is not an asset bundle.");
                return null;
            }
        }

        /// <summary>The assets' paths in lower case, as Unity lists them.</summary>
        public string[] GetAllAssetNames() { return m_Assets.Keys.Select(name => name.ToLowerInvariant()).ToArray(); }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return m_Assets.Keys.Select(name => Load(name, typeof(T))).OfType<T>().ToArray();
        }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type)
        {
            return new AssetBundleRequest(Load(name, type));
        }

        /// <summary>The asset, named by its file name as Unity names assets; null when absent or of another type.</summary>
        private Object Load(string name, Type type)
        {
            if (!m_Assets.TryGetValue(name, out byte[] data) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(data) { name = Path.GetFileNameWithoutExtension(name) };
        }
    }

    /// <summary>The downloads of this run, by URL and version (nothing is kept on disk).</summary>
    public static class Caching
    {
        private static readonly Dictionary<(string, int), byte[]> s_Cache = new Dictionary<(string, int), byte[]>();

        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version)
        {
            lock (s_Cache) return s_Cache.ContainsKey((url, version));
        }

        internal static async Task<byte[]> Load(string url, int version, Func<Task<byte[]>> download)
        {
            lock (s_Cache)
                if (s_Cache.TryGetValue((url, version), out byte[] cached)) return cached;
            byte[] data = await download();
            lock (s_Cache) s_Cache[(url, version)] = data;
            return data;
        }
    }
}
