/*
 * Lets a tile replace itself with a prefab from Grid.tilesToUse. The new tile keeps the old tile's
 * grid coordinates and takes its slot in Grid.grid.
 */
using UnityEngine;

public class ChangeTile : MonoBehaviour
{
    private Grid gridScript;
    private GameObject mapParent;
    private TileType tileTypeScript;

    private void Awake()
    {
        // Finds the map by the tags "Grid" and "GridParent", so those objects must exist when this
        // tile wakes.
        gridScript = GameObject.FindGameObjectWithTag("Grid").GetComponent<Grid>();
        mapParent = GameObject.FindGameObjectWithTag("GridParent");
        tileTypeScript = GetComponent<TileType>();
        // A fresh tile starts with type 0, the value Grid.BuildLoadedMap reads as a blank tile.
        tileTypeScript.tileType = 0;
    }

    private void OnMouseDown()
    {
    }

    /// <summary>
    /// 그리드 칼라변경
    /// </summary>
    public void ChangeGridColor(int a_Index)
    {
        // a_Index must lie within tilesToUse. The clone is placed at this tile's world position.
        GameObject newTile = Instantiate(gridScript.tilesToUse[a_Index].gameObject, transform.position, Quaternion.identity) as GameObject;
        newTile.transform.parent = mapParent.transform;

        TileType l_TileType = newTile.GetComponent<TileType>();
        l_TileType.xPositionInGrid = tileTypeScript.xPositionInGrid;
        l_TileType.zPositionInGrid = tileTypeScript.zPositionInGrid;

        // Stores the new tile at the copied coordinates so that lookups through Grid return the
        // replacement.
        gridScript.grid[l_TileType.xPositionInGrid, l_TileType.zPositionInGrid] = newTile;

        // This tile is destroyed only after its coordinates have been read.
        Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Object"))
        {
            Renderer l_Renderer = GetComponent<Renderer>();
            if (l_Renderer != null)
            {
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Object"))
        {
            Renderer l_Renderer = GetComponent<Renderer>();
            if (l_Renderer != null)
            {
            }
        }
    }
}
