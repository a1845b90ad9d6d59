using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the 2D UI's camera and the clones opened from UI prefabs, grouped by prefab name.
/// </summary>
public class CS2DAssetManager : TSingleton<CS2DAssetManager>
{
    /// <summary>The camera that renders the NGUI layer; set up with the UI root.</summary>
    public Camera UICamera2D;

    private Dictionary<string, List<GameObject>> m_dicClones = new Dictionary<string, List<GameObject>>();

    protected override void Awake()
    {
    }

    #region Clones
    /// <summary>
    /// Instantiates the prefab loaded from a_PrefabName under a_Parent at the local position; the
    /// clone is named after the prefab until its user renames it. Null when there is no prefab.
    /// </summary>
    public GameObject OpenClone(string a_PrefabName, Transform a_Parent, Vector3 a_LocalPos)
    {
        GameObject prefab = Resources.Load<GameObject>(a_PrefabName);
        if (prefab == null)
        {
            return null;
        }

        GameObject clone = Object.Instantiate(prefab);
        clone.name = a_PrefabName;
        clone.transform.SetParent(a_Parent, false);
        clone.transform.localPosition = a_LocalPos;

        if (m_dicClones.ContainsKey(a_PrefabName) == false)
        {
            m_dicClones.Add(a_PrefabName, new List<GameObject>());
        }
        m_dicClones[a_PrefabName].Add(clone);
        return clone;
    }

    /// <summary>
    /// Destroys the first clone of the prefab that now has the given name.
    /// </summary>
    public void DestroyClone(string a_PrefabName, string a_CloneName)
    {
        List<GameObject> clones;
        if (m_dicClones.TryGetValue(a_PrefabName, out clones))
        {
            GameObject clone = clones.Find(go => go != null && go.name == a_CloneName);
            if (clone != null)
            {
                clones.Remove(clone);
                Object.Destroy(clone);
            }
        }
    }

    public void DestroyClones(string a_PrefabName)
    {
        List<GameObject> clones;
        if (m_dicClones.TryGetValue(a_PrefabName, out clones))
        {
            foreach (GameObject clone in clones)
            {
                if (clone != null)
                {
                    Object.Destroy(clone);
                }
            }
            m_dicClones.Remove(a_PrefabName);
        }
    }
    #endregion
}
