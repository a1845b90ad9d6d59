using UnityEngine;

/// <summary>
/// Positions and lengths laid out for the design screen, scaled to the current screen.
/// </summary>
public partial class MainScreenController
{
    public static float GetXLength(float a_Length)
    {
        return a_Length * CurScaleFactorX;
    }

    public static float GetYLength(float a_Length)
    {
        return a_Length * CurScaleFactorY;
    }

    /// <summary>x and y scaled to the current screen; z (the depth) is kept.</summary>
    public Vector3 ResoultionPos(Vector3 a_Pos)
    {
        return new Vector3(a_Pos.x * CurScaleFactorX, a_Pos.y * CurScaleFactorY, a_Pos.z);
    }

    public float ResoultionPosX(float a_PosX)
    {
        return a_PosX * CurScaleFactorX;
    }
}
