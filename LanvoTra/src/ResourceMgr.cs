using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets by resource path; an asset handed over from a bundle (SetCachingAsset) is served
/// from the cache before the Resources folders are searched.
/// </summary>
public partial class ResourceMgr : TSingleton<ResourceMgr>
{
    private const string ATLAS_PATH = "Internal/UI/Atlas/";

    private readonly Dictionary<string, Object> m_DicCache = new Dictionary<string, Object>();

    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SetCachingAsset(string a_Path, Object a_Asset)
    {
        if (a_Asset != null)
        {
            m_DicCache[a_Path] = a_Asset;
        }
    }

    /// <summary>The asset, or null if there is none of that type at the path.</summary>
    public T OnLoad<T>(string a_Path) where T : Object
    {
        Object asset;
        if (m_DicCache.TryGetValue(a_Path, out asset) && asset is T)
        {
            return (T)asset;
        }
        return Resources.Load<T>(a_Path);
    }

    /// <summary>The atlas at the resource path, or null.</summary>
    public UIAtlas GetAtlasByName(string a_Path)
    {
        return OnLoad<UIAtlas>(a_Path);
    }

    /// <summary>Logs where the caller is (a packet that can't be read).</summary>
    public static void WriteStack()
    {
        Debug.LogError(new System.Diagnostics.StackTrace(1, true).ToString());
    }

    /// <summary>A new instance of the asset, or null if there is none.</summary>
    public T OnInstantiate<T>(string a_Path) where T : Object
    {
        T asset = OnLoad<T>(a_Path);
        return asset == null ? null : Object.Instantiate(asset);
    }
}
