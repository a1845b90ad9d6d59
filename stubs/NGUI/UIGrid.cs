// Stands in for NGUI's UIGrid: the container that lays its children out in rows.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>Set to have the children laid out again on the next update.</summary>
    public bool repositionNow;

    public float cellWidth = 200f;
}
