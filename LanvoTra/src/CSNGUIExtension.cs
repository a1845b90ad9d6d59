/*
 * Extension that shows or hides a component's whole GameObject and ignores null.
 */
using UnityEngine;

public static class CSNGUIExtension
{
    public static void Enable(this Component a_Component, bool a_IsActive)
    {
        if (a_Component != null)
            a_Component.gameObject.SetActive(a_IsActive);
    }
}
