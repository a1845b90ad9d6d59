// Stands in for NGUI's UIBasicSprite: the base of sprites, with its flip and fill settings.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip { get; set; }

    private float m_FillAmount = 1f;

    /// <summary>How much of a filled sprite shows, 0..1.</summary>
    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Whether a filled sprite fills the other way.</summary>
    public bool invert { get; set; }
}
