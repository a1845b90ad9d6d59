using UnityEngine;

/// <summary>
/// Loads image textures by resource path.
/// </summary>
public static class ImgFactory
{
	public static Texture2D LoadImage(string a_Path)
	{
		return Resources.Load<Texture2D>(a_Path);
	}
}
