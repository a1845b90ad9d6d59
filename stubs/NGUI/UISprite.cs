// Stands in for NGUI's UISprite: the atlas sprite a widget shows, by name.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}
