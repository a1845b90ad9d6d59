// Stands in for LeanTween's LeanTweenType: the ease curves a tween can follow.
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInOutQuad,
    easeOutCubic,
    easeInOutQuart,
    easeInExpo,
    easeOutBounce,
    easeOutExpo,
    easeShake,
    easeSpring,
}
