using System.Collections.Generic;

/// <summary>
/// Commander sale window: the commanders ticked in its grid.
/// </summary>
public class CSG3_4 : UIManager2
{
    public List<long> GetSelectGridCMDUIDList()
    {
        List<long> list = new List<long>();
        foreach (UIToggle toggle in GetComponentsInChildren<UIToggle>())
        {
            UIContents row = toggle.GetComponent<UIContents>();
            if (toggle.value && row != null)
            {
                list.Add(row.GetKeyValue());
            }
        }
        return list;
    }
}
