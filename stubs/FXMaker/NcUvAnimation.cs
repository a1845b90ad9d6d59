// Stands in for FXMaker's NcUvAnimation: a texture-sheet animation of an effect, its tiles stepped at a rate from a start offset.
using UnityEngine;

public class NcUvAnimation : MonoBehaviour
{
    /// <summary>The texture offset along x the animation starts from.</summary>
    public float m_fOffsetX;

    /// <summary>When the animation started playing.</summary>
    private float m_fStartTime;

    /// <summary>Plays again from the first tile.</summary>
    public void ResetAnimation() { m_fStartTime = Time.time; }

    private void OnEnable() { ResetAnimation(); }
}
