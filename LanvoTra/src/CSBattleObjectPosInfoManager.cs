/*
 * Holds one shared instance created on first read of Instance; the public constructor also allows
 * separate objects.
 */
using UnityEngine;




public class CSBattleObjectPosInfoManager
{

	
	private static CSBattleObjectPosInfoManager instance = null;
	
	public  CSBattleObjectPosInfoManager()
	{
		
	}
	
	public static CSBattleObjectPosInfoManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSBattleObjectPosInfoManager();
			}			
						
			return instance;
		}
	}
	

	
}
