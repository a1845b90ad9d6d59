// Stands in for NGUI's UIRoot: the top of an NGUI hierarchy, with the virtual screen size its widgets are laid out in.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>The enabled roots.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualWidth = 1280;
    public int manualHeight = 720;

    /// <summary>The height the UI is laid out in, whatever the screen.</summary>
    public int activeHeight { get { return manualHeight; } }

    private void OnEnable() { list.Add(this); }

    private void OnDisable() { list.Remove(this); }
}
