/*
 * Holds one shared INewBattleScene, created on first read of Instance and reused afterwards.
 */
using UnityEngine;

public class INewBattleScene
{
	private static INewBattleScene instance;

	public INewBattleScene ()
	{
	}


	public static INewBattleScene Instance {
		get { 
			if (instance == null) {
				instance = new INewBattleScene ();
			}

			return instance;
		}
	}
}
