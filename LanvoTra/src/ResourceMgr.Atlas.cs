/// <summary>The atlas lookup through the AtlasInfo table.</summary>
public partial class ResourceMgr
{
    /// <summary>The atlas holding the sprite (AtlasInfo's ATLAS_NAME for it), or null.</summary>
    public UIAtlas GetAtlas(string a_SpriteName)
    {
        string atlasName = CSVDataParser.Instance.GetAtlasName(a_SpriteName);
        return string.IsNullOrEmpty(atlasName) ? null : GetAtlasByName(ATLAS_PATH + atlasName);
    }
}
