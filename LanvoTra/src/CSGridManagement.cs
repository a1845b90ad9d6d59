using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Forwards every operation to CSChildManagement unchanged; m_DicChild is never filled here.
/// </summary>
public class CSGridManagement : CSChildManagement
{
    Dictionary<long, CSChild_9701> m_DicChild = new Dictionary<long, CSChild_9701>();

    public override void InitSettings(Transform a_transRoot, string a_PrefabName, List<long> a_listID)
    {
        base.InitSettings(a_transRoot, a_PrefabName, a_listID);
    }

    public override void OnUpdateAll(List<long> a_listID)
    {
        base.OnUpdateAll(a_listID);
    }

    public override void OnUpdate(long a_ID)
    {
        base.OnUpdate(a_ID);
    }

    /// <summary>
    /// 해당한 하위 오브젝트 전부 삭제.
    /// </summary>
    public override void RemoveAll()
    {
        base.RemoveAll();
    }

    /// <summary>
    /// 해당한 하위 오브젝트 하나 삭제.
    /// </summary>
    public override void RemovePrefab(long a_ID)
    {
        base.RemovePrefab(a_ID);
    }

    /// <summary>
    /// 해당한 하위 오브젝트 하나 추가.
    /// </summary>
    public override void AddPrefab(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        base.AddPrefab(a_transRoot, a_PrefabName, a_ID);
    }

    /// <summary>
    /// Create하였던 하위 오브젝트 만들기
    /// </summary>
    protected override void CreateChild(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        base.CreateChild(a_transRoot, a_PrefabName, a_ID);
    }

    protected override IEnumerator SetData(System.Object a_Item, long a_ID)
    {
        return base.SetData(a_Item, a_ID);
    }
}
