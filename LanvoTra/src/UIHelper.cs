using UnityEngine;

/// <summary>Finds controls inside a clone (a grid row, an icon) by name.</summary>
public static class UIHelper
{
    /// <summary>The first object named a_Name under a_Root (hidden ones included), or null.</summary>
    public static GameObject GetGameObjectInChilds(GameObject a_Root, string a_Name)
    {
        if (a_Root == null)
        {
            return null;
        }
        foreach (Transform t in a_Root.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == a_Name)
            {
                return t.gameObject;
            }
        }
        return null;
    }
}
