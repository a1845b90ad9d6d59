/*
 * Holds hexagon size constants and converts grid coordinates to world positions.
 */
using UnityEngine;
using System;

public class CSHexInfo
{
    public static float HexMargin       = 1f;
    public static float HexOuterRadius  = 10f;
    /// <summary>
    /// With outer radius 10 this is sqrt(75), about 8.66, so HexW is about 17.32 and HexH is 20.
    /// These fields are set once when the type loads.
    /// </summary>
    public static float HexInnerRadius  = (float)Math.Sqrt(HexOuterRadius * HexOuterRadius - (HexOuterRadius / 2f) * (HexOuterRadius / 2f));
    public static float HexW            = HexInnerRadius * 2f;
    public static float HexH            = HexOuterRadius * 2f;
    public static float HexHalfW        = HexW / 2f;
    public static float HexHalfH        = HexH / 2f;

    public static Vector3 GetPosition(int a_X, int a_Z)
    {
        Vector3 pos;
        // Each row shifts by half a width and rows sit 15 apart, so (1,2) gives x about 34.64 and
        // z 40.
        pos.x = (a_X + a_Z * 0.5f) * HexW;
        pos.y = 0;
        pos.z = a_Z * (HexHalfH * 1.5f) + HexHalfH;

        return pos;
    }

    public static Vector3 GetCenterPosition(float a_Width, float a_Height)
    {
        Vector3 pos;
        pos.x = a_Width * HexW;
        pos.y = 0;
        pos.z = a_Height * HexH - (HexHalfH / 2f) * (a_Height - 1);

        return pos / 2;
    }
}
