// Stands in for NGUI's UIAtlas: the texture atlas a UISprite draws its sprite from, loaded as an asset, with its sprites' sizes.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    /// <summary>The pixel size of each sprite of the atlas, by name.</summary>
    public Dictionary<string, Vector2> spriteSizes = new Dictionary<string, Vector2>();
}
