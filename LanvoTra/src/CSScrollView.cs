/*
 * Holds a scroll panel and its grid; Init takes the UIPanel on this object and the first UIGrid
 * found on it or its children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSScrollView : MonoBehaviour
{
    public UIPanel ScrollPanel;

    public UIGrid ScrollGrid;

    public IntPtr m_IPtr;

    public void Init()
    {
        this.ScrollPanel = base.transform.GetComponent<UIPanel>();
        this.ScrollGrid = base.transform.GetComponentInChildren<UIGrid>();
    }

    public void SetInfo(List<long> CMDList)
    {
     
    }
}
