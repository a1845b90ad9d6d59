// Stands in for NGUI's UISprite: the atlas sprite a widget shows, by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; }

    /// <summary>Takes the sprite's own size from the atlas.</summary>
    public void MakePixelPerfect()
    {
        Vector2 size;
        if (atlas != null && spriteName != null && atlas.spriteSizes.TryGetValue(spriteName, out size))
        {
            width = (int)size.x;
            height = (int)size.y;
        }
    }
}
