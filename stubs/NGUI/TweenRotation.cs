// Stands in for NGUI's TweenRotation: tweens the object's local rotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localEulerAngles = from + (to - from) * factor; }
}
