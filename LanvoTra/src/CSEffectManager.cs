using UnityEngine;

/// <summary>
/// Plays the named effect prefabs (External/Effect/&lt;name&gt;) at a position, under a parent when
/// one is given. The caller owns the returned object and destroys it.
/// </summary>
public class CSEffectManager : TSingleton<CSEffectManager>
{
    private const string EffectPath = "External/Effect/";
    private const string RevivalEffect = "eff_revival";

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Null when the prefab does not load.</summary>
    public GameObject OnPlay(string effectName, Vector3 localPos, Transform parent)
    {
        GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(EffectPath + effectName);
        if (go == null)
            return null;
        if (parent != null)
            go.transform.parent = parent;
        go.transform.localPosition = localPos;
        return go;
    }

    /// <summary>An effect that plays once; it removes itself after a few seconds if the caller does not.</summary>
    public GameObject OnPlayOneShot(string effectName, Vector3 localPos, Transform parent)
    {
        GameObject go = OnPlay(effectName, localPos, parent);
        if (go != null)
            Destroy(go, 3f);
        return go;
    }

    /// <summary>The revival effect over a commander in battle.</summary>
    public void OnPlayRevivalEffect(long cmdID)
    {
        // Battle sprites are named by BattleViewForDesign after their commander.
        GameObject sprite = GameObject.Find("BattleObject_" + cmdID);
        if (sprite != null)
            OnPlayOneShot(RevivalEffect, Vector3.zero, sprite.transform);
    }
}
