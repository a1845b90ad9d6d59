using UnityEngine;

/// <summary>
/// Lookups in a UI prefab's hierarchy.
/// </summary>
public static class UtilHelper
{
    /// <summary>
    /// The component on the child at the slash-separated path below a_Parent; null when the
    /// child or the component is missing.
    /// </summary>
    public static T Find<T>(Transform a_Parent, string a_Path) where T : Component
    {
        Transform child = a_Parent.Find(a_Path);
        return child != null ? child.GetComponent<T>() : null;
    }
}
