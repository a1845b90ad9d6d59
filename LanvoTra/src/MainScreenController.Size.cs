using UnityEngine;

public partial class MainScreenController
{
    /// <summary>A width and height laid out for the design screen, scaled to the current screen.</summary>
    public void GetSize(float a_Width, float a_Height, out float o_Width, out float o_Height)
    {
        o_Width = a_Width * CurScaleFactorX;
        o_Height = a_Height * CurScaleFactorY;
    }
}
