using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list whose cells are reused: the first child is the template cell; a cell is made or reused per
/// data, and filled by the window's handlers with the data's key (UIContents' key and parameters).
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
    private UIManager2 m_Manager;
    private GameObject m_Template;
    private readonly List<IReuseCellData> m_DataList = new List<IReuseCellData>();
    private readonly List<GameObject> m_Cells = new List<GameObject>();

    public List<IReuseCellData> DataList { get { return m_DataList; } }

    public bool IsInit() { return m_Template != null; }

    /// <summary>The cells built so far, each with the index of its data.</summary>
    public UIReuseScrollViewCell[] CellListData
    {
        get { return GetComponentsInChildren<UIReuseScrollViewCell>(); }
    }

    /// <summary>Takes the template cell; the cells are filled by a_Manager, or else by the window the grid is in.</summary>
    public void InitData(UIManager2 a_Manager = null)
    {
        m_Manager = a_Manager != null ? a_Manager : GetComponentInParent<UIManager2>();
        if (m_Template == null && transform.childCount > 0)
        {
            m_Template = transform.GetChild(0).gameObject;
            m_Template.SetActive(false);
        }
    }

    /// <summary>Drops the data and hides the cells (destroys them if asked).</summary>
    public void ClearItem(bool a_IsDestroy = false)
    {
        m_DataList.Clear();
        foreach (GameObject cell in m_Cells)
        {
            if (a_IsDestroy)
            {
                cell.transform.SetParent(null, false);
                Destroy(cell);
            }
            else
            {
                cell.SetActive(false);
            }
        }
        if (a_IsDestroy)
        {
            m_Cells.Clear();
        }
    }

    public void AddItem(IReuseCellData a_Data, bool a_IsUpdate = true)
    {
        m_DataList.Add(a_Data);
        if (a_IsUpdate)
        {
            UpdateCellData(m_DataList.Count - 1);
        }
    }

    public IReuseCellData GetCellData(int a_Index)
    {
        return (a_Index >= 0 && a_Index < m_DataList.Count) ? m_DataList[a_Index] : null;
    }

    /// <summary>Shows a cell per data and fills them all; cells left over are hidden.</summary>
    public void UpdateAllCellData()
    {
        for (int i = 0; i < m_DataList.Count; i++)
        {
            UpdateCellData(i);
        }
        for (int i = m_DataList.Count; i < m_Cells.Count; i++)
        {
            m_Cells[i].SetActive(false);
        }
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>Fills the cell of the data at the index again.</summary>
    public void UpdateCellData(int a_Index)
    {
        IReuseCellData data = GetCellData(a_Index);
        if (data == null || m_Template == null)
        {
            return;
        }
        while (m_Cells.Count <= a_Index)
        {
            GameObject cell = (GameObject)Object.Instantiate(m_Template);
            cell.name = m_Template.name;
            cell.transform.SetParent(transform, false);
            m_Cells.Add(cell);
            if (m_Manager != null)
            {
                m_Manager.BindControls(cell);
            }
        }

        GameObject target = m_Cells[a_Index];
        target.SetActive(true);
        UIReuseScrollViewCell cellInfo = target.GetComponent<UIReuseScrollViewCell>();
        (cellInfo != null ? cellInfo : target.AddComponent<UIReuseScrollViewCell>()).Index = a_Index;
        foreach (UIContents contents in target.GetComponentsInChildren<UIContents>(true))
        {
            contents.SetKey(data.GetKeyName(), data.GetKeyValue());
            contents.SetParam(data.GetParamList());
        }
        if (m_Manager != null)
        {
            m_Manager.RefreshChildren(target);
        }
    }

    /// <summary>Scrolls the list so the cell of the data at the index is at its start.</summary>
    public void SetPostion(int a_Index)
    {
        if (a_Index < 0 || a_Index >= m_Cells.Count)
        {
            return;
        }
        UIReuseScrollView view = GetComponentInParent<UIReuseScrollView>();
        if (view != null)
        {
            view.MoveTo(-m_Cells[a_Index].transform.localPosition);
        }
    }
}
