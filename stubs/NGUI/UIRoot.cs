// Stands in for NGUI's UIRoot: the top of an NGUI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
