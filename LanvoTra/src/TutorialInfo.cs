/*
 * Answers tutorial-state questions from the player's current troop position TID and in-progress
 * quests. It starts the scripted opening battles for quests 1 and 2, and attaches or removes
 * touch-guide prefabs on UI panels. It is a singleton kept across scene loads.
 */
using UnityEngine;

public class TutorialInfo : TSingleton<TutorialInfo>
{
    protected override void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

	public bool IsCur10001Troop()
	{
		// Reads the troop position TID from player info 0 on every call.
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_TROOP_POSID_TID);
		if(10001 == curTroopPosID)
		{
			return true;
		}
		return false;
	}

	public bool IsCur10002Troop()
	{
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_TROOP_POSID_TID);
		if(10002 == curTroopPosID)
		{
			return true;
		}
		return false;
	}

	public bool IsCurTutorialTroop()
	{
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_TROOP_POSID_TID);
		// True only for troop TIDs 10001 and 10002. BattleScene uses this check to force X1 speed.
		if(10001 == curTroopPosID || 10002 == curTroopPosID)
		{
			return true;
		}
		return false;
	}

    public bool IsSummonTutorialIng()
	{
		LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.myPlayerInfoManager.GetMyNation();
        if (null != nation)
        {
            // True when any of quests 101, 102 or 103 is in progress; false when the nation is
            // missing.
            if (nation.IsQuestIng(101) || nation.IsQuestIng(102) || nation.IsQuestIng(103))
                return true;
        }
        return false;
    }

	public bool IsMockBattleStarted()
	{
		// Quest 1 is tried before quest 2. Once a battle is launched and the first-time event
		// recorded, the second quest is not checked.
		if(IsStartingBattleOnLogin(11, 1, 10001))
		{
			TSingleton<SGIgawManager>.Instance.FirstTime("turotial_prebattle1");
			return true;
		}
		else if(IsStartingBattleOnLogin(11, 2, 10002))
		{
			TSingleton<SGIgawManager>.Instance.FirstTime("turotial_prebattle2");
			return true;
		}

        return false;
    }

	/// <summary>
	/// Launches a scenario battle for the given troop only when the quest is in progress and its
	/// start message value is 1. a_NID is passed as GoToWarOnScenario's first argument.
	/// </summary>
	private bool IsStartingBattleOnLogin(long a_NID, long a_questID, long a_TroopPosID)
	{
        LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(a_questID);
        if (null != questIng)
        {
            long startMSGID = 0;
            questIng.GetData((long)ePlayerQuest.PLAYERQUEST_START_MSG, out startMSGID);

            if (startMSGID == 1)
            {
                CSBattleObjectMgr.Instance.GoToWarOnScenario(a_NID, a_TroopPosID, 0);		//그 퀘스트에 해당 트룹
                return true;
            }
		}//if (null != questIng)

        return false;
    }

	public bool HavingTriggerOnEndDialog(long a_QuestMessageTID)
	{
		// Rounds the ID down to the hundred: 523 gives 523 - 23 = 500, 599 gives 500 and 600 gives
		// 600.
		long BattleTriggerID = a_QuestMessageTID - (a_QuestMessageTID % 100);
		// An automatic next battle is checked first and wins over the range test below.
		if (CSBattleObjectMgr.Instance.CheckNextBattleAuto())
			return true;

		// Any ID from 500 to 599 ends the battle and moves to the lobby city.
		if (BattleTriggerID == 500)
		{
			CSBattleController.Instance.OnBattleEnd();
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
			return true;
		}
		return false;
	}
	public void AttatchTouchUIToUI(UIPanel a_Panel, GameObject a_ControlTargetGO, string a_UIName)
	{
		// An empty name or "-" means no guide is attached.
		if (null == a_ControlTargetGO || string.IsNullOrEmpty(a_UIName) || string.Equals(a_UIName, "-"))
		{
			return;
		}
		
		GameObject pGameObject = TSingleton<UIPrefabManager>.Instance.UIOpen(a_UIName, true, false).gameObject;
		if(null != pGameObject)
		{
			// The component is chosen by prefab name. Any other name is still opened, but OnOpenUI
			// is not called.
			if (string.Equals(a_UIName, "c7_2"))
			{
				CSC7_2 pC7_2 = pGameObject.GetComponent<CSC7_2>();
				if(null != pC7_2)
				{
					pC7_2.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_3"))
			{
				CSC7_3 pC7_3 = pGameObject.GetComponent<CSC7_3>();
				if(null != pC7_3)
				{
					pC7_3.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_4"))
			{
				CSC7_4 pC7_4 = pGameObject.GetComponent<CSC7_4>();
				if(null != pC7_4)
				{
					pC7_4.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
            else if (string.Equals(a_UIName, "c7_6"))
            {
                CSC7_6 pC7_6 = pGameObject.GetComponent<CSC7_6>();
                if (null != pC7_6)
                {
                    pC7_6.OnOpenUI(a_Panel, a_ControlTargetGO);
                }
            }
            else if (string.Equals(a_UIName, "c7_8"))
            {
                CSC7_8 pC7_8 = pGameObject.GetComponent<CSC7_8>();
                if (null != pC7_8)
                {
                    pC7_8.OnOpenUI(a_Panel, a_ControlTargetGO);
                }
            }
		}//if(null != pGameObject)
	}//public void AttatchTouchUIToUI(UIPanel a_Panel, GameObject a_ControlTargetGO, string a_UIName)
		
	public void DeleteTouchUIFromUI(string a_UIName)
	{
		// Deletes the UI only when the prefab manager has it registered.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger(a_UIName))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete(a_UIName);
		}
	}//public void DeleteTouchUIFromUI(string a_UIName)

	public void AttatchTouchUIToBuilding(long a_BuildingUID)
	{

	}//public void AttatchTouchUIToBuilding(long a_BuildingUID)

	public void DeleteTouchUIFromBuilding()
	{

	}//public void DeleteTouchUIFromBuilding()

	public void AttatchUpgradeUIOnBuilding(long a_BuildingUID)
	{
		
	}//public void AttatchUpgradeUIOnBuilding(long a_BuildingUID)

	public void DeleteUpgradeUIOnBuilding(long a_BuildingUID)
	{
		
	}//public void DeleteUpgradeUIOnBuilding(long a_BuildingUID)
}//public class TutorialInfo : TSingleton<TutorialInfo>
