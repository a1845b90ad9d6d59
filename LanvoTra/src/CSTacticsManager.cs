/*
 * Runs the end of a commander's tactics effects in battle as a timed sequence. ActResultEffect
 * starts a coroutine that waits until the LeanTween tweens recorded for the listed effect ids have
 * finished, waiting 0.8 s more when any id is a defense-turn effect. It then plays each id's
 * effect clone and a cutscene for the commander's side. One second later the tactics are removed
 * from the battle object, the icons are refreshed, and the effect data and clones are deleted.
 * Duplicate instances destroy themselves on Awake; the first one survives scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class CSTacticsManager : TSingleton<CSTacticsManager> {

	protected override void Awake()
	{
		if (FindObjectsOfType<CSTacticsManager>().Length > 1)
		{
			GameObject.Destroy(gameObject);
		}
		else
		{
			GameObject.DontDestroyOnLoad(gameObject);
		}
	}

	#region Tactics Action
	/// <summary>
	/// 전술효과
	/// </summary>
	public void ActResultEffect (List<long> aeList, long cmdUID)
	{
		StartCoroutine(WaitForTweenComplete(aeList, cmdUID));
	}

	void ActEffect(List<long>aeList, long cmdUID)
	{
		for(int i = 0; i < aeList.Count; i++)
		{
			long curAeIDs = aeList[i];
			// This key format must match the one OnCompleteResult uses to destroy the same clone.
			string key = "g5_12_" + curAeIDs + "_"+ cmdUID;
			GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone("g5_12", key);
			if(go != null)
			{
				CSG5_12 g5_12 = go.GetComponent<CSG5_12>();
				if(g5_12 != null)
				{
					g5_12.ActResultEffect();
				}
			}
		}

		ActCutSceneEffect(aeList, cmdUID);

		LeanTween.delayedCall(this.gameObject, 1f, () => {
			OnCompleteResult(aeList, cmdUID);
		});
	}

	/// <summary>
	/// There is one cutscene clone per side, named g5_13_Left or g5_13_Right; it is reused when it
	/// exists and created otherwise.
	/// </summary>
	void ActCutSceneEffect(List<long>aeList, long cmdUID)
	{
		bool isLeftCommander = false;
		if(CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID)) isLeftCommander = true;

		string groupNamePostfix = string.Empty;
		if(isLeftCommander ) groupNamePostfix = "_Left";
		else groupNamePostfix = "_Right";

		string groupName = "g5_13";
		string key = groupName + groupNamePostfix;

		GameObject go = null;
		if(TSingleton<CS2DAssetManager>.Instance.IsClone(groupName, key))
		{
			go = TSingleton<CS2DAssetManager>.Instance.GetClone(groupName, key);
		}
		else
		{
			go = TSingleton<CS2DAssetManager>.Instance.OpenClone(groupName);
			go.name = key;
		}

		if(go != null)
		{
			CSG5_13 g5_13 = go.GetComponent<CSG5_13>();
			if(g5_13 != null)
			{
				g5_13.InitData(aeList, cmdUID);
			}
		}
	}

	void OnCompleteResult (List<long> aeList, long cmdUID)
	{
		CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);
		
		if(battleObject != null)
		{
			for(int i = 0; i < aeList.Count; i++)
			{
				long curAEIDs = aeList[i];
				LanvoTra.PlayerData.CSTactObject tacticsObject = battleObject.GetTacticsByAE(curAEIDs);
				battleObject.DeleteTactics(tacticsObject);	
			}
			
			CSBattleUIUpdator.Instance.UpdateBattleIconTacticsGroup(cmdUID);
		}

		// This runs even when no battle object is found, so the effect data and clones are still
		// cleaned up.
		for (int i = 0; i < aeList.Count; i++)
		{
			long curAEIDs = aeList[i];
			string key = "g5_12_" + curAEIDs + "_"+ cmdUID;
			
			//destroy data
			CSBattleObjectMgr.Instance.DeleteTacticsEffectInfo(curAEIDs, cmdUID);
			
			//destroy g5_12
			TSingleton<CS2DAssetManager>.Instance.DestroyClone("g5_12", key);
		}
	}

	System.Collections.IEnumerator WaitForTweenComplete(List<long> aeList, long cmdUID)
	{

		bool isDefense = false;

		List<TacticsEffectInfo> infoList = new List<TacticsEffectInfo>();
		for(int i = 0; i < aeList.Count; i++)
		{
			TacticsEffectInfo info = CSBattleObjectMgr.Instance.GetTacticsEffectInfo(aeList[i], cmdUID);
			infoList.Add(info);
			long turnType = CSVDataParser.Instance.GetCSVIntData(eTABLE.AE_Commander.ToString(), eCSV.CAE_USE_TURN_TYPE.ToString(), aeList[i]);
			// A single defense-turn id in the list is enough to add the 0.8 s wait.
			if(turnType == (long)SGDefine.ETurnType.TT_DF)
			{
				isDefense = true;
			}
		}

		Debug.Log("TacticsEffectInfo " + infoList.Count);

		// Polls every 0.1 s. The for loop stops at the first info still tweening, so the while
		// loop exits only after a pass in which none are. A null info ends the coroutine without
		// playing the effects.
		bool isTweening = true;
		WaitForSeconds wait = new WaitForSeconds(0.1f);
		while(isTweening)
		{
			isTweening = true;
			
			for(int i = 0; i < infoList.Count; i++)
			{
				TacticsEffectInfo info = infoList[i];
				if(info != null)
				{
					int tweenID = (int)infoList[i].tweenUniqueID;
					bool isInfoTween = LeanTween.isTweening(tweenID);
					if(isInfoTween)
					{
						isTweening = true;
						break;
					}
					else 
					{
						isTweening = false;
					}
					
				}
				else
				{
					yield break;
				}
			}
			
			yield return wait;
		}
		
		if(isDefense)
		{
			yield return new WaitForSeconds(0.8f);
		}
		
		ActEffect(aeList, cmdUID);
		
		yield return null;
	}
	#endregion
}
