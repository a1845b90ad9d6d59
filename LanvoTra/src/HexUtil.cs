using UnityEngine;

/// <summary>
/// Colours as hex text for the formatted-text tags.
/// </summary>
public static class HexUtil
{
    /// <summary>RRGGBBAA, e.g. opaque red is "FF0000FF".</summary>
    public static string ColorToHex(Color a_Color)
    {
        return ToByte(a_Color.r).ToString("X2") + ToByte(a_Color.g).ToString("X2") + ToByte(a_Color.b).ToString("X2") + ToByte(a_Color.a).ToString("X2");
    }

    private static byte ToByte(float a_Value)
    {
        return (byte)System.Math.Round(Mathf.Clamp01(a_Value) * 255f);
    }
}
