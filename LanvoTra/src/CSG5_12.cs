using UnityEngine;

/// <summary>
/// Tactics effect mark over a commander (clone "g5_12_<ae>_<cmd>"); it flashes when the effect
/// takes place.
/// </summary>
public class CSG5_12 : MonoBehaviour
{
    public void ActResultEffect()
    {
        LeanTween.alpha(gameObject, 1f, 0f);
        LeanTween.alpha(gameObject, 0f, 0.5f);
    }
}
