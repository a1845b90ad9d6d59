using UnityEngine;

public class MiniMapHelper {
    /// <summary>
    /// 평균 길이를 구해줍니다.
    /// </summary>
    /// <param name="CeilingValue">2d 기준 전체 맵에서 임의의 위치의 가장 최앞단의 값입니다.</param>
    /// <param name="MinimumValue">2d 기준 전체 맵에서 임의의 위치의 가장 최손단의 값입니다.</param>
    /// <returns>길이 값을 반환합니다.</returns>
    public static float CalculationLength(float CeilingValue, float MinimumValue)
    {
        return Mathf.Abs(CeilingValue) + Mathf.Abs(MinimumValue);
    }
    /// <summary>
    /// 기준 길이 값을 구해줍니다. 
    /// </summary>
    /// <param name="CeilingValue">2d 기준 전체 맵에서 임의의 위치의 가장 최앞단의 값입니다.</param>
    /// <param name="MinimumValue">2d 기준 전체 맵에서 임의의 위치의 가장 최손단의 값입니다.</param>
    /// <returns>
    /// 길이의 기준 값을 반환합니다.
    /// 평균 길이의 값을 2로 나누어 구해집니다.
    /// </returns>
    public static float CalculationStandard(float CeilingValue, float MinimumValue)
    {
        return CalculationLength(CeilingValue, MinimumValue) / 2.0f;
    }

    /// <summary>
    /// Gives the offset of the map's middle from zero. Ceiling 60 and minimum -40 give length 100,
    /// standard 50 and adjustment 10.
    /// </summary>
    public static float CalculationAdjustment(float CeilingValue, float MinimumValue)
    {
        return Mathf.Abs(CeilingValue) - Mathf.Abs(CalculationStandard(CeilingValue, MinimumValue));
    }

    /// <summary>
    /// Centres pos on the map's middle, then scales it to pixels. With 200 pixels and the map
    /// above, pos 60 gives 50 * 2 = 100. The int cast truncates toward zero.
    /// </summary>
    public static int GetMinimapPosition(int map2dLength, float CeilingValue, float MinimumValue, float pos)
    {
        int zeroAndPlus = (0 <= CeilingValue) ? 1 : -1;
        float temp_Value = pos - (CalculationAdjustment(CeilingValue, MinimumValue) * zeroAndPlus);
        float AverageLength = CalculationLength(CeilingValue, MinimumValue);
        float temp_Ratio = map2dLength / AverageLength;
        return (int)(temp_Value * temp_Ratio);
    }
}
