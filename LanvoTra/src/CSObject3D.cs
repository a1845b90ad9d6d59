using UnityEngine;

/// <summary>
/// Base of the battle objects drawn as 3D models (FbxPlayer).
/// </summary>
public class CSObject3D : MonoBehaviour
{
	/// <summary>A model holds nothing of its own to free; derived objects add theirs.</summary>
	protected virtual void Release()
	{
	}
}
