using UnityEngine;

/// <summary>On each cell a reuse grid has built: the index of the data the cell shows.</summary>
public class UIReuseScrollViewCell : MonoBehaviour
{
    public int Index;
}
