using UnityEngine;

/// <summary>
/// Marks a UI effect under a battle icon; the name is that of the effect's child transform.
/// </summary>
public class CSUIEffectContents : MonoBehaviour
{
	[SerializeField]
	private string m_strName;

	public string GetStrName()
	{
		return m_strName;
	}
}
