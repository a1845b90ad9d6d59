// Stands in for NGUI's UIGrid: the container that lays its children out in rows.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
