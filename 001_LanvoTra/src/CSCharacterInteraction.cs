using UnityEngine;

/// <summary>
/// Put on the lobby's leader sprite: a touch on it (NGUI's OnClick) has the character answer with
/// a motion played once.
/// </summary>
public class CSCharacterInteraction : MonoBehaviour
{
    private const string TOUCH_ANIM = "Damage_01";

    void OnClick()
    {
        CSObjectSprite sprite = GetComponent<CSObjectSprite>();
        if (sprite != null)
        {
            sprite.PlayAnimOnce(TOUCH_ANIM);
        }
    }
}
