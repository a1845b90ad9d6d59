// Stands in for NGUI's UIWidget: the base of what NGUI draws (labels, sprites, textures): colour, alpha, size, depth, pivot.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color { get; set; } = Color.white;

    /// <summary>The alpha of the widget's colour.</summary>
    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public Pivot pivot { get; set; } = Pivot.Center;

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Anchors are not kept here: the widget stays where it is.</summary>
    public void UpdateAnchors() { }
}
