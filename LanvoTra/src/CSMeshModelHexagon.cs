/*
 * Builds a hexagonal prism mesh from four public arrays: the overridden Set methods each fill one
 * array after calling their base version, and Initialize makes a new Mesh and copies the arrays
 * into it. Initialize only reads the arrays, so they must already be filled when it assigns them.
 * The top face lies at y = 0 and the bottom at y = -1, giving a prism one unit tall. Its corners
 * come from CSHexInfo.HexHalfW and HexHalfH.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CSMeshModelHexagon : CSMeshModel {

	/// <summary>
	/// Vertices, Normals and UV hold 24 entries each, one per vertex, and Triangles holds 60
	/// indices (20 triangles); Unity needs the per-vertex arrays to match the vertex count.
	/// </summary>
	public Vector3[] Vertices;
	public Vector3[] Normals;
	public Vector2[] UV;
	public int[] Triangles;

	public override void Initialize() {
		base.Initialize();
		
		Mesh mesh;
		mesh = new Mesh();
		mesh.name = "Hexagon Mesh";
		// The filter holds the same Mesh object, so the data assigned below shows up on it.
		GetComponent<MeshFilter>().mesh = mesh;

		// Vertices must be assigned before triangles, or the indices would point past the vertex
		// array.
		mesh.vertices = Vertices;
		mesh.uv = UV;
		mesh.triangles = Triangles;
		mesh.normals = Normals;
	}
	
	/// <summary>
	/// The hexagon has a point at each end of the z axis (z = ±HexHalfH) and its flat sides at x =
	/// ±HexHalfW. The remaining corners sit at z = ±HexHalfH / 2.
	/// </summary>
	protected override void SetVertices()
	{
		base.SetVertices();
		
		// Indices 0-5 top cap, 6-11 top edge of the sides, 12-17 bottom edge of the sides, 18-23
		// bottom cap.
		Vertices = new Vector3[]
		{
			new Vector3(0, 0, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			
			new Vector3(0, -1, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, -1, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, -1, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, -1, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, -1, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, -1, CSHexInfo.HexHalfH / 2),
			new Vector3(0, -1, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, -1, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, -1, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, -1, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, -1, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, -1, CSHexInfo.HexHalfH / 2),
		};
	}
	
	/// <summary>
	/// Each side normal is its vertex's horizontal position, so it points outward from the centre
	/// through that corner, and shading blends around the sides.
	/// </summary>
	protected override void SetNormals()
	{
		base.SetNormals();
		
		// Normals go one per vertex in the same order as Vertices; side normals are not normalized
		// here.
		Normals = new Vector3[]
		{
			new Vector3(0, 1, 0),
			new Vector3(0, 1, 0),
			new Vector3(0, 1, 0),
			new Vector3(0, 1, 0),
			new Vector3(0, 1, 0),
			new Vector3(0, 1, 0),
			new Vector3(0, 0, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, CSHexInfo.HexHalfH),
			new Vector3(-CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(-CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(0, 0, -CSHexInfo.HexHalfH),
			new Vector3(CSHexInfo.HexHalfW, 0, -CSHexInfo.HexHalfH / 2),
			new Vector3(CSHexInfo.HexHalfW, 0, CSHexInfo.HexHalfH / 2),
			new Vector3(0, -1, 0),
			new Vector3(0, -1, 0),
			new Vector3(0, -1, 0),
			new Vector3(0, -1, 0),
			new Vector3(0, -1, 0),
			new Vector3(0, -1, 0),
		};
	}
	
	protected override void SetUV()
	{
		base.SetUV();
		
		// The UVs map each hexagon ring into the unit square, with the z-axis points at v = 1 and
		// v = 0.
		UV = new Vector2[]
		{
			new Vector2(0.5f, 1),
			new Vector2(1, 0.75f),
			new Vector2(1, 0.25f),
			new Vector2(0.5f, 0),
			new Vector2(0, 0.25f),
			new Vector2(0, 0.75f),
			new Vector2(0.5f, 1),
			new Vector2(1, 0.75f),
			new Vector2(1, 0.25f),
			new Vector2(0.5f, 0),
			new Vector2(0, 0.25f),
			new Vector2(0, 0.75f),
			new Vector2(0, 0.75f),
			new Vector2(0.5f, 1),
			new Vector2(1, 0.75f),
			new Vector2(1, 0.25f),
			new Vector2(0.5f, 0),
			new Vector2(0, 0.25f),
			new Vector2(0.5f, 1),
			new Vector2(1, 0.75f),
			new Vector2(1, 0.25f),
			new Vector2(0.5f, 0),
			new Vector2(0, 0.25f),
			new Vector2(0, 0.75f),

		};
	}
	
	protected override void SetTriangles()
	{
		// Each cap has one triangle for each pointed end and two for the middle rectangle. The
		// bottom cap lists its corners in the opposite order to the top cap's, so that it faces
		// down.
		base.SetTriangles();
		
		// Each cap is two quads' worth of four triangles; the sides pair each top-ring vertex with
		// the bottom-ring vertex six places on.
		Triangles = new int[]
		{
			1, 0, 5, 
			2, 4, 3, 
			2, 1, 4, 
			1, 5, 4,
			
			7,  12, 6, 
			7,  13, 12, 
			8,  13, 7, 
			8,  14, 13, 
			9,  14, 8, 
			9,  15, 14, 
			10, 15, 9, 
			10, 16, 15, 
			11, 16, 10, 
			11, 17, 16, 
			6,  17, 11, 
			6,  12, 17, 
			
			19, 23, 18,
			20, 21, 22, 
			20, 23, 19, 
			20, 22, 23, 

		};
	}
}
