using UnityEngine;

/// <summary>
/// Loads game assets by their resource path and makes instances of them.
/// </summary>
public class ResourceMgr : TSingleton<ResourceMgr>
{
    protected override void Awake()
    {
    }

    /// <summary>
    /// A new instance of the asset at a_Path; null when there is no such asset.
    /// </summary>
    public T OnInstantiate<T>(string a_Path) where T : Object
    {
        T asset = Resources.Load<T>(a_Path);
        if (asset == null)
        {
            return null;
        }
        return Object.Instantiate(asset);
    }
}
