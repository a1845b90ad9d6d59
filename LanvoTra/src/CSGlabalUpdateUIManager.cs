/*
 * Keeps one CSGlabalUpdateUIManager alive across scene loads and destroys any duplicate found
 * during Awake.
 */
using UnityEngine;

public class CSGlabalUpdateUIManager : TSingleton< CSGlabalUpdateUIManager >
{
	/// <summary>
	/// Awake 함수
	/// </summary>
	protected override void Awake()
	{
		if (FindObjectsOfType<CSGlabalUpdateUIManager>().Length > 1)
		{
		    Destroy(gameObject);
		}
        else
        {
            DontDestroyOnLoad(gameObject);
        }
	}
}
