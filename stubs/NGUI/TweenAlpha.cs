// Stands in for NGUI's TweenAlpha: tweens the alpha of the object's widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * factor;
    }

    /// <summary>Fades the object's widget from its alpha now to the alpha over the duration.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null) tween = go.AddComponent<TweenAlpha>();
        UIWidget w = go.GetComponent<UIWidget>();
        tween.from = w != null ? w.alpha : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.style = Style.Once;
        tween.ResetToBeginning();
        tween.PlayForward();
        if (duration <= 0f)
        {
            tween.tweenFactor = 1f;
            tween.enabled = false;
        }
        return tween;
    }
}
