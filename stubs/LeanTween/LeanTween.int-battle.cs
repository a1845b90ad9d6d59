// Stands in for LeanTween's value tween that hands each frame's value to a callback.
using System;
using UnityEngine;

public partial class LeanTween
{
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(from, 0f, 0f), v => callOnUpdate(v.x));
    }
}
