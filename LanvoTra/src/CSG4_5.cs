using UnityEngine;

/// <summary>
/// Item remodel window: the option chosen in its option grid.
/// </summary>
public class CSG4_5 : UIManager2
{
    public Transform GetSelectOptionControl()
    {
        Transform grid = GetUIGameObject("g4_5_1_2_6_2_Grid");
        if (grid != null)
        {
            foreach (UIToggle toggle in grid.GetComponentsInChildren<UIToggle>())
            {
                if (toggle.value)
                {
                    return toggle.transform;
                }
            }
        }
        return null;
    }
}
