/*
 * Builds and tracks cloned child objects under a root, one per long ID, through CS2DAssetManager.
 * Each clone is renamed to its ID and stored in m_dicData. Updates and removals go through that
 * table, and each tracked clone's CSChildItem receives its data calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSChildManagement : MonoBehaviour
{
    protected string    m_PrefabName    = string.Empty;
    protected Dictionary<long, GameObject> m_dicData = new Dictionary<long, GameObject>();

    public virtual void InitSettings(Transform a_transRoot, string a_PrefabName, List<long> a_listID)
    {
        // Earlier children are removed first, by the name they were made with, so the list
        // reflects only a_listID.
        RemoveAll();
        m_PrefabName = a_PrefabName;

        // IDs must be distinct, because a repeated ID makes Dictionary.Add in CreateChild throw.
        for (int i = 0; i < a_listID.Count; ++i)
        {
            CreateChild(a_transRoot, a_PrefabName, a_listID[i]);
        }
    }

    public virtual void OnUpdateAll(List<long> a_listID)
    {
        foreach (long id in a_listID)
        {
            if (m_dicData.ContainsKey(id) == true)
            {
                OnUpdate(id);
            }
        }
    }

    public virtual void OnUpdate(long a_ID)
    {
        if (m_dicData.ContainsKey(a_ID) == true)
        {
            CSChildItem item = m_dicData[a_ID].GetComponent<CSChildItem>();

            if (item != null)
            {
                item.UpdateData(a_ID);
            }
        }
    }

    /// <summary>
    /// 해당한 하위 오브젝트 전부 삭제.
    /// </summary>
    public virtual void RemoveAll()
    {
        // Does nothing while the table is empty. Otherwise it asks the asset manager to destroy
        // clones of the stored prefab name.
        if (m_dicData.Count > 0)
        {
            if (m_PrefabName != string.Empty)
            {
                TSingleton<CS2DAssetManager>.Instance.DestroyClones(m_PrefabName);
            }

            m_dicData.Clear();
        }
    }

    /// <summary>
    /// 해당한 하위 오브젝트 하나 삭제.
    /// </summary>
    public virtual void RemovePrefab(long a_ID)
    {
        if (m_dicData.ContainsKey(a_ID) == true)
        {
            // The clone is identified by its object name, which CreateChild set to the ID string.
            TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_PrefabName, m_dicData[a_ID].name);
            m_dicData.Remove(a_ID);
        }
    }

    /// <summary>
    /// 해당한 하위 오브젝트 하나 추가.
    /// </summary>
    public virtual void AddPrefab(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        /// 해당한 키에 없으면 진행한다.
        if (m_dicData.ContainsKey(a_ID) == false)
        {
            // a_PrefabName is not stored, so later removals still use m_PrefabName.
            CreateChild(a_transRoot, a_PrefabName, a_ID);
        }
    }

    /// <summary>
    /// Create하였던 하위 오브젝트 만들기
    /// </summary>
    protected virtual void CreateChild(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        GameObject obj = TSingleton<CS2DAssetManager>.Instance.OpenClone(a_PrefabName, a_transRoot, Vector3.zero);
        if (obj != null)
        {
            obj.transform.parent = a_transRoot;
            CSChildItem item = obj.GetComponent<CSChildItem>();
            // Only clones that carry CSChildItem are recorded; other clones stay under the root
            // untracked.
            if (item != null)
            {
                // StartCoroutine runs SetData up to its yield at once, so the item gets its data
                // before the object is renamed and recorded.
                StartCoroutine(SetData(item, a_ID));
                obj.name = a_ID.ToString();
                m_dicData.Add(a_ID, obj);
            }
        }
    }

    protected virtual IEnumerator SetData(System.Object a_Item, long a_ID)
    {
        CSChildItem item = (CSChildItem)a_Item;
        if (item != null)
        {
            item.InitSettings();
            item.SetData(a_ID);
        }
        yield return null;
    }
}
