// Stands in for NGUI's UILabel: the text a label shows.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}
