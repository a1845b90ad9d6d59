/*
 * Drives a formation-editing screen in which commanders are placed into left-side slots keyed 100
 * to 111 and chosen from a champion scroll list. SetChampionToggleState reads the selected
 * commander and the slot contents (m_LeftUID, m_LeftObjects) and shows or hides each slot's
 * "Check" sprite to mark valid targets. ToggleSendPacketState compares the previous and current
 * toggles, decides whether to send one or two confirm requests through SendPacketCONFIRM, and then
 * always calls ResetFormationSetting. That reset clears every icon and toggle field, and the sort
 * setters and popup helper also call it. The l_Sprite field is shared scratch state for all sprite
 * helpers.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public partial class CSG10_5 : CSHUDController
{
	/// <summary>
	/// The values line up with the slot key ranges used below: keys 100–108 are main slots, 109–111
	/// are helper slots, and 112 is the exclusive end of every slot loop.
	/// </summary>
	private enum eCMD_WINDOW_TYPE
	{
		NONE,
		FORMATION_WINDOW = 100,
		REINFORCEMENT_WINDOW = 109,
		CHAMPION_LIST_WINDOW = 112
	}

	/// <summary>
	/// Walks every slot key and sets the visibility and image of its "Check" sprite for the
	/// commander a_UID. A UID of 0 or less changes nothing.
	/// </summary>
	private void SetChampionToggleState(long a_UID)
	{
		if (a_UID > 0)
		{
			long currentSquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(10L);
			bool flag = IsFormationChampion(a_UID);
			// True when the base formation already holds at least the player's maximum squad
			// count, i.e. the base is full.
			bool formationSetCheckCount = GetFormationSetCheckCount(currentSquadTID);
			bool formationSetCheckCMD = GetFormationSetCheckCMD(a_UID);
			List<long> allValidTIDList = GetAllValidTIDList(m_TroopsTID);
			GameObject gameObject = null;
			// A slot key maps to a zero-based position in the valid-TID list; for example, key 104
			// maps to index 4.
			for (long num = 100L; num < 112L; num++)
			{
				int index = (int)(num - 100);
				// A slot is skipped only when the list covers its index and holds 0 there; keys
				// past the end of the list are not skipped by this check.
				if (allValidTIDList.Count > index)
				{
					long id = allValidTIDList[index];
					if (id == 0L)
					{
						continue;
					}
				}
				// Key 109 maps to helper slot 1 and key 111 to helper slot 3. Helper slots that
				// are not open are skipped, so their icons stay as they were.
				if (num >= 109 && !TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(num - 108))
				{
					continue;
				}
				long key = num;
				long id2 = m_LeftUID[key];
				gameObject = m_LeftGridBuilder.GetChildByKeyValue(key);
				// The object actually used is the one stored in m_LeftObjects under the same key.
				gameObject = m_LeftObjects[key];
				if (gameObject != null)
				{
					// In every champion branch, the slot already holding a_UID gets image
					// Squad_1048 and all other slots get Squad_1032, both shown. The exception is
					// a left helper with a full base, where empty slots (id2 <= 0) hide the check.
					if (flag)
					{
						if (IsLeftHelper(a_UID))
						{
							if (formationSetCheckCount)
							{
								if (id2 > 0)
								{
									if (a_UID == id2)
									{
										ChangeSelectStateImage(gameObject, false);
										SetSelectStateImageCheck(gameObject, true);
									}
									else
									{
										ChangeSelectStateImage(gameObject, true);
										SetSelectStateImageCheck(gameObject, true);
									}
								}
								else
								{
									SetSelectStateImageCheck(gameObject, false);
								}
							}
							else if (a_UID == id2)
							{
								ChangeSelectStateImage(gameObject, false);
								SetSelectStateImageCheck(gameObject, true);
							}
							else
							{
								ChangeSelectStateImage(gameObject, true);
								SetSelectStateImageCheck(gameObject, true);
							}
						}
						else if (a_UID == id2)
						{
							ChangeSelectStateImage(gameObject, false);
							SetSelectStateImageCheck(gameObject, true);
						}
						else
						{
							ChangeSelectStateImage(gameObject, true);
							SetSelectStateImageCheck(gameObject, true);
						}
					}
					else if (formationSetCheckCMD)
					{
						if (GetFormationSetCheckSameCMD(a_UID, id2))
						{
							ChangeSelectStateImage(gameObject, true);
							SetSelectStateImageCheck(gameObject, true);
						}
						else
						{
							SetSelectStateImageCheck(gameObject, false);
						}
					}
					else if (formationSetCheckCount)
					{
						if (id2 > 0)
						{
							ChangeSelectStateImage(gameObject, true);
							SetSelectStateImageCheck(gameObject, true);
						}
						else
						{
							SetSelectStateImageCheck(gameObject, false);
						}
						if (num >= 109 && TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(1 + (num - 109)))
						{
							ChangeSelectStateImage(gameObject, true);
							SetSelectStateImageCheck(gameObject, true);
						}
					}
					else
					{
						ChangeSelectStateImage(gameObject, true);
						SetSelectStateImageCheck(gameObject, true);
					}
					// Final override regardless of the branch above: an occupied slot (or one
					// marked -1) that the nation reports as protected gets the Squad_1032 image
					// but a hidden check.
					if ((id2 == -1 || id2 > 0) && CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(m_TroopsTID, num))
					{
						ChangeSelectStateImage(gameObject, true);
						SetSelectStateImageCheck(gameObject, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Looks up CMD_FORM_ID in the "Commander" table for both UIDs and reports whether they are
	/// equal.
	/// </summary>
	private bool GetFormationSetCheckSameCMD(long a_SelectUID, long a_TargetUID)
	{
		long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_SelectUID);
		long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_TargetUID);
		if (cSVIntData == cSVIntData2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true as soon as any left slot's occupant has the same CMD_FORM_ID as a_SelectUID. If
	/// the selected form id is 0 or less, it returns false on the first iteration without comparing
	/// any slot.
	/// </summary>
	private bool GetFormationSetCheckCMD(long a_SelectUID)
	{
		long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_SelectUID);
		long num = 0L;
		for (long num2 = 100L; num2 < 112L; num2++)
		{
			long key = num2;
			long uid = m_LeftUID[key];
			num = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", uid);
			if (cSVIntData > 0)
			{
				if (cSVIntData == num)
				{
					return true;
				}
				continue;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Compares the commander count on the squad's base formation with the player's max squad
	/// count; reaching or exceeding the max counts as full.
	/// </summary>
	private bool GetFormationSetCheckCount(long a_squadTID)
	{
		long cMDCountOnFormationBase = CSPlayer.Instance.GetCMDCountOnFormationBase(a_squadTID);
		if (cMDCountOnFormationBase >= CSPlayer.Instance.GetMaxSquadCount())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True once at least one commander sits in the squad's support formation.
	/// </summary>
	private bool GetFormationSetCheckSupportCount(long a_squadTID)
	{
		long cMDCountOnFormationSupport = CSPlayer.Instance.GetCMDCountOnFormationSupport(a_squadTID);
		if (cMDCountOnFormationSupport >= 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first other key, in enumeration order, whose value equals the value stored at
	/// a_VID, or 0 if there is none. For example, {1:50, 2:70, 3:50} with a_VID 1 returns 3. a_VID
	/// must be a key, or the indexer throws KeyNotFoundException.
	/// </summary>
	private long GetUIDToVID(long a_VID, Dictionary<long, long> a_dicData)
	{
		foreach (KeyValuePair<long, long> a_dicDatum in a_dicData)
		{
			long key = a_dicDatum.Key;
			long value = a_dicDatum.Value;
			if (key != a_VID && value == a_dicData[a_VID])
			{
				return key;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Hides by alpha (1 or 0) rather than deactivating the object, so the sprite keeps its place
	/// in the layout.
	/// </summary>
	private void SetSelectStateImageFG(GameObject a_GO, bool a_IsEnable)
	{
		l_Sprite = GetSpriteToggleItemName(a_GO, "FG");
		if (!(l_Sprite != null))
		{
			return;
		}
		if (a_IsEnable)
		{
			l_Sprite.alpha = 1f;
		}
		else
		{
			l_Sprite.alpha = 0f;
		}
	}

	/// <summary>
	/// Toggles the "Check" child by alpha only; ChangeSelectStateImage separately chooses which
	/// image it shows.
	/// </summary>
	private void SetSelectStateImageCheck(GameObject a_GO, bool a_IsEnable)
	{
		l_Sprite = GetSpriteToggleItemName(a_GO, "Check");
		if (!(l_Sprite != null))
		{
			return;
		}
		if (a_IsEnable)
		{
			l_Sprite.alpha = 1f;
		}
		else
		{
			l_Sprite.alpha = 0f;
		}
	}

	/// <summary>
	/// Swaps the sprite image of the "Check" child without changing its alpha, so callers pair it
	/// with SetSelectStateImageCheck.
	/// </summary>
	private void ChangeSelectStateImage(GameObject a_GO, bool a_IsEnable)
	{
		l_Sprite = GetSpriteToggleItemName(a_GO, "Check");
		if (!(l_Sprite != null))
		{
			return;
		}
		if (a_IsEnable)
		{
			TSingleton<CSUtilManager>.Instance.SetUISprite(l_Sprite.gameObject, "Squad_1032");
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetUISprite(l_Sprite.gameObject, "Squad_1048");
		}
	}

	/// <summary>
	/// Searches a_GO and its active descendants in hierarchy order and returns the first UISprite
	/// whose object name contains a_strName as a substring. For example, "Check" would also match a
	/// name like "CheckBG". Returns null for a null object or when nothing matches.
	/// </summary>
	private UISprite GetSpriteToggleItemName(GameObject a_GO, string a_strName)
	{
		GameObject gameObject = a_GO;
		if (gameObject != null)
		{
			Transform[] componentsInChildren = gameObject.transform.GetComponentsInChildren<Transform>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				string text = componentsInChildren[i].name;
				if (text.Contains(a_strName))
				{
					l_Sprite = componentsInChildren[i].GetComponent<UISprite>();
					if (l_Sprite != null)
					{
						return l_Sprite;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The previous and current toggles give slot VIDs through UIContents. a_uid and id are their
	/// occupants, key is the occupant at m_SelectVID, and key2 and a_Index are the mapped position
	/// indices.
	/// </summary>
	private void ToggleSendPacketState(UIToggle a_PrevToggle, UIToggle a_CurrToggle)
	{
		long keyValue = a_PrevToggle.gameObject.GetComponent<UIContents>().GetKeyValue();
		long keyValue2 = a_CurrToggle.gameObject.GetComponent<UIContents>().GetKeyValue();
		long a_uid = m_LeftUID[keyValue];
		long id = m_LeftUID[keyValue2];
		long key = m_LeftUID[m_SelectVID];
		long key2 = m_LeftVID[keyValue];
		long a_Index = m_LeftVID[keyValue2];
		long currentSquadTID = mCurSquad;
		if (a_PrevToggle.group == 2 && a_CurrToggle.group == 2)
		{
			if (a_uid > 0 && id > 0)
			{
				// If the same commander is on both toggles, it is sent with index -1. That index
				// passes both guards in SendPacketCONFIRM, since it is neither above 0 nor 10 or
				// more.
				if (a_uid == id)
				{
					SendPacketCONFIRM(id, -1L, currentSquadTID);
				}
				else
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
			}
			else if (key > 0 && id <= 0)
			{
				if (key2 <= 9)
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
				else if (!GetFormationSetCheckCount(currentSquadTID))
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
			}
		}
		else if (a_PrevToggle.group == 4 && a_CurrToggle.group == 2)
		{
			if (a_uid > 0 && id > 0)
			{
				if (a_uid == id)
				{
					SendPacketCONFIRM(id, -1L, currentSquadTID);
				}
				else if (IsFormationChampion(a_uid))
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
				else if (GetFormationSetCheckCMD(a_uid))
				{
					// A commander of the same form id is already placed, so it proceeds only when
					// the target shares that id. It then sends two requests in order: the occupant
					// first with -1, then a_uid into a_Index.
					if (GetFormationSetCheckSameCMD(a_uid, id))
					{
						SendPacketCONFIRM(id, -1L, currentSquadTID);
						SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
					}
				}
				else
				{
					if (key == id)
					{
						SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
					}
					else if (!GetFormationSetCheckSameCMD(a_uid, id))
					{
						SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
					}
				}
			}
			else if (key > 0 && id <= 0)
			{
				if (IsFormationChampion(a_uid))
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
				else if (!(a_Index >= 10))
				{
					if (!GetFormationSetCheckCount(currentSquadTID) && !GetFormationSetCheckCMD(a_uid))
					{
						SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
					}
				}
				else
				{
					SendPacketCONFIRM(a_uid, a_Index, currentSquadTID);
				}
			}
		}
		// Runs whether or not a request was sent, so the selection never carries over to the next
		// tap.
		ResetFormationSetting();
	}

	/// <summary>
	/// An empty name does nothing. Otherwise the message is shown and the selection is cleared.
	/// </summary>
	private void OnResetAndOpenPopup(string a_strName)
	{
		if (!(a_strName != string.Empty))
		{
			return;
		}
		MsgSystem2.Instance.OnMessage(a_strName, 0L, 0L, null, null, null);
		ResetFormationSetting();
	}

	/// <summary>
	/// Each toggle is switched off before its field is set to null, so the previously selected
	/// toggles actually receive ToggleOff.
	/// </summary>
	public void ResetFormationSetting()
	{
		OnPlay_VPAct();
		ResetFormationCheckIcon();
		ResetFormationFGIcon();
		// The VID argument is ignored by ResetScrollViewSetting, which clears the FG sprite on
		// every champion list child.
		ResetScrollViewSetting(m_SelectVID);
		TSingleton<CSUtilManager>.Instance.ToggleOff(m_LeftToggle);
		TSingleton<CSUtilManager>.Instance.ToggleOff(m_ChampionToggle);
		m_LeftToggle = null;
		m_ChampionToggle = null;
		m_FirstVID = 0L;
		m_SecondVID = 0L;
		m_SelectVID = 0L;
		TSingleton<CSUtilManager>.Instance.ToggleOff(m_PrevToggle);
		TSingleton<CSUtilManager>.Instance.ToggleOff(m_CurrToggle);
		m_PrevToggle = null;
		m_CurrToggle = null;
	}

	private void ResetFormationCheckIcon()
	{
		if (!(m_LeftGridBuilder == null))
		{
			GameObject gameObject = null;
			// Covers all twelve slot keys, helper slots included.
			for (long num = 100L; num < 112; num++)
			{
				long key = num;
				gameObject = m_LeftGridBuilder.GetChildByKeyValue(key);
				gameObject = m_LeftObjects[key];
				if (gameObject != null)
				{
					SetSelectStateImageCheck(gameObject, false);
				}
			}
		}
	}

	private void ResetFormationFGIcon()
	{
		if (!(m_LeftGridBuilder == null))
		{
			GameObject gameObject = null;
			// Main slots 100–108 are cleared through m_LeftObjects. The three helper slots are
			// found by name, from "g10_5_2_1_6_4_1_Helper" to "..._3_Helper".
			for (long num = 100L; num < 109; num++)
			{
				long key = num;
				gameObject = m_LeftGridBuilder.GetChildByKeyValue(key);
				gameObject = m_LeftObjects[key];
				if (gameObject != null)
				{
					SetSelectStateImageFG(gameObject, false);
				}
			}
			for (int i = 0; i < 3; i++)
			{
				Transform uIGameObject = GetUIGameObject("g10_5_2_1_6_4_" + (i + 1) + "_Helper");
				if (uIGameObject != null && uIGameObject.gameObject != null)
				{
					SetSelectStateImageFG(uIGameObject.gameObject, false);
				}
			}
		}
	}

	/// <summary>
	/// Clears the FG sprite of the single champion-list entry whose key is a_VID.
	/// </summary>
	private void ResetScrollViewFGIcon(long a_VID)
	{
		if (!(m_ChampionGridBuilder == null))
		{
			GameObject childByKeyValue = m_ChampionGridBuilder.GetChildByKeyValue(a_VID);
			if (childByKeyValue != null)
			{
				SetSelectStateImageFG(childByKeyValue, false);
			}
		}
	}

	private void ResetScrollViewSetting(long a_VID)
	{
		OnResetScrollViewAllFG();
	}

	private void OnResetScrollViewAllFG()
	{
		if (!(m_ChampionGridBuilder == null))
		{
			for (int i = 0; i < m_ChampionGridBuilder.GetChildCount(); i++)
			{
				GameObject child = m_ChampionGridBuilder.GetChild(i);
				if (child != null)
				{
					SetSelectStateImageFG(child, false);
				}
			}
		}
	}

	/// <summary>
	/// a_Index is 1-based here: index 3 checks list[2], unlike the key-minus-100 mapping in
	/// SetChampionToggleState. The zero check runs only when the list is longer than a_Index.
	/// </summary>
	private void SendPacketCONFIRM(long a_UID, long a_Index, long a_SquadTID)
	{
		if (a_Index > 0)
		{
			List<long> allValidTIDList = GetAllValidTIDList(m_TroopsTID);
			if (allValidTIDList.Count > a_Index)
			{
				long id = allValidTIDList[(int)a_Index - 1];
				if (id == 0L)
				{
					return;
				}
			}
		}
		// Index 10 maps to helper slot 1. If that helper slot is not open, nothing is sent.
		if (a_Index >= 10 && !TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(a_Index - 9))
		{
			return;
		}
		// Input is blocked and any open "g3_5" UI is removed before the confirm request goes out.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
		}
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(a_Index, a_UID, a_SquadTID);
	}

	/// <summary>
	/// Swaps the first and third position within each group of three: 1↔3, 4↔6, 7↔9, while 2, 5 and
	/// 8 stay the same. An input of 0 gives -2.
	/// </summary>
	private long GetReversePositionIndex(long a_Index)
	{
		if (a_Index % 3 == 1L)
		{
			return a_Index + 2;
		}
		if (a_Index % 3 == 0L)
		{
			return a_Index - 2;
		}
		return a_Index;
	}

	/// <summary>
	/// Returns data field 114 of the commander, or 0 when the commander is missing or the value is
	/// 0.
	/// </summary>
	private long GetGradeCount(long a_ID)
	{
		LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_ID);
		if (commander != null)
		{
			long a_val;
			commander.GetData(114, out a_val);
			if (a_val != 0L)
			{
				return a_val;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Counts how many of the nine commander positions in the squad's formation hold a value above
	/// 0.
	/// </summary>
	private long GetSquadCountLeft(long a_SquadTID)
	{
		long num = 0L;
		LanvoTra.PlayerData.FormationPos formationPosBySquad_ID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
		if (formationPosBySquad_ID != null)
		{
			for (int i = 0; i < 9; i++)
			{
				if (formationPosBySquad_ID.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i)) > 0)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Performs the same nine-position count, but for the squad TID the nation reports as current.
	/// </summary>
	private long GetFormationCountLeft()
	{
		long num = 0L;
		long currentSquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(10L);
		LanvoTra.PlayerData.FormationPos formationPosBySquad_ID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(currentSquadTID);
		if (formationPosBySquad_ID != null)
		{
			for (int i = 0; i < 9; i++)
			{
				if (formationPosBySquad_ID.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i)) > 0)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Counts positive TPOS_CORD_0 to TPOS_CORD_8 entries in the TroopsPosition row for
	/// m_TroopsTID.
	/// </summary>
	private long GetFormationCountRight()
	{
		long num = 0L;
		for (int i = 0; i < 9; i++)
		{
			string a_strFieldTitle = "TPOS_CORD_" + i;
			long intData = CSVDataParser.Instance.GetIntData("TroopsPosition", a_strFieldTitle, m_TroopsTID);
			if (intData > 0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Slides "g10_5_6_Mode" to m_EndedPos over 0.1 s with a linear tween and no delay.
	/// </summary>
	private void OnOpenFormationMode()
	{
		Transform uIGameObject = GetUIGameObject("g10_5_6_Mode");
		if (uIGameObject != null)
		{
			float a_time = 0.1f;
			float a_delayTime = 0f;
			TSingleton<CSActTweenManager>.Instance.ActMove(uIGameObject.gameObject, m_EndedPos, a_time, a_delayTime, true, LeanTweenType.linear);
		}
	}

	/// <summary>
	/// Slides the panel back to m_StartPos with the same timing.
	/// </summary>
	private void OnCloseFormationMode()
	{
		Transform uIGameObject = GetUIGameObject("g10_5_6_Mode");
		if (uIGameObject != null)
		{
			float a_time = 0.1f;
			float a_delayTime = 0f;
			TSingleton<CSActTweenManager>.Instance.ActMove(uIGameObject.gameObject, m_StartPos, a_time, a_delayTime, true, LeanTweenType.linear);
		}
	}

	/// <summary>
	/// Adds up to three fixed drops, each only when both its item id and TPOS_DROPITEM_PRO value
	/// are positive. It then appends the group list from TPOS_DROPITEM, and returns an empty list
	/// when m_TroopsTID is 0 or less.
	/// </summary>
	private List<CSItemBasicInfo.DropItem> GetDropItemList()
	{
		List<CSItemBasicInfo.DropItem> list = new List<CSItemBasicInfo.DropItem>();
		if (m_TroopsTID > 0)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM", m_TroopsTID);
			for (int i = 0; i < 3; i++)
			{
				long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_PRO_" + (i + 1), m_TroopsTID);
				long cSVIntData3 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + (i + 1), m_TroopsTID);
				if (cSVIntData3 > 0 && cSVIntData2 > 0)
				{
					long cSVIntData4 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_COUNT_" + (i + 1), m_TroopsTID);
					long itemType_TID = CSItemBasicInfo.Instance.GetItemType_TID(cSVIntData3);
					list.Add(new CSItemBasicInfo.DropItem
					{
						TID = cSVIntData3,
						count = cSVIntData4,
						m_MoneyType = LanvoTra.MoneyType.DEFAULT_MONEY,
						m_ItemSubType = (LanvoTra.ItemType)(int)itemType_TID
					});
				}
			}
			list.AddRange(CSItemBasicInfo.Instance.GetDropItemList(cSVIntData));
		}
		return list;
	}

	/// <summary>
	/// Keeps only CHAMPION and FORMATION material types. Champions and the rest are sorted
	/// separately and then joined, so champions always come first.
	/// </summary>
	private List<long> GetCommanderList()
	{
		List<long> list = new List<long>();
		List<long> commanderIDList = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetCommanderIDList();
		List<long> list2 = new List<long>();
		List<long> list3 = new List<long>();
		for (int i = 0; i < commanderIDList.Count; i++)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(commanderIDList[i]);
			if (cMDMaterialType == CSEnum.COMMANDER.MATERIAL_TYPE.CHAMPION || cMDMaterialType == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
			{
				if (IsFormationChampion(commanderIDList[i]))
				{
					list2.Add(commanderIDList[i]);
				}
				else
				{
					list3.Add(commanderIDList[i]);
				}
			}
		}
		list2 = SortItemList(list2, mSortType, mReverse);
		list3 = SortItemList(list3, mSortType, mReverse);
		list.AddRange(list2);
		list.AddRange(list3);
		return list;
	}

	/// <summary>
	/// Skips 0 and unknown commanders. GRADE sorts by field 114, then 105, then 109; LEVEL sorts by
	/// 105, then 114, then 109. Any other sort type adds nothing, so the result is empty.
	/// </summary>
	private List<long> SortItemList(List<long> list, CSEnum.COMMANDER.SORT_TYPE sortType, bool reverse)
	{
		StructSort structSort = new StructSort();
		List<long> list2 = new List<long>();
		for (int i = 0; i < list.Count; i++)
		{
			long num = list[i];
			if (num == 0L)
			{
				continue;
			}
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(num);
			if (commander == null)
			{
				continue;
			}
			long varValue = commander.GetVarValue(114L);
			commander.GetData(109L, out long a_val);
			commander.GetData(105L, out long a_val2);
			switch (sortType)
			{
			case CSEnum.COMMANDER.SORT_TYPE.GRADE:
				structSort.AddData(num, varValue, a_val2, a_val);
				break;
			case CSEnum.COMMANDER.SORT_TYPE.LEVEL:
				structSort.AddData(num, a_val2, varValue, a_val);
				break;
			}
		}
		// The same reverse flag is applied to all three sort keys.
		structSort.Sort(reverse, reverse, reverse);
		LongSortingData data = default(LongSortingData);
		for (int j = 0; j < structSort.GetSize(); j++)
		{
			structSort.GetData(j, ref data);
			long keyValue = data.KeyValue;
			list2.Add(keyValue);
		}
		structSort.Reset();
		return list2;
	}

	/// <summary>
	/// Updates the sort label and rebuilds the grid, then clears the selection because the list
	/// order has changed.
	/// </summary>
	public void SetSortType(CSEnum.COMMANDER.SORT_TYPE sortType)
	{
		mSortType = sortType;
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, (int)sortType, "g10_5_5_2_2_Label");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid", 0L);
		ResetFormationSetting();
	}

	/// <summary>
	/// Rebuilds the grid and flips the sort button vertically while the order is reversed.
	/// </summary>
	public void SetReverseSort(bool reverse)
	{
		mReverse = reverse;
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid", 0L);
		UISprite component = GetUIGameObject("g10_5_5_2_SortBtn").GetComponent<UISprite>();
		if (component != null)
		{
			if (mReverse)
			{
				component.flip = UIBasicSprite.Flip.Vertically;
			}
			else
			{
				component.flip = UIBasicSprite.Flip.Nothing;
			}
		}
		ResetFormationSetting();
	}

	/// <summary>
	/// The title comes from the TPOS_STRING entry of the current troop row before the top HUD
	/// opens.
	/// </summary>
	public void OpenTopHUD()
	{
		string koreanName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", m_TroopsTID);
		SetTitle(koreanName);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
}
