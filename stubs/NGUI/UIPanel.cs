// Stands in for NGUI's UIPanel: the clipping panel a scroll view's widgets sit in, drawn in depth order.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
}
