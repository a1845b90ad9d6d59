// Stands in for NGUI's UIPlayTween: plays the tweens of a target object and its children.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    /// <summary>The object whose tweens play; this one when not set.</summary>
    public GameObject tweenTarget;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tween in go.GetComponentsInChildren<UITweener>(true)) tween.Play(forward);
    }
}
