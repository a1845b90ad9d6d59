// Stands in for NGUI's UIPanel: the clipping panel a scroll view's widgets sit in.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
