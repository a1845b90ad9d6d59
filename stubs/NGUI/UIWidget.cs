// Stands in for NGUI's UIWidget: the base of what NGUI draws (labels, sprites, textures), with its alpha.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha { get; set; } = 1f;
}
