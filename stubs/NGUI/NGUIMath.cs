// Stands in for NGUI's NGUIMath: the bounds of widgets.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIMath
{
    /// <summary>The bounds of the enabled widgets under the transform (their pivot-centred size), in its local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        var corners = new List<Vector3>();
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Vector3 c = trans.InverseTransformPoint(w.transform.position);
            corners.Add(c - new Vector3(w.width * 0.5f, w.height * 0.5f, 0f));
            corners.Add(c + new Vector3(w.width * 0.5f, w.height * 0.5f, 0f));
        }
        return Bounds.Around(corners.ToArray());
    }
}
