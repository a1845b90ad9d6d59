using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

/// <summary>
/// Sits on a list control (a UIGrid or UITable) whose first child is the template row. The window
/// adds a data per row (AddData), then builds: each row is a clone of the template, and every
/// control of the row carries the row's key, so the window's handlers fill it row by row.
/// </summary>
public class NGUIGridBuilder : MonoBehaviour
{
    /// <summary>Rows per column of the list (set on the view): the rows fill a column, then the next.</summary>
    public int ColumnLimit = 1;

    /// <summary>The width of one row (set on the view), to centre a short list.</summary>
    public float _OneWidth;

    private GameObject m_Template;
    private readonly List<int> m_KeyList = new List<int>();
    private readonly Dictionary<int, SortingData2> m_DicData = new Dictionary<int, SortingData2>();
    private readonly List<GameObject> m_Rows = new List<GameObject>();

    #region Data
    /// <summary>A key added again replaces its data and keeps its place.</summary>
    public void AddData(int a_Key, SortingData2 a_Data)
    {
        if (!m_DicData.ContainsKey(a_Key))
        {
            m_KeyList.Add(a_Key);
        }
        m_DicData[a_Key] = a_Data;
    }

    /// <summary>The same, the key given as a long (a row index).</summary>
    public void AddData(long a_Key, SortingData2 a_Data)
    {
        AddData((int)a_Key, a_Data);
    }

    public bool GetSortData(int a_Key, out SortingData2 a_Data)
    {
        return m_DicData.TryGetValue(a_Key, out a_Data);
    }

    /// <summary>The keys in the order they were added (the rows' order).</summary>
    public List<long> GetKeyList()
    {
        return m_KeyList.ConvertAll(key => (long)key);
    }

    /// <summary>The row's key value, or DEF_INIT_VALUE for an unknown key.</summary>
    public long GetSortData_KeyValue(int a_Key)
    {
        SortingData2 data;
        return GetSortData(a_Key, out data) ? data.KeyValue : CSReadOnly.DEF_INIT_VALUE;
    }

    /// <summary>The row's par1, or DEF_INIT_VALUE for an unknown key.</summary>
    public long GetSortData_Par1(int a_Key)
    {
        SortingData2 data;
        return GetSortData(a_Key, out data) ? data.par1 : CSReadOnly.DEF_INIT_VALUE;
    }
    #endregion

    #region Rows
    /// <summary>Builds the rows still missing for the added data; a row kept from an earlier build
    /// takes the data now at its place, and those past the data are hidden. Then fills them.</summary>
    public void AddMakeTable(UIManager2 a_Manager, bool a_IsReposition = true)
    {
        GameObject template = GetTemplate();
        if (template == null)
        {
            return;
        }

        for (int i = 0; i < m_KeyList.Count; i++)
        {
            bool isNew = i >= m_Rows.Count;
            GameObject row = isNew ? (GameObject)Object.Instantiate(template) : m_Rows[i];
            if (isNew)
            {
                row.name = template.name;
                row.transform.SetParent(transform, false);
                m_Rows.Add(row);
            }
            row.SetActive(true);

            SortingData2 data = m_DicData[m_KeyList[i]];
            foreach (UIContents contents in row.GetComponentsInChildren<UIContents>(true))
            {
                contents.SetKey(data.VarName, data.KeyValue);
            }
            if (isNew)
            {
                a_Manager.BindControls(row);
            }
            a_Manager.RefreshChildren(row);
        }
        for (int i = m_KeyList.Count; i < m_Rows.Count; i++)
        {
            m_Rows[i].SetActive(false);
        }

        if (a_IsReposition)
        {
            Reposition();
        }
    }

    /// <summary>Destroys the rows and builds them again from the data.</summary>
    public void ReMakeTable(UIManager2 a_Manager, bool a_IsReposition = true)
    {
        DestroyRows();
        AddMakeTable(a_Manager, a_IsReposition);
    }

    /// <summary>The column and row of the a_Index-th row of the list (ColumnLimit rows a column).</summary>
    public void IndexToPoint(int a_Index, out int a_Col, out int a_Row)
    {
        int limit = ColumnLimit > 0 ? ColumnLimit : 1;
        a_Col = a_Index / limit;
        a_Row = a_Index % limit;
    }

    /// <summary>Drops the data and destroys the rows.</summary>
    public void ClearAndDestroy(UIManager2 a_Manager)
    {
        InitDataWithoutDelete(a_Manager);
        DestroyRows();
    }

    /// <summary>Drops the data; the rows built so far stay on screen.</summary>
    public void InitDataWithoutDelete(UIManager2 a_Manager)
    {
        m_KeyList.Clear();
        m_DicData.Clear();
    }

    public int GetChildCount() { return m_Rows.Count; }

    public GameObject GetChild(int a_Index)
    {
        return (a_Index >= 0 && a_Index < m_Rows.Count) ? m_Rows[a_Index] : null;
    }

    /// <summary>The row whose data has this key value.</summary>
    public GameObject GetChildByKeyValue(long a_KeyValue)
    {
        for (int i = 0; i < m_Rows.Count && i < m_KeyList.Count; i++)
        {
            if (m_DicData[m_KeyList[i]].KeyValue == a_KeyValue)
            {
                return m_Rows[i];
            }
        }
        return null;
    }

    /// <summary>The first child, kept hidden once the rows are cloned from it.</summary>
    private GameObject GetTemplate()
    {
        if (m_Template == null && transform.childCount > 0)
        {
            m_Template = transform.GetChild(0).gameObject;
            m_Template.SetActive(false);
        }
        return m_Template;
    }

    private void DestroyRows()
    {
        foreach (GameObject row in m_Rows)
        {
            row.transform.SetParent(null, false);
            Destroy(row);
        }
        m_Rows.Clear();
    }

    private void Reposition()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }
    #endregion
}
