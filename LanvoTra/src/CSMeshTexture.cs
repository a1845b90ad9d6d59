/*
 * Builds a unit quad centered on the origin in the XY plane and assigns it to the MeshFilter. The
 * base Initialize fills the arrays through the overrides before the mesh is built from them.
 * Material and texture load from ResourceMgr by path.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CSMeshTexture : CSMeshModel {

	Vector3[] Vertices;
	Vector2[] UV;
	int[] Triangles;

	public override void Initialize() {
		base.Initialize();

		Mesh mesh;
		mesh = new Mesh();
		mesh.name = "Mesh Texture";
		GetComponent<MeshFilter>().mesh = mesh;
		mesh.vertices = Vertices;
		mesh.uv = UV;
		mesh.triangles = Triangles;
		// Normals come from the triangles, since SetNormals is not overridden.
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}
	
	public void OnCreateMaterial(string a_Path)
	{
		MeshRenderer meshrender = GetComponent<MeshRenderer>();
		
		if(meshrender != null)
		{
			meshrender.material = TSingleton<ResourceMgr>.Instance.OnLoad<Material>(a_Path);
		}
	}

	/// <summary>
	/// The texture is set only if the renderer already has a material, so call OnCreateMaterial
	/// first.
	/// </summary>
	public void OnCreateTexture(string a_Path)
	{
		MeshRenderer meshrender = GetComponent<MeshRenderer>();
		
		if(meshrender != null && meshrender.material != null)
		{
			meshrender.material.mainTexture = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(a_Path);
		}
	}
	
	protected override void SetVertices()
	{
		base.SetVertices();
		
		Vertices = new Vector3[]
		{
			new Vector3(-0.5f, 0.5f, 0f),
			new Vector3(0.5f, 0.5f, 0f),
			new Vector3(-0.5f, -0.5f, 0f),
			new Vector3(0.5f, -0.5f, 0f)
		};
	}
	
	protected override void SetUV()
	{
		base.SetUV();
		
		// Each corner maps to the matching texture corner, so the image is not flipped.
		UV = new Vector2[]
		{
			new Vector2(0, 1),
			new Vector2(1, 1),
			new Vector2(0, 0),
			new Vector2(1, 0)
		};
	}
	
	protected override void SetTriangles()
	{
		base.SetTriangles();
		
		// The two triangles share the edge between vertices 1 and 2. Their clockwise order makes
		// the front face point toward −z.
		Triangles = new int[]
		{
			0, 1, 2, 
			2, 1, 3
		};
	}
}
