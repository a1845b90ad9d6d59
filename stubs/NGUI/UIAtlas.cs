// Stands in for NGUI's UIAtlas: the texture atlas a UISprite draws its sprite from, loaded as an asset.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
