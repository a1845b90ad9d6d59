/*
 * Builds and holds a width × height map of tile objects in grid, indexed by grid coordinates.
 * Awake parses the 60 × 60 size and starts BuildNewMap, which waits one frame and then fills every
 * cell with a blankTile clone that records its own x and z. It then moves and scales mapParent so
 * the cells sit 3 units apart. SaveMap writes each cell's tileType as comma-separated text,
 * LoadMap parses that text into an int array, BuildLoadedMap creates prefabs from such an array,
 * and ClearMap destroys every object tagged Tile.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Grid : MonoBehaviour
{
    public GameObject mapParent;
    public GameObject blankTile;
    public GameObject[] tilesToUse;

    public int width;
    public int height;

    public int tileIndex;

    /// <summary>
    /// Stays null until BuildNewMap has run one frame after Awake.
    /// </summary>
    public GameObject[,] grid;
    private int[,] spaces;

    private string fileNameToLoad = "MAP NAME";

    private string mapWidth = "60";
    private string mapHeight = "60";

    /// <summary>
    /// Has no bounds check, so coordinates outside 0..width-1 or 0..height-1 throw.
    /// </summary>
    public GameObject GetGrid(int a_x, int a_z)
    {
        return grid[a_x, a_z];
    }

	private void Awake()
	{
		// If parsing failed, the size would be 0 and the map would stay empty.
		int.TryParse(mapWidth, out width);
		int.TryParse(mapHeight, out height);
		StartCoroutine(BuildNewMap());
	}

    IEnumerator BuildNewMap()
    {
        // Waiting one frame delays the build until after every Awake in the scene has run.
        yield return null;

        float l_Scale = 3.0f;

        grid = new GameObject[width, height];

        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                GameObject l_blankTile = Instantiate(blankTile) as GameObject;
                l_blankTile.transform.position = new Vector3(x, 0, z);
                l_blankTile.transform.parent = mapParent.transform;

                TileType l_TileType = l_blankTile.GetComponent<TileType>();
                l_TileType.xPositionInGrid = x;
                l_TileType.zPositionInGrid = z;

                grid[x, z] = l_blankTile;
            }
        }

		// With scale 3, local cell (x, z) lands at world (1.5 + 3x, 0, 26.5 + 3z). For example,
		// cell (0, 0) is at (1.5, 0, 26.5), midway between CSGridLineRender's lines at x = 0 and 3
		// and at z = 25 and 28.
		mapParent.transform.position = new Vector3(1.5f, 0.0f, 26.5f);
		mapParent.transform.localScale = new Vector3(l_Scale, 1.0f, l_Scale);
    }

    /// <summary>
    /// 맵 저장
    /// </summary>
    private void SaveMap()
    {
        try
        {
            // Writes to a .txt file named by fileNameToLoad in Application.dataPath.
            using (StreamWriter outfile = new StreamWriter(Application.dataPath + "\\" + fileNameToLoad + ".txt"))
            {
                int currentWidth = 0;

                for (int x = 0; x < grid.GetLength(0); x++)
                {
                    for (int z = 0; z < grid.GetLength(1); z++)
                    {
                        // 현재넓이가 전체넓이와 같으면
                        if (currentWidth == width)
                        {
                            currentWidth = 0;
                            outfile.WriteLine(string.Empty);
                            outfile.Write(grid[x, z].GetComponent<TileType>().tileType + ",");
                        }
                        else
                        {
                            outfile.Write(grid[x, z].GetComponent<TileType>().tileType + ",");
                        }

                        currentWidth++;
                    }
                }

                outfile.Close();
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// 맵 읽어오기
    /// </summary>
    /// <param name="filePath"></param>
    private int[,] LoadMap(string filePath)
    {
        try
        {
            using (StreamReader sr = new StreamReader(filePath))
            {
                string fileText = sr.ReadToEnd();

                // RemoveEmptyEntries drops the empty pieces left between \r and \n, so each text
                // line becomes one row.
                string[] lines = fileText.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                int[,] space = new int[lines.Length, width];

                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];

                    string[] values = line.Split(',');
                    // A saved line with its trailing comma splits into width + 1 pieces, the last
                    // one empty. The log therefore fires, but the Min bound below keeps only the
                    // first width values.
                    if (values.Length != width)
                    {
                        Debug.Log("File Split, Filling Array");
                    }

                    for (int j = 0; j < Mathf.Min(values.Length, width); j++)
                    {
                        int value;
                        if (int.TryParse(values[j], out value))
                        {
                            space[i, j] = value;
                        }
                        else
                        {
                            // Any value that is not a number is stored as 1.
                            space[i, j] = 1;// 1번그리드
                        }
                    }
                }

                return space;
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }

        // Reached only after an IOException, which is logged instead of thrown.
        return null;
    }

    private void BuildLoadedMap()
    {
        for (int x = 0; x < spaces.GetLength(0); x++)
        {
            for (int z = 0; z < spaces.GetLength(1); z++)
            {
                GameObject tile;
                // Values 0 to 3 select blankTile or tilesToUse[0..2]. Any other value creates no
                // tile in that cell.
                switch (spaces[x, z])
                {
                    case 0:
                        tile = Instantiate(blankTile, new Vector3(x, 0.0f, z), Quaternion.identity) as GameObject;
                        tile.transform.parent = mapParent.transform;
                        break;
                    case 1:
                        tile = Instantiate(tilesToUse[0], new Vector3(x, 0.0f, z), Quaternion.identity) as GameObject;
                        tile.transform.parent = mapParent.transform;
                        break;
                    case 2:
                        tile = Instantiate(tilesToUse[1], new Vector3(x, 0.0f, z), Quaternion.identity) as GameObject;
                        tile.transform.parent = mapParent.transform;
                        break;
                    case 3:
                        tile = Instantiate(tilesToUse[2], new Vector3(x, 0.0f, z), Quaternion.identity) as GameObject;
                        tile.transform.parent = mapParent.transform;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 맵 지우기
    /// </summary>
    private void ClearMap()
    {
        // Removes only objects tagged Tile.
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");

        if (tiles.Length > 0)
        {
            foreach (GameObject tile in tiles)
            {
                Destroy(tile);
            }
        }
    }
}
