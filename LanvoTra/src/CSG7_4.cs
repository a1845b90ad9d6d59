/*
 * Plays the effect and sound for an enhancement result (commander, item or jewel), then refreshes
 * the windows that show the selected UID, then removes itself. `OnMsg2` stores the selected UID
 * and `OnOpen` starts the effect. `OnOpen` blocks input, picks a delay per result type and starts
 * `EffectStartCoroutine`. After that delay, and for grade 5 or above after a further 3 s firework,
 * the coroutine updates windows such as g3_1, g4_1, g4_13 or g39_3 and finally calls `OnClose`.
 * `OnClose` destroys both effects, unblocks input and deletes this UI by its game object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CSG7_4 : UIManager2
{	
	/// <summary>
	/// Main effect from `OnOpen`, parented to this transform. It is destroyed when `OnOpen` runs
	/// again, after an evolution refresh, and in `OnClose`.
	/// </summary>
	private GameObject m_EffectGO = null;
	/// <summary>
	/// Firework effect played with no parent after evolution or synthesis reaches grade 5 or more.
	/// It is only destroyed in `OnClose`.
	/// </summary>
	private GameObject m_CMDEffect = null;

	/// <summary>
	/// While this still equals `DEF_INIT_VALUE`, the coroutine skips every window refresh and only
	/// closes.
	/// </summary>
	private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;

	#region Base Function

	public CSG7_4()
	{
	}
	protected override void OnDestroy()
	{
		Release();
	}
	protected override void	InitUIManager()
	{
        // The background's special handler returns an empty script name and `ScriptNameType.None`.
        SpecialControlHandler.Add("g7_4_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g7_4_0_BG));

		InitButtonHandler();
	}

	public override void OnMsg2( string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par )
	{
		// The key value is stored before the base handles the message. The coroutine reads this
		// field only after its delay, so a later message arriving during the wait changes which
		// UID gets refreshed.
		m_SelectUID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}	
	#endregion
	#region Member Functions

	protected void InitButtonHandler()
	{
	}
	#endregion

	#region EventHandler

	#region 명령관
	private void OnClick_g7_4_0_BG(GameObject a_GO)
	{

	}
	#endregion
	#endregion
    #region SpecialHandler
    private string Onxxx_g7_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        return string.Empty;
    }
    #endregion


    #region EFFECT
    /// <summary>
    /// Waits `a_Time` seconds, then refreshes the window that matches the result type. Every path
    /// that finishes falls through to `OnClose`.
    /// </summary>
    IEnumerator EffectStartCoroutine(CSEnum.ACT.RESULT_TYPE a_Type, float a_Time)
    {
        yield return new WaitForSeconds(a_Time);

        if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
        {
            switch (a_Type)
            {
                case CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE:
                    {
                        UIManager2 rManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                        if (rManager != null)
                        {
							// Example: at enchant level 7 of a maximum of 10, the reinforce window
							// stays open with its selection keys cleared. At 10 of 10, it closes
							// and the info window opens for the same UID.
							if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(m_SelectUID) < CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
							{
								((CSG3_1)rManager).OnResetSelectKeyList();
								((CSG3_1)rManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
							}
							else
							{
								((CSG3_1)rManager).OnResetSelectData();
								((CSG3_1)rManager).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);
								((CSG3_1)rManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
								((CSG3_1)rManager).OnUpdateSelectUI(m_SelectUID);
							}
                        }
                    }
                    break;
                case CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION:
                    {
                        UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                        if (pManager != null)
                        {
							((CSG3_1)pManager).OnResetSelectData();
							((CSG3_1)pManager).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
							((CSG3_1)pManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
							((CSG3_1)pManager).OnUpdateSelectUI(m_SelectUID);
                        }
                    }

					// The upgrade effect is removed before the firework check, so the two effects
					// never play together.
					if(m_EffectGO)
					{
						DestroyImmediate(m_EffectGO);
					}

					{
						// 승급 성공 후 배율 연출
						var grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
						// Grade 5 or above adds a firework sound and effect plus a 3 s wait, which
						// delays `OnClose` by that much. Lower grades close immediately.
						if (grade >= 5)
						{
							TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
							m_CMDEffect = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);

							yield return new WaitForSeconds(3.0f);	//3sec
						}
					}

					break;
                case CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS:
                    {
						// Opens g3_22 for the selected UID only if it is not already open, so it
						// is never opened twice.
						if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_22") == false)
						{
							TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_22", 0, m_SelectUID, false);
                        }

						{
							// 승급 성공 후 배율 연출
							var grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
							if (grade >= 5)
							{
								TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
								m_CMDEffect = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);

								yield return new WaitForSeconds(3.0f);	//3sec
							}
						}
                    }
                    break;
                case CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING:
                    {
                        UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                        if (pManager != null)
                        {
							// Example: grade 4 with awakening 2 keeps the awakening window open.
							// Once awakening catches up to the grade, the view returns to the info
							// window.
							if (CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID) > CSCMDBasicInfo.Instance.GetCMDCurAwakening(m_SelectUID))
							{
								((CSG3_1)pManager).OnResetSelectKeyList();
								((CSG3_1)pManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
							}
							else
							{
								((CSG3_1)pManager).OnResetSelectData();
								((CSG3_1)pManager).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
								((CSG3_1)pManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
								((CSG3_1)pManager).OnUpdateSelectUI(m_SelectUID);
							}
                        }
                    }
                    break;
				case CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE:
					{
						UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
						if (pManager != null)
						{
							//돌파,강화
							bool bEquipItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);

							//강화
							if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
							{
								((CSG4_1)pManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE, m_SelectUID, bEquipItem);
							}
							else
							{
								((CSG4_1)pManager).OnResetSortUI();
								((CSG4_1)pManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bEquipItem);
							}
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION:
					{
						UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
						if (pManager != null)
						{
							// Promotion always returns to the equip view after resetting sorting.
							bool bEquipItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);

							((CSG4_1)pManager).OnResetSortUI();
							((CSG4_1)pManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bEquipItem);
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT:
					{
						UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
						if (pManager != null)
						{
							bool bEquipItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);

							//강화
							if (CSItemBasicInfo.Instance.IsItemEnchant(m_SelectUID))
							{
								((CSG4_1)pManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT, m_SelectUID, bEquipItem);
							}
							else
							{
								((CSG4_1)pManager).OnResetSortUI();
								((CSG4_1)pManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bEquipItem);
							}
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL:
					{
						// The remodel refresh only happens while g4_5 is open. It sends an update
						// carrying the UID, then updates the option grid.
						if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_5"))
						{
							TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g4_5");
							TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_5", "g4_5_1_2_6_2_Grid", 0);
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION:
					{
						//입력을 막아놨으면 해제 해야됨.
						TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

						// Clears the fabrication window's state before opening g39_3 with input
						// already unblocked.
						UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g39_1");
						if (pManager != null)
						{
							((CSG39_1)pManager).OnResetUI();
						}

						TSingleton<UIPrefabManager>.Instance.UIOpen("g39_3", true, false);
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_SUCCESS:
					{
						// The cast result is null-checked because g4_13 may not be open.
						CSG4_13 rManager = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
						if (rManager != null)
						{
							//강화
							if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE, m_SelectUID);
							}
							else
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
							}
						}
					}

					{
						// 자동 강화
						CSG4_15 rManager = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
						// In auto mode the next reinforcement is requested only after the jewel
						// list has been refreshed. The success and fail branches both continue the
						// chain.
						if (rManager != null && rManager.IsAutoReinforce())
							rManager.RequestReinforce();
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_FAIL:
					{
						CSG4_13 rManager = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
						if (rManager != null)
						{
							//강화
							if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE, m_SelectUID);
							}
							else
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
							}
						}
					}

					{
						// 자동 강화
						CSG4_15 rManager = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
						if (rManager != null && rManager.IsAutoReinforce())
							rManager.RequestReinforce();
					}					
					break;
				case CSEnum.ACT.RESULT_TYPE.JEWEL_ENCHANT:
					{
						CSG4_13 rManager = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
						if (rManager != null)
						{
							//강화
							if (CSItemBasicInfo.Instance.IsJewelEnchant(m_SelectUID))
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT, m_SelectUID);
							}
							else
							{
								rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
							}
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM:
					{
						CSG4_13 rManager = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
						if (rManager != null)
						{
							//조각 조합
							rManager.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM, m_SelectUID);
						}
					}
					break;
				case CSEnum.ACT.RESULT_TYPE.RANDOM_BOX:
					{
						//입력을 막아놨으면 해제 해야됨.
						TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
						// Same as fabrication except that g39_1 is not reset.
						TSingleton<UIPrefabManager>.Instance.UIOpen("g39_3", true, false);
					}
					break;
            }
        }
        // Reached for every type, including types with no case and an unset UID.
        OnClose();
    }
    /// <summary>
    /// Input is blocked here and stays blocked until a branch or `OnClose` releases it. Types
    /// without a case keep a delay of 0 and spawn no effect.
    /// </summary>
    public void OnOpen( CSEnum.ACT.RESULT_TYPE a_Type )
    {
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        if (m_EffectGO != null)
        {
            // Removes an effect left by an earlier call before a new one replaces the reference.
            GameObject.DestroyImmediate(m_EffectGO);
        }

		float fCloseSec = 0.0f;
		switch(a_Type)
		{
			case CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10007");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_commander", Vector3.zero, transform);

					fCloseSec = 4.0f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10008");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_evolve_cmd", Vector3.zero, transform);

					fCloseSec = 4.0f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10009");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_fusion_cmd", Vector3.zero, transform);

					// Synthesis uses the shortest commander delay (2.5 s). Reinforce, evolution
					// and awakening use 4 s.
					fCloseSec = 2.5f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10007");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_commander", Vector3.zero, transform);

					fCloseSec = 4.0f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					// Scaled up by 270 on each axis; the jewel effects below are scaled the same
					// way.
					m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

					fCloseSec = 1.2f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

					fCloseSec = 1.2f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

					fCloseSec = 1.2f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_item_remodel", Vector3.zero, transform);
					fCloseSec = 2.0f;

					UIManager2 g4_5 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
					if (g4_5 != null)
					{
						Transform selectOptionControl = ((CSG4_5)g4_5).GetSelectOptionControl();
						if (selectOptionControl != null)
						{
							// When g4_5 and its selected option control both exist, the remodel
							// effect moves to that control's world position. Otherwise it stays at
							// local zero under this transform.
							m_EffectGO.transform.position = selectOptionControl.position;
						}
					}
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_cmd_awakening", false);
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_Gathering_Iron_01", Vector3.zero, transform);
					
					fCloseSec = 2.0f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_SUCCESS:
				{
					// If g4_15 is not open, no sound or effect plays and the delay stays 0. Auto
					// mode hides "viewcollider" and uses a 0.8 s effect instead of 1.2 s.
					CSG4_15 rManager = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
					if (rManager != null)
					{
						if (rManager.IsAutoReinforce())	//자동강화
						{
							TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", false);
							TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
							m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_jewel_auto", Vector3.zero, transform);
							m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

							fCloseSec = 0.8f;
						}
						else
						{
							TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
							m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
							m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

							fCloseSec = 1.2f;
						}
					}
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_FAIL:
				{
					CSG4_15 rManager = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
					// Failure spawns no effect. It only hides the view collider in auto mode and
					// tells g4_15 to update its fail label, with key name -1.
					if (rManager != null && rManager.IsAutoReinforce())	//자동강화
					{
						TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", false);
					}
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_15", UIMessage.UI_UPDATE_IN_CHILDRENS, -1, m_SelectUID, "g4_15_0_2_0_3_FailLabel");
					fCloseSec = 0.8f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_ENCHANT:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

					fCloseSec = 1.2f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270.0f, 270.0f, 270.0f);

					fCloseSec = 1.2f;
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.RANDOM_BOX:
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_cmd_awakening", false);
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_Gathering_Iron_01", Vector3.zero, transform);

					fCloseSec = 2.0f;
				}
				break;
        }
		// The coroutine runs on this component, so destroying this object before the delay ends
		// stops it and skips the refresh.
		StartCoroutine(EffectStartCoroutine(a_Type, fCloseSec));
    }
    /// <summary>
    /// Can be called directly or at the end of the coroutine. Each destroy is guarded, so it is
    /// fine if either effect was never created.
    /// </summary>
    public void OnClose()
    {
        if (m_EffectGO != null)
        {
            GameObject.DestroyImmediate(m_EffectGO);
        }

        if (m_CMDEffect != null)
        {
            GameObject.DestroyImmediate(m_CMDEffect);
        }

        //입력을 막아놨으면 해제 해야됨.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        // This UI is removed through the prefab manager using its game object name as the key.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    #endregion


}
