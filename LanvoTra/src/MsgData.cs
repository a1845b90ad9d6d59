using UnityEngine;

/// <summary>A floating message of the s6_1 layer: its text, where it starts, how far it drifts, and its timing in seconds.</summary>
public class MsgData
{
    public string text;
    public Vector3 pos;
    public Vector3 move;
    public float time;
    public float fadeTime;
    public float delay;
}
