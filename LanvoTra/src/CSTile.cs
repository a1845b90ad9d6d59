using UnityEngine;

/// <summary>
/// Plain data for one map tile.
/// </summary>
public class CSTile
{
    public CSEnum.MAP.TILE_TYPE         m_TileType;
    public long                         m_IndexX;
    public long                         m_IndexY;
    public long                         m_IndexZ;
    public long                         m_TileGroup;
    public long                         m_TilePoint;
    public long[]                       m_TileAround;    // 0 : 위위    1 : 대각선위 오른쪽    2 : 대각선아래 오른쪽  3 : 아래  4 : 대각선아래 왼쪽     5 : 대각선위 왼쪽
}
