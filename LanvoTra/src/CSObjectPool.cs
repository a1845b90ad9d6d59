using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed set of copies of one prefab under a parent. PopObject hands out an inactive copy
/// (activated); PushObject (or the copy deactivating itself) puts it back.
/// </summary>
public class CSObjectPool
{
    private List<GameObject> m_Objects = new List<GameObject>();
    private GameObject m_Prefab;
    private Transform m_Parent;

    public void Init(int count, GameObject prefab, Transform parent)
    {
        m_Prefab = prefab;
        m_Parent = parent;
        for (int i = 0; i < count; i++)
            m_Objects.Add(MakeObject());
    }

    private GameObject MakeObject()
    {
        GameObject go = Object.Instantiate(m_Prefab);
        go.transform.parent = m_Parent;
        go.SetActive(false);
        return go;
    }

    /// <summary>An inactive copy, made anew when every copy is in use.</summary>
    public GameObject PopObject()
    {
        GameObject go = m_Objects.Find(o => o != null && !o.activeSelf);
        if (go == null)
        {
            go = MakeObject();
            m_Objects.Add(go);
        }
        go.SetActive(true);
        return go;
    }

    public void PushObject(GameObject go)
    {
        if (go != null)
            go.SetActive(false);
    }

    public int GetActiveCount()
    {
        return m_Objects.FindAll(o => o != null && o.activeSelf).Count;
    }

    public void Reset()
    {
        foreach (GameObject go in m_Objects)
        {
            if (go != null)
                Object.Destroy(go);
        }
        m_Objects.Clear();
    }
}
