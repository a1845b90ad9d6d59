/*
 * Checks hex and minimap arithmetic with plain static calls, then builds grid tiles, grid lines, a
 * hexagon mesh and building placement on engine objects stepped by EngineLoop. Grid finds its
 * parent by tag and fills its cells a frame after creation. ChangeTile swaps one cell for a prefab
 * from tilesToUse in the same slot. CSGridLineRender gathers its lines under a RootBottomGrid
 * object. Placement moves a selected object onto a tile's position, offset by its mesh footprint.
 */
using UnityEngine;
using Xunit;

public class MapMathTests
{
    [Fact]
    public void HexRowsShiftHalfATileAndStepOneAndAHalfRadii()
    {
        // Row 1, column 0 lands at x 8.660254 and z 25, and the centre of (2, 2) at z 17.5.
        Vector3 pos = CSHexInfo.GetPosition(0, 1);
        Assert.Equal(8.660254f, pos.x, 4);
        Assert.Equal(25f, pos.z, 4);
        Assert.Equal(17.5f, CSHexInfo.GetCenterPosition(2f, 2f).z, 4);
    }

    [Fact]
    public void MinimapPositionCentresOnTheMapMiddleAndScalesToPixels()
    {
        // Mirrored inputs give mirrored results for a 200-pixel map: 100 and -100.
        Assert.Equal(100, MiniMapHelper.GetMinimapPosition(200, 60f, -40f, 60f));
        Assert.Equal(-100, MiniMapHelper.GetMinimapPosition(200, -60f, 40f, -60f));
    }
}

[Collection("engine")]
public class MapTests
{
    public MapTests() { EngineLoop.Reset(); }

    [Fact]
    public void GridBuildsItsTilesAFrameLaterAndChangeTileSwapsOneCell()
    {
        var mapParent = new GameObject("Map") { tag = "GridParent" };
        var grid = new GameObject("Grid") { tag = "Grid" }.AddComponent<Grid>();
        var blank = new GameObject("Blank");
        blank.AddComponent<TileType>();
        blank.AddComponent<ChangeTile>();
        var red = new GameObject("Red");
        red.AddComponent<TileType>();
        grid.mapParent = mapParent;
        grid.blankTile = blank;
        grid.tilesToUse = new[] { red };
        // The grid is still empty right after AddComponent; its tiles appear only after the first
        // step.
        Assert.Null(grid.grid);

        EngineLoop.Step(0.1f);
        GameObject cell = grid.GetGrid(5, 7);
        Assert.Equal(7, cell.GetComponent<TileType>().zPositionInGrid);
        // Cell (5, 7) stores 7 as its z index and sits at (16.5, 0, 47.5).
        Assert.True(cell.transform.position == new Vector3(16.5f, 0f, 47.5f));

        // ChangeGridColor(0) picks tilesToUse[0], the Red prefab; after one step the old cell is
        // destroyed and a Red clone holds the same slot, x index and position.
        cell.GetComponent<ChangeTile>().ChangeGridColor(0);
        EngineLoop.Step(0.1f);
        GameObject swapped = grid.GetGrid(5, 7);
        Assert.True(cell == null);
        Assert.Equal("Red(Clone)", swapped.name);
        Assert.Equal(5, swapped.GetComponent<TileType>().xPositionInGrid);
        Assert.True(swapped.transform.position == new Vector3(16.5f, 0f, 47.5f));
    }

    [Fact]
    public void GridLinesAreBuiltUnderOneRootThatActiveGridHides()
    {
        var line = new GameObject("Line");
        line.AddComponent<LineRenderer>();
        var lines = new GameObject("Lines").AddComponent<CSGridLineRender>();
        lines.LineObject = line;
        EngineLoop.Step(0.1f);

        GameObject root = GameObject.Find("RootBottomGrid");
        // All 122 line clones hang under one root, so ActiveGrid(false) hides them by deactivating
        // that root.
        Assert.Equal(122, root.transform.childCount);
        lines.ActiveGrid(false);
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void HexagonMeshGetsItsVerticesTrianglesAndBounds()
    {
        var hex = new GameObject("Hex").AddComponent<CSMeshModelHexagon>();
        hex.Initialize();

        Mesh mesh = hex.GetComponent<MeshFilter>().mesh;
        Assert.NotNull(hex.GetComponent<MeshRenderer>());
        // 60 triangle indices make 20 triangles over 24 vertices; the bounds extents are the hex
        // half width, 0.5 and the hex half height.
        Assert.Equal(24, mesh.vertices.Length);
        Assert.Equal(60, mesh.triangles.Length);
        Assert.True(mesh.bounds.extents == new Vector3(CSHexInfo.HexHalfW, 0.5f, CSHexInfo.HexHalfH));
    }

    [Fact]
    public void DraggedBuildingSnapsToTheTileAndEvenFootprintsShiftHalfACell()
    {
        var placement = new GameObject("Placement").AddComponent<Placement>();
        placement.Set3DCamera(new GameObject("Camera").AddComponent<Camera>());
        var building = new GameObject("Building");
        building.AddComponent<MeshRenderer>();
        var mesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0f, -0.5f), new Vector3(0.5f, 1f, 0.5f) } };
        building.AddComponent<MeshFilter>().mesh = mesh;
        var tile = new GameObject("Tile");
        tile.transform.position = new Vector3(3.2f, 0f, 4.7f);

        // GetSelectObject returns the building itself. StartCoroutine runs move up to its first
        // yield at once, so the position is checked with no step: a 1-unit footprint snaps from
        // tile (3.2, 0, 4.7) to (3, 0, 5), and a 2-unit one lands half a cell further at (3.5, 0,
        // 5.5).
        Assert.Same(building, placement.GetSelectObject(building));
        placement.StartCoroutine(placement.move(tile.transform));
        Assert.True(building.transform.position == new Vector3(3f, 0f, 5f));

        mesh.vertices = new[] { new Vector3(-1f, 0f, -1f), new Vector3(1f, 1f, 1f) };
        placement.StartCoroutine(placement.move(tile.transform));
        Assert.True(building.transform.position == new Vector3(3.5f, 0f, 5.5f));
    }
}
