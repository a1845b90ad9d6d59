// Stands in for NGUI's UITable: the container that lays its active children out in a table, columns wide and rows down.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int columns;
    public Vector2 padding;

    /// <summary>Places the active children by name order, each cell as large as the widgets under it.</summary>
    public void Reposition()
    {
        var children = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
        children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < children.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], false);
            float w = b.extents.x * 2f + padding.x * 2f, h = b.extents.y * 2f + padding.y * 2f;
            children[i].localPosition = new Vector3(x, y, children[i].localPosition.z);
            rowHeight = Mathf.Max(rowHeight, h);
            x += w;
            if (columns > 0 && (i + 1) % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}
