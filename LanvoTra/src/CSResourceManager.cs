using UnityEngine;

/// <summary>Loads assets from the Resources folders.</summary>
public class CSResourceManager : TSingleton<CSResourceManager>
{
    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Null when there is no such asset.</summary>
    public T OnLoad<T>(string path) where T : Object
    {
        return string.IsNullOrEmpty(path) ? null : Resources.Load<T>(path);
    }
}
