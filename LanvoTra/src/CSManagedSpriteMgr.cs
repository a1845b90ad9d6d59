using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the scene's character sprites from their prefabs and keeps them by group, so a scene
/// can release all of them when it closes. Each sprite's GameObject is named by its key.
/// </summary>
public class CSManagedSpriteMgr
{
    public enum SpriteMGType { SpriteMG_Lobby }

    private static CSManagedSpriteMgr instance = null;
    public static CSManagedSpriteMgr Instance
    {
        get
        {
            if (instance == null)
                instance = new CSManagedSpriteMgr();
            return instance;
        }
    }

    private Dictionary<SpriteMGType, List<GameObject>> m_SpriteH = new Dictionary<SpriteMGType, List<GameObject>>();

    /// <summary>Null when the prefab does not load.</summary>
    public CSObjectSprite MakeSpriteUsingMG(string prefabName, SpriteMGType type, string keyName)
    {
        GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(prefabName);
        if (go == null)
            return null;
        go.name = keyName;
        CSObjectSprite sprite = go.GetComponent<CSObjectSprite>();
        if (sprite == null)
            sprite = go.AddComponent<CSObjectSprite>();
        List<GameObject> list;
        if (!m_SpriteH.TryGetValue(type, out list))
            m_SpriteH[type] = list = new List<GameObject>();
        list.Add(go);
        return sprite;
    }

    public void ReleaseAllSpriteMG()
    {
        foreach (List<GameObject> list in m_SpriteH.Values)
        {
            foreach (GameObject go in list)
            {
                if (go != null)
                    Object.Destroy(go);
            }
        }
        m_SpriteH.Clear();
    }
}
