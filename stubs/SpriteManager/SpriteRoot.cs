// Stands in for SpriteManager 2's SpriteRoot: the base of its sprites, a quad of a size, anchored and wound one way.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    /// <summary>Where the sprite's quad sits against its transform.</summary>
    public enum ANCHOR_METHOD { UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, TEXTURE_OFFSET }

    /// <summary>The order of the quad's corners: CW shows the sprite mirrored.</summary>
    public enum WINDING_ORDER { CCW, CW }

    public float width;
    public float height;
    public ANCHOR_METHOD anchor = ANCHOR_METHOD.MIDDLE_CENTER;
    public WINDING_ORDER winding = WINDING_ORDER.CCW;

    /// <summary>Scales the sprite's size for the screen's resolution.</summary>
    public void ReSizeForResolution(float scaleX, float scaleY, bool pixelPerfect)
    {
        width *= scaleX;
        height *= scaleY;
    }
}
