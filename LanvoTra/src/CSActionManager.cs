using UnityEngine;

/// <summary>Small object actions the battle effects use.</summary>
public class CSActionManager : TSingleton<CSActionManager>
{
    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Fades the object to the alpha over time seconds after delay (LeanTween runs the fade; the iTween ease names the curve the callers chose).</summary>
    public void ColorToA(GameObject target, float alpha, float time, float delay, iTween.EaseType easeType)
    {
        if (target != null)
            LeanTween.alpha(target, alpha, time).setDelay(delay);
    }
}
