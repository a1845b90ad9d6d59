using UnityEngine;

/// <summary>
/// An image text shown in the battle's 3D space (damage numbers and the like).
/// </summary>
public class CS3DImage : MonoBehaviour
{
	/// <summary>
	/// Places the image at a_Position, sized to the texture's pixels times the screen scale factors.
	/// </summary>
	public void Set(string a_Path, Vector3 a_Position, float a_Width, float a_Height, float a_ScaleX, float a_ScaleY, float a_ScaleZ)
	{
		base.gameObject.name = a_Path;
		base.transform.localPosition = a_Position;
		base.transform.localScale = new Vector3(a_Width * a_ScaleX, a_Height * a_ScaleY, a_ScaleZ);
	}
}
