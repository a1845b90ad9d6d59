/*
 * Stores a tile's grid x and z indexes and type, hidden in the Inspector.
 */
using UnityEngine;

public class TileType : MonoBehaviour
{
    [HideInInspector]
    public int xPositionInGrid;
    [HideInInspector]
    public int zPositionInGrid;
    [HideInInspector]
    public int tileType;
}
