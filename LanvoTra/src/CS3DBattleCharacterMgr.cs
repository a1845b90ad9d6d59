/*
 * Keeps one instance alive across scene loads: if Awake finds more than one, this copy destroys
 * itself.
 */
using UnityEngine;

public class CS3DBattleCharacterMgr : TSingleton<CS3DBattleCharacterMgr> {

	protected override void Awake ()
	{
		if(FindObjectsOfType<CS3DBattleCharacterMgr>().Length > 1)
		{
			GameObject.Destroy (this.gameObject);
		}
		else{
			GameObject.DontDestroyOnLoad (this.gameObject);
		}
	}
}
