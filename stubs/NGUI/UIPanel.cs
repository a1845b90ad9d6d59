// Stands in for NGUI's UIPanel: the panel widgets sit in, drawn in depth order; with no clipping it covers the screen.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
    public int sortingOrder { get; set; }

    public float width { get { return Screen.width; } }
    public float height { get { return Screen.height; } }

    /// <summary>Whether the widget's centre lies inside the panel's area.</summary>
    public bool IsVisible(UIWidget w)
    {
        Vector3 p = transform.InverseTransformPoint(w.transform.position);
        return System.Math.Abs(p.x) <= width * 0.5f && System.Math.Abs(p.y) <= height * 0.5f;
    }
}
