/*
 * Tile type that stores three hex coordinates in CSTile's index fields.
 */
using UnityEngine;

public class CSHexTile : CSTile
{
    public void SetHexCoordinates(int a_X, int a_Y, int a_Z)
    {
        m_IndexX    = a_X;
        m_IndexY    = a_Y;
        m_IndexZ    = a_Z;
    }
}
