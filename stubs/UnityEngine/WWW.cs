// Stands in for UnityEngine.WWW, CustomYieldInstruction and WaitWhile. A WWW reads a file:// URL from disk
// or fetches an http(s):// URL from this machine (loopback hosts only) in the background.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A coroutine yielding one waits while keepWaiting holds (it runs as a nested routine).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private readonly Task<byte[]> m_Fetch;
        private AssetBundle m_AssetBundle;

        public WWW(string url) { m_Fetch = Fetch(url); }

        private WWW(Task<byte[]> fetch) { m_Fetch = fetch; }

        /// <summary>Served from Caching when this URL and version were fetched before.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(Caching.Load(url, version, () => Fetch(url)));
        }

        public bool isDone { get { return m_Fetch.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Null while running or after a success.</summary>
        public string error { get { return m_Fetch.IsFaulted ? m_Fetch.Exception.GetBaseException().Message : null; } }

        public byte[] bytes { get { return m_Fetch.IsCompletedSuccessfully ? m_Fetch.Result : new byte[0]; } }

        /// <summary>The fetched bundle; null until done, or when the data is not one.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_Fetch.IsCompletedSuccessfully) m_AssetBundle = AssetBundle.LoadFromMemory(m_Fetch.Result);
                return m_AssetBundle;
            }
        }

        /// <summary>Nothing is held beyond managed memory.</summary>
        public void Dispose() { }

        private static async Task<byte[]> Fetch(string url)
        {
            // A file: URL without "//" names a path beside the program (the shipped content folder).
            if (url.StartsWith("file:") && !url.StartsWith("file://")) return await File.ReadAllBytesAsync(Path.Combine(AppContext.BaseDirectory, url.Substring(5)));
            var uri = new Uri(url);
            if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath);
            if ((uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || !uri.IsLoopback)
                throw new InvalidOperationException("Cannot connect to destination host: only file:// and http:// on this machine are reached.");
            using (HttpResponseMessage response = await s_Http.GetAsync(uri))
            {
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }
    }
}
