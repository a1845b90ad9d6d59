using System.IO;
using UnityEngine;

/// <summary>Loads assets from the Resources folders and finds asset bundles shipped beside the game data.</summary>
public class CSResourceManager : TSingleton<CSResourceManager>
{
    private const string StreamingAssetsFolder = "StreamingAssets";

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Null when there is no such asset.</summary>
    public T OnLoad<T>(string path) where T : Object
    {
        return string.IsNullOrEmpty(path) ? null : Resources.Load<T>(path);
    }

    public string GetStreamingAssetPath(string bundleName)
    {
        return Path.Combine(Application.dataPath, StreamingAssetsFolder, bundleName);
    }
}
