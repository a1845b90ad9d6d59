/*
 * Base for procedural meshes: Initialize calls the overridable vertex, normal, UV and triangle
 * steps in that order, all empty here.
 */
using UnityEngine;

public class CSMeshModel : MonoBehaviour {

	public virtual void Initialize () {
		SetVertices();
		SetNormals();
		SetUV();
		SetTriangles();
	}

	protected virtual void SetVertices () {		
	}

	protected virtual void SetUV () {
	}

	protected virtual void SetTriangles () {	
	}
	
	protected virtual void SetNormals() {
	}	
}
