/*
 * Answers questions about a commander for UI and game code by combining live values stored on the
 * player's commander records (through CSPlayer) with static rows from the CSV tables loaded in
 * CSVDataParser. Most methods come in pairs: a UID form that first resolves the owned commander or
 * its TID, and a TID form that reads the CommanderTID, Mos, CMDMastery or CMDAwaken tables
 * directly. Most UID forms return 0, an empty string or false when the UID is not positive or the
 * commander is not in player data. Several keys are built as type * 100 + grade or level, and the
 * awaken, mastery and tooltip methods chain through those keys. The class keeps no state of its
 * own, so call order does not matter; results reflect the player data and tables at the time of
 * the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSCMDBasicInfo
{
	private static CSCMDBasicInfo instance = null;
	/// <summary>
	/// Created lazily on the first read of Instance. The class has no other fields, so every answer
	/// is read fresh from player data and the CSV tables.
	/// </summary>
	public static CSCMDBasicInfo Instance { get { if (instance == null) { instance = new CSCMDBasicInfo(); } return instance; } }

	/// <summary>
	/// Resolves a column name to its numeric enum value through the parser.
	/// GetStringNameOfSupprotBuff uses it to match AEProperty names against buff type IDs.
	/// </summary>
	private long GetEnum(string str)
	{
		return CSVDataParser.Instance.GetEnum(str);
	}
	/// <summary>
	/// Reads the display name from the CommanderTID table by commander TID. An empty lookup result
	/// is logged only when CSUtils.IsDebug() is true, and comes back as an empty string.
	/// </summary>
	public string GetCMDName_BYTID(long CMD_TID)
	{
		string ret = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_NAME_CLIENT", CMD_TID);
		if (ret == string.Empty)
		{
			if (CSUtils.IsDebug())
				Debug.LogError("String Data Is Empty.");
			return string.Empty;
		}

		return ret;
	}

	public string GetCMDGradeName_BYTID(long CMD_TID)
	{
		// The localized template receives the table grade as format argument 0 and the name as
		// argument 1.
		string ret = CSUtils.GetLocalString("CSCMDBasicInfo__33");
		string strName = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_NAME_CLIENT", CMD_TID);
		// If the name lookup is empty the template is dropped and an empty string is returned,
		// before the grade is read.
		if (strName == string.Empty)
		{
			if (CSUtils.IsDebug())
				Debug.LogError("String Data Is Empty.");
			return string.Empty;
		}
		
		long cmdGrade = GetCMDGrade_BYTID(CMD_TID);
		ret = string.Format(ret, cmdGrade, strName);
		return ret;
	}

	public string GetCMDName(long cmd_uid)
	{
		// Unlike the _BYTID variant, this reads a numeric string ID from the Commander table row
		// keyed by cmd_uid and resolves it through StringManager. There is no empty check or debug
		// log here.
		long stringID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NAME_CLIENT", cmd_uid);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	public string GetCMDTitle_BYTID(long CMD_TID)
	{
		// Same lookup and empty handling as GetCMDName_BYTID, but on the CMD_TITLE column.
		string ret = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_TITLE", CMD_TID);
		if (ret == string.Empty)
		{
			if (CSUtils.IsDebug())
				Debug.LogError("String Data Is Empty.");
			return string.Empty;
		}

		return ret;
	}

	public string GetCMDTitle(long cmd_uid)
	{
		// Same two-step path as GetCMDName: first a numeric string ID from the Commander table,
		// then StringManager.
		long stringID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_TITLE", cmd_uid);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	/// <summary>
	/// The UID form maps the owned commander's UID to its TID through CSPlayer, then reads
	/// CMD_PORTRAIT_MR. It returns an empty string when the UID or the resolved TID is not
	/// positive.
	/// </summary>
	public string GetCMDIconName(long a_UID)
	{
		string ret = string.Empty;
		if(a_UID > 0)
		{
			long cmdTID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if (cmdTID > 0)
			{
				ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTID);
			}
		}

		return ret;
	}

	/// <summary>
	/// TID form of the icon lookup. It skips the player-data step and gives an empty string for a
	/// non-positive TID.
	/// </summary>
	public string GetCMDIconName_TID(long a_TID)
	{
		string ret = string.Empty;
		if(a_TID > 0)
		{
			ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", a_TID);
		}

		return ret;
	}

	/// <summary>
	/// Same UID-to-TID path as GetCMDIconName, reading the CMD_PORTRAIT_FR column instead.
	/// </summary>
	public string GetCMDIllustrationName(long a_UID)
	{
		string ret = string.Empty;
		if(a_UID > 0)
		{
			long cmdTID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if (cmdTID > 0)
			{
				ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTID);
			}
		}

		return ret;
	}

	public string GetCMDIllustrationName_TID(long a_TID)
	{
		string ret = string.Empty;
		if( a_TID > 0)
		{
			ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", a_TID);
		}

		return ret;
	}

	/// <summary>
	/// Same UID-to-TID path as GetCMDIconName, reading the CMD_PORTRAIT_BR column.
	/// </summary>
	public string GetCMDLargeIllustrationName(long a_UID)
	{
		string ret = string.Empty;
		if( a_UID > 0 )
		{
			long cmdTID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if(cmdTID > 0)
			{
				ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_BR", cmdTID);
			}
		}

		return ret;
	}

	public string GetCMDLargeIllustrationName_TID(long a_TID)
	{
		string ret = string.Empty;
		if(a_TID > 0)
		{
			ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_BR", a_TID);
		}
		return ret;
	}

	/// <summary>
	/// Reads the level stored on the commander record. It returns 0 for a non-positive UID or a
	/// commander missing from player data, and the other live-value getters below follow the same
	/// pattern.
	/// </summary>
	public long GetCMDLevel(long CMD_UID)
	{
		if (CMD_UID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMD_UID);
			if (commander != null)
			{
				return commander.GetVarValue((int)LanvoTra.ENUMLIST.Lv);
			}
		}
		return 0;
	}

	/// <summary>
	/// The current grade is the commander's CMD_EVOLUTION value, so it moves as the commander
	/// evolves. GetCMDGrade_BYTID, by contrast, reads the fixed grade from the table.
	/// </summary>
	public long GetCMDCurGrade(long CMDUID)
	{
		long grade = 0;
		if (CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMDUID);
			if (commander != null)
			{
				grade = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_EVOLUTION);
			}
		}
		return grade;
	}

	/// <summary>
	/// Table grade for a TID. It is used by GetCMDGradeName_BYTID and GetCMD_MaxLevel_TID, and is 0
	/// for a non-positive TID.
	/// </summary>
	public long GetCMDGrade_BYTID(long CMDTID)
	{
		long grade = 0;
		if (CMDTID > 0)
		{
			grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", CMDTID);
		}
		return grade;
	}

	public long GetCMDMaxGrade()
	{
		return CSReadOnly.DEF_CMD_EVOLUTION_GRADE_MAX;
	}

	/// <summary>
	/// True once the current grade reaches DEF_CMD_HIGH_GRADE. A missing commander reads as grade
	/// 0.
	/// </summary>
	public bool IsCMDHighGrade(long a_UID)
	{
		bool ret = false;
		if(a_UID > 0)
		{
			long cmdGrade = GetCMDCurGrade(a_UID);
			if(cmdGrade >= CSReadOnly.DEF_CMD_HIGH_GRADE)
			{
				ret = true;
			}
		}
		return ret;
	}

	public long GetCMDHighGrade()
	{
		return CSReadOnly.DEF_CMD_HIGH_GRADE;
	}

	/// <summary>
	/// Enchant levels 1 to 5 each map to their own sprite name. Any other level, including 0,
	/// yields an empty string.
	/// </summary>
	public string GetCMDEnchantIcon(long a_EnchantLV)
	{
		string ret = string.Empty;
		switch (a_EnchantLV)
		{
			case 1:
				ret = "Common_1036";
				break;
			case 2:
				ret = "Common_1037";
				break;
			case 3:
				ret = "Common_1038";
				break;
			case 4:
				ret = "Common_1039";
				break;
			case 5:
				ret = "Common_1040";
				break;
		}
		return ret;
	}

	public long GetCMDCurEnchantLV(long a_CMDUID)
	{
		long enchantLV = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				enchantLV = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_REINFORCE);
			}
		}

		return enchantLV;
	}

	public long GetCMDMaxEnchantLV()
	{
		return CSReadOnly.DEF_CMD_REINFORCE_GRADE_MAX;
	}

	/// <summary>
	/// Current EXP comes straight from CMD_MY_POINT on the commander. It is not derived from the
	/// Exp table.
	/// </summary>
	public long GetCMDCurEXP(long a_CMDUID)
	{
		long exp = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				exp = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_MY_POINT);
			}
		}
		return exp;
	}

	/// <summary>
	/// The requirement is the commander's stored CMD_MASTER_POINT value, not a value summed from
	/// the Exp table as in GetCMDReqExpToLv.
	/// </summary>
	public long GetCMDReqEXP(long a_CMDUID)
	{
		long reqExp = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				reqExp = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_MASTER_POINT);
			}
		}
		return reqExp;
	}

	/// <summary>
	/// Sums the Exp table column EXP_REQ_&lt;current grade&gt; over rows 1 through level. For a
	/// grade 3 commander and level 2, it adds rows 1 and 2 of EXP_REQ_3. A level below 1 or a
	/// non-positive UID yields 0.
	/// </summary>
	public long GetCMDReqExpToLv(long cmdUID, long level)
	{
		long result = 0;
		if (cmdUID > 0)
		{
			long cmdGrade = Instance.GetCMDCurGrade(cmdUID);

			string colName = "EXP_REQ_" + cmdGrade.ToString();
			for (int i = 1; i <= level; ++i)
			{
				result += CSVDataParser.Instance.GetCSVIntData("Exp", colName, (long)i);
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the commander's CMD_REINFORCE_POINT value, or returns 0 when there is no commander.
	/// </summary>
	public long GetCMDCurEnchantMastery(long a_CMDUID)
	{
		long point = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				point = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_REINFORCE_POINT);
			}
		}

		return point;
	}

	public string GetCMDAwakenTooltip(long a_CMDUID)
	{
		// Builds a multi-line tooltip in two parts: stat bonuses from the minimum-grade mastery
		// row, then one line per awakening level with that level's effect description.
		System.Text.StringBuilder descripton = new System.Text.StringBuilder();
		descripton.Append(CSUtils.GetLocalString("CSCMDBasicInfo__27"));

		long minGradeTID = GetCMDMinGradeMasteryTID(a_CMDUID);
		long plusValue = 0;
		// Bonus stats come from the CMDMastery row at the minimum-grade mastery TID, so this part
		// does not change as the commander evolves. Only positive values are shown. The INT and
		// WIL entries get a leading space; the STR entry does not.
		if(minGradeTID > 0)
		{
			plusValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_STR", minGradeTID);
			if (plusValue > 0)
			{
				descripton.Append(CSUtils.GetLocalString("CSCMDBasicInfo__28"));
				descripton.Append("+");
				descripton.Append(plusValue);
			}
			plusValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_INT", minGradeTID);
			if (plusValue > 0)
			{
				descripton.Append(" ");
				descripton.Append(CSUtils.GetLocalString("CSCMDBasicInfo__29"));
				descripton.Append("+");
				descripton.Append(plusValue);
			}
			plusValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_WIL", minGradeTID);
			if (plusValue > 0)
			{
				descripton.Append(" ");
				descripton.Append(CSUtils.GetLocalString("CSCMDBasicInfo__30"));
				descripton.Append("+");
				descripton.Append(plusValue);
			}
		}

		// Two line breaks separate the bonus part from the awakening header line.
		descripton.AppendLine();
		descripton.AppendLine();
		descripton.AppendLine(CSUtils.GetLocalString("CSCMDBasicInfo__31"));

		// The list runs from level 1 to GetCMDMaxAwakening, which equals the current grade. Each
		// level's CMDAwaken row is found through GetCMDAwakenTID.
		long awakenMax = GetCMDMaxAwakening(a_CMDUID);
		for(long awakenLv = 1; awakenLv <= awakenMax; ++awakenLv)
		{
			string text = string.Empty;

			long awakenTID = GetCMDAwakenTID(a_CMDUID, awakenLv);
			long CMDAWK_AE = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_AE", awakenTID);

			// Levels whose CMDAWK_AE is not positive add no text.
			if (CMDAWK_AE > 0)
			{
				text = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", CMDAWK_AE);
				descripton.Append(awakenLv);
				descripton.Append(CSUtils.GetLocalString("CSCMDBasicInfo__32"));
				descripton.Append(text);
			}

			// A line break follows only a level that produced text and is not the last, so the
			// tooltip never ends with a trailing newline.
			if (!string.IsNullOrEmpty(text) && awakenLv < awakenMax)
			{
				descripton.AppendLine();
			}
		}

		return descripton.ToString();
	}

	/// <summary>
	/// Builds the CMDAwaken key as MOS type * 100 + awakening level. For example, MOS type 4 at
	/// level 3 gives 403. The type comes from the TID's CMD_TYPE_TMOS column. A non-positive UID
	/// gives 0, and a type of 0 leaves just awakenLv.
	/// </summary>
	public long GetCMDAwakenTID(long a_CMDUID, long awakenLv)
	{
		long result = 0;
		if(a_CMDUID > 0)
		{
			long mOSType = Instance.GetCMDMOSType(a_CMDUID);
			result = (mOSType * 100) + awakenLv;
		}

		return result;
	}

	/// <summary>
	/// Number of awakenings the commander has, from CMD_AWAKENING. It is 0 when there is no
	/// commander.
	/// </summary>
	public long GetCMDCurAwakening(long a_CMDUID)
	{
		long curAwakening = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				curAwakening = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_AWAKENING);
			}
		}

		return curAwakening;
	}

	/// <summary>
	/// Number of opened jewel slots stored on the commander, or 0 when there is no commander.
	/// </summary>
	public long GetCMDJewelOpenCount(long a_CMDUID)
	{
		long result = 0;
		if(a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if(commander != null)
			{
				result = commander.GetVarValue((int)LanvoTra.ENUMLIST.JEWEL_COUNT);
			}
		}

		return result;
	}

	/// <summary>
	/// The maximum awakening level is defined as the commander's current grade.
	/// </summary>
	public long GetCMDMaxAwakening(long a_CMDUID)
	{
		return GetCMDCurGrade(a_CMDUID);
	}

	/// <summary>
	/// The current MOS TID stored on the commander. IsRecommendableItem, the MOS icon and the
	/// change/awaken TID methods all depend on it being positive.
	/// </summary>
	public long GetCMDMOSTID(long a_CMDUID)
	{
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				return commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_CUR_TMOS);
			}
		}
		return 0;
	}

	/// <summary>
	/// Table-side counterpart of GetCMDMOSTID. It returns 0 unless both the TID and the looked-up
	/// MOS TID are positive.
	/// </summary>
	public long GetCMDMOSTID_ByTID(long CMD_TID)
	{
		if (CMD_TID > 0)
		{
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TID);
			if (mosTID > 0)
			{
				return mosTID;
			}
		}

		return 0;
	}

	// 장막 추천에 따른 사용 가능 여부(공유되는 코드이므로 주의할 것) 
	// 전술교범 4 : MOS4T(5) === 장막 3: MOS4T(3)
	// 전술교범 3 : MOS4T(2) === 장막 2: MOS4T(4)
	// 전술교범 5 : MOS4T(5) === 장막 3: MOS4T(3) === 장막 3: MOS4T(6)
	public bool IsRecommendableItem(long a_CMDUID, long itemUID)
	{
		// Defaults to recommendable, and a commander with no current MOS TID accepts every item.
		// An item already held by any commander is rejected. Otherwise only items of type ITEM are
		// filtered, by the MOS_TYPE of the commander's current MOS. COMMANDER needs detail type
		// ITEM_SUB_ENCHANT1 and SWITCH needs ITEM_SUB_ENCHANT2. WEAPON and BLOCKER are restricted
		// only for their two tutorial MOS TIDs. Any other MOS type or item type stays true.
		bool ret = true;
		long cmdMOSID = GetCMDMOSTID(a_CMDUID);
		if (cmdMOSID > 0)
		{
			long charInstanceID = CSPlayer.Instance.GetCmdIDbyItemEID_All(itemUID);
			if (charInstanceID > 0) //장착중인 캐릭인 경우
				ret = false;
			else
			{
				long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", cmdMOSID);
				long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
				long itemDependType = CSItemBasicInfo.Instance.GetItemDetailType(itemUID);

				if (itemType == (long)LanvoTra.ItemDef.Type.ITEM)
				{
					if (mosType == (long)CSReadOnly.MOS_TYPE.COMMANDER) // 지휘관일경우
					{
						if (itemDependType != (long)LanvoTra.ItemDef.DetailType.ITEM_SUB_ENCHANT1)
							ret = false;
					}
					else if (mosType == (long)CSReadOnly.MOS_TYPE.WEAPON) // 무장일경우
					{
						// For weapon MOS types, only the tutorial MOS041 TID applies the ENCHANT1
						// rule; every other weapon MOS accepts any ITEM.
						if (cmdMOSID == CSReadOnly.DEF_MOS_TID_TUTORIAL_MOS041)
						{
							if (itemDependType != (long)LanvoTra.ItemDef.DetailType.ITEM_SUB_ENCHANT1)
								ret = false;
						}
					}
					else if (mosType == (long)CSReadOnly.MOS_TYPE.SWITCH)
					{
						if (itemDependType != (long)LanvoTra.ItemDef.DetailType.ITEM_SUB_ENCHANT2)
							ret = false;
					}
					else if (mosType == (long)CSReadOnly.MOS_TYPE.BLOCKER)
					{
						// For blocker MOS types, only the tutorial MOS075 TID applies the ENCHANT2
						// rule.
						if (cmdMOSID == CSReadOnly.DEF_MOS_TID_TUTORIAL_MOS075)
						{
							if (itemDependType != (long)LanvoTra.ItemDef.DetailType.ITEM_SUB_ENCHANT2)
								ret = false;
						}
					}
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// Combines the Mos table MOS_TYPE of the current MOS with the current grade as type * 100 +
	/// grade. For example, type 2 at grade 5 gives 205. A commander with no current MOS returns 0.
	/// </summary>
	public long GetCMDMOSChangeTID(long a_CMDUID)
	{
		long mosChangeTID = 0;
		long mosTID = GetCMDMOSTID(a_CMDUID);
		if (mosTID > 0)
		{
			long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", mosTID);
			long curGrade = GetCMDCurGrade(a_CMDUID);
			mosChangeTID = (mosType * 100) + curGrade;
		}

		return mosChangeTID;
	}

	/// <summary>
	/// 지휘관이 현재 보유중인 장막으로 각성에 사용하는 TID 계산
	/// </summary>
	/// <param name="a_CMDUID"></param>
	/// <returns></returns>
	public long GetCMDCurrAwakenTID(long a_CMDUID)
	{
		// Unlike GetCMDAwakenTID, the type here is the Mos table MOS_TYPE of the current MOS, and
		// the level is the commander's stored awakening count. For example, type 3 with 2
		// awakenings gives 302. The result stays 0 when there is no current MOS or no awakening
		// yet.
		long awakenTID = 0;
		long mosTID = GetCMDMOSTID(a_CMDUID);
		if (mosTID > 0)
		{
			long curGrade = GetCMDCurGrade(a_CMDUID);
			long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", mosTID);
			long awakenCount = GetCMDCurAwakening(a_CMDUID);
			if(awakenCount > 0)
			{
				awakenTID = mosType * 100 + awakenCount;
			}
		}

		return awakenTID;
	}

	/// <summary>
	/// Goes from commander TID to its CMD_CUR_TMOS MOS TID, then to that MOS row's icon. It returns
	/// an empty string if either ID is not positive.
	/// </summary>
	public string GetCMDMOSIcon_TID(long CMD_TID)
	{
		if (CMD_TID > 0)
		{
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TID);
			if (mosTID > 0)
			{
				return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Same as GetCMDMOSIcon_TID, but starts from the live MOS TID on the owned commander.
	/// </summary>
	public string GetCMDMOSIcon(long CMD_UID)
	{
		long cmdCurMOS = GetCMDMOSTID(CMD_UID);
		if (cmdCurMOS > 0)
		{
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", cmdCurMOS);
		}

		return string.Empty;
	}

	/// <summary>
	/// Reads CMD_TYPE_TMOS for the commander's TID. This is the type used by the awaken and mastery
	/// TID formulas, as opposed to the Mos table MOS_TYPE used by GetCMDMOSChangeTID.
	/// </summary>
	public long GetCMDMOSType(long a_CMDUID)
	{
		long mosType = 0 ;
		if (a_CMDUID > 0)
		{
			long cmdTID = CSPlayer.Instance.GetCMD_TID(a_CMDUID);
			if (cmdTID > 0)
			{
				mosType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", cmdTID);
			}
		}

		return mosType;
	}

	/// <summary>
	/// Locked only when CMD_LOCK equals exactly 1. Any other value, or a missing commander, counts
	/// as unlocked.
	/// </summary>
	public bool IsCommanderLock(long a_CMDUID)
	{
		bool isLock = false;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				long lockValue = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_LOCK);
				if (lockValue == 1)
				{
					isLock = true;
				}
			}
		}
		return isLock;
	}

	/// <summary>
	/// Goes through GetCMDTID, which yields 0 for a UID not in player data, so an unowned UID
	/// returns 0 without touching the table.
	/// </summary>
	public long GetCMDType(long a_CMDUID)
	{
		long cmdDeck = 0;
		if (a_CMDUID > 0)
		{
			long cmdTID = Instance.GetCMDTID(a_CMDUID);
			if (cmdTID > 0)
			{
				cmdDeck = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE", cmdTID);
			}
		}

		return cmdDeck;
	}

	/// <summary>
	/// The CMD_REQ_MATERIAL number is cast straight to MATERIAL_TYPE. When no TID is found, the
	/// cast value is 0.
	/// </summary>
	public CSEnum.COMMANDER.MATERIAL_TYPE GetCMDMaterialType(long a_CMDUID)
	{
		long materialType = 0;
		if(a_CMDUID > 0)
		{
			long TID = Instance.GetCMDTID(a_CMDUID);
			if(TID > 0)
			{
				materialType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_MATERIAL", TID);
			}
		}

		return (CSEnum.COMMANDER.MATERIAL_TYPE)materialType;
	}

	public CSEnum.COMMANDER.MATERIAL_TYPE GetCMDMaterialType_TID(long a_CMDTID)
	{
		long materialType = 0;
		if (a_CMDTID > 0)
		{
			if (a_CMDTID > 0)
			{
				materialType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_MATERIAL", a_CMDTID);
			}
		}

		return (CSEnum.COMMANDER.MATERIAL_TYPE)materialType;
	}

	/// <summary>
	/// Every listed material type maps to the same sprite name. Unlisted types and non-positive
	/// UIDs give an empty string.
	/// </summary>
	public string GetCMDMaterialTypeIcon(long a_CMDUID)
	{
		string icon = string.Empty;
		if (a_CMDUID > 0)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = GetCMDMaterialType(a_CMDUID);
			switch (materialType)
			{
				case CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE: // 강화
					icon = "Commander_1026";
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION: // 편제
					icon = "Commander_1026";
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION: // 진화
					icon = "Commander_1026";
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING: // 각성
					icon = "Commander_1026";
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS: // 승급
					icon = "Commander_1026";
					break;
			}
		}
		return icon;
	}

	/// <summary>
	/// Each listed material type maps to its own localized label. Unlisted types give an empty
	/// string.
	/// </summary>
	public string GetCMDMaterialTypeName(long a_CMDUID)
	{
		string name = string.Empty;
		if (a_CMDUID > 0)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = GetCMDMaterialType(a_CMDUID);
			switch (materialType)
			{
				case CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE: // 강화
					name = CSUtils.GetLocalString("CSCMDBasicInfo__1");
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION: // 편제
					name = CSUtils.GetLocalString("CSCMDBasicInfo__23");
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION: // 진화
					name = CSUtils.GetLocalString("CSCMDBasicInfo__24");
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING: // 각성
					name = CSUtils.GetLocalString("CSCMDBasicInfo__25");
					break;
				case CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS: // 승급
					name = CSUtils.GetLocalString("CSCMDBasicInfo__26");
					break;
			}
		}
		return name;
	}

	/// <summary>
	/// Walks every squad TID of the player's nation and stops at the first squad whose formation
	/// holds this commander.
	/// </summary>
	public bool IsCMDSquadFormation(long a_CMDUID)
	{
		bool isEquip = false;
		if (a_CMDUID > 0)
		{
			List<long> squadTIDList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
			for (int i = 0; i < squadTIDList.Count; ++i)
			{
				isEquip = IsCMDSquadFormation(a_CMDUID, squadTIDList[i]);
				if (isEquip)
					break;
			}
		}

		return isEquip;
	}

	/// <summary>
	/// Checks formation and reinforcement slots together. The slot count is
	/// DEF_SQUAD_FORMATION_COUNT_MAX plus DEF_SQUAD_REINFORCE_COUNT_MAX, and each slot's variable
	/// key comes from GetEnum_Fin_Pos_Cmd(i). A slot's stored value is compared with the commander
	/// UID, and the scan covers all slots even after a match.
	/// </summary>
	public bool IsCMDSquadFormation(long a_CMDUID, long a_SquadTID)
	{
		bool isEquip = false;

		if (a_CMDUID > 0 && a_SquadTID > 0)
		{
			PlayerData.FormationPos formationInfo = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(a_SquadTID);
			long squadCmdTID = 0;

			long formationCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
			for (int i = 0; i < formationCount; ++i)
			{
				squadCmdTID = formationInfo.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (squadCmdTID > 0)
				{
					if (squadCmdTID == a_CMDUID)
					{
						isEquip = true;
					}
				}
			}
		}

		return isEquip;
	}

	/// <summary>
	/// Reinforcement-material commanders are capped at level 1. Every other commander's cap comes
	/// from GetMaxLevel_Grade on the current grade.
	/// </summary>
	public long GetCMD_MaxLevel(long a_CMDUID)
	{
		CSEnum.COMMANDER.MATERIAL_TYPE materialType = GetCMDMaterialType(a_CMDUID);
		if(materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE) //강화재료
		{
			return 1;
		}

		return GetMaxLevel_Grade(GetCMDCurGrade(a_CMDUID));
	}

	/// <summary>
	/// Same rule as GetCMD_MaxLevel, but uses the fixed table grade for the TID.
	/// </summary>
	public long GetCMD_MaxLevel_TID(long a_CMDTID)
	{
		CSEnum.COMMANDER.MATERIAL_TYPE materialType = GetCMDMaterialType_TID(a_CMDTID);
		if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE) //강화재료
		{
			return 1;
		}

		return GetMaxLevel_Grade(GetCMDGrade_BYTID(a_CMDTID));
	}

	public long GetCMD_OriginalMaxLevel(long a_CMDUID)
	{
		// Resolves the TID through GetCMDTID, so an unowned UID gives TID 0 and therefore a cap of
		// 0.
		long orginalMaxLevel = 0;

		long CMD_TID = GetCMDTID(a_CMDUID);
		orginalMaxLevel = GetCMD_OriginalMaxLevel_TID(CMD_TID);

		return orginalMaxLevel;
	}

	public long GetCMD_OriginalMaxLevel_TID(long a_CMDTID)
	{
		// The original cap uses the CMD_MIN_GRADE column, so it ignores evolution. For example, a
		// minimum grade of 2 gives 20 + 2 * 5 = 30. A reinforcement material still gives 1, and a
		// non-positive TID gives 0.
		long orginalMaxLevel = 0;

		if (a_CMDTID > 0)
		{
			long minGrade = GetCMDMinGrade_TID(a_CMDTID);
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = GetCMDMaterialType_TID(a_CMDTID);
			if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE) //강화재료
			{
				orginalMaxLevel = 1;
			}
			else
			{
				orginalMaxLevel = GetMaxLevel_Grade(minGrade);
			}

			
		}

		return orginalMaxLevel;
	}

	public long GetCMD_Gender(long a_CMDUID)
	{
		long gender = 0;

		// Resolves the TID through GetCMDTID; an unowned UID passes TID 0 and so gets the default
		// of 1.
		long CMD_TID = Instance.GetCMDTID(a_CMDUID);
		gender = GetCMD_Gender_TID(CMD_TID);

		return gender;
	}

	public long GetCMD_Gender_TID(long a_CMDTID)
	{
		// Defaults to 1 and returns 0 only when the CMD_SPR sprite name contains CMD_M. A
		// non-positive TID or an empty sprite name keeps 1.
		long gender = 1;

		if (a_CMDTID > 0)
		{
			string spriteName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_SPR", a_CMDTID);
			if (!string.IsNullOrEmpty(spriteName) && spriteName.Contains("CMD_M"))
			{
				gender = 0;
			}
		}

		return gender;
	}

	public long GetCMDTID(long CMDUID)
	{
		long TID = 0;
		// Confirms the commander exists in player data before asking CSPlayer for its TID, so an
		// unknown UID returns 0.
		LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMDUID);
		if(commander != null)
		{
			TID = CSPlayer.Instance.GetCMD_TID(CMDUID);
		}
		return TID;
	}

	/// <summary>
	/// Slot numbers 1 to 6, used as the index argument of GetSkillTID and as the value returned by
	/// GetSkillType. The loops below depend on them running from 1 without gaps.
	/// </summary>
	public enum SkillIndexDef
	{
		MOS_BS = 1,
		MOS_1  = 2,
		MOS_2  = 3,
		CMD_1  = 4,
		CMD_2  = 5,
		SP	  = 6,
	};

	public SkillIndexDef GetSkillType(long cmdUID, long skillTID)
	{
		 // 반환할 때에도 1부터 시작해야 함.
		SkillIndexDef type = SkillIndexDef.CMD_1;

		// Scans slots 1 to 6 and returns the first whose skill TID equals skillTID. When none
		// matches, the default CMD_1 is kept.
		for (int i = 1; i <= 6; ++i)
		{
			long tidValue = GetSkillTID(cmdUID, i);

			if (tidValue == skillTID)
			{
				type = (SkillIndexDef)i;
				break;
			}
		}
		return type;
	}

	/// <summary>
	/// Accepts two kinds of ID. If the value is a UID in player data, the slot's skill TID is read
	/// from the commander's stored data, where slots 1 to 5 use consecutive keys and slot 6 uses a
	/// separate key. Otherwise the value is treated as a commander TID and the skill comes from
	/// tables. An index outside 1 to 6 returns 0 either way.
	/// </summary>
	public long GetSkillTID(long a_ChampionUID, long a_Index)
	{
		long skillTID = 0;
		if (CSPlayer.Instance.GetCommander(a_ChampionUID) != null)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_ChampionUID);
			if (commander != null)
			{
				if (a_Index == 1)
				{
					commander.GetData(127, out skillTID);
				}
				else if (a_Index == 2)
				{
					commander.GetData(128, out skillTID);
				}
				else if (a_Index == 3)
				{
					commander.GetData(129, out skillTID);
				}
				else if (a_Index == 4)
				{
					commander.GetData(130, out skillTID);
				}
				else if (a_Index == 5)
				{
					commander.GetData(131, out skillTID);
				}
				else if (a_Index == 6)
				{
					commander.GetData(126, out skillTID);
				}
				return skillTID;
			}
		}
		else
		{
			// Table path: slots 1 to 3 read the Mos row of the commander's CMD_CUR_TMOS, slots 4
			// and 5 the CMD_GET_SKILL columns, and slot 6 CMD_TPSK_SP.
			long cmdTID = a_ChampionUID;
			long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", cmdTID);

			// 이전 등급의 기본값을 더해줌.
			if (a_Index == 1)
			{
				long MOS_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				skillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", MOS_TID);
			}
			else if (a_Index == 2)
			{
				long MOS_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				skillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", MOS_TID);
			}
			else if (a_Index == 3)
			{
				long MOS_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				skillTID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_2", MOS_TID);
			}
			else if (a_Index == 4)
			{
				skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_1", cmdTID);
			}
			else if (a_Index == 5)
			{
				skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_2", cmdTID);
			}
			else if (a_Index == 6)
			{
				skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP", cmdTID);
			}


			// MOS기본and 지휘관고유기 (SP는 하드코딩 됨)
			if ( a_Index == 1 || a_Index == 2 || a_Index == 3)
			{
				// Only for MOS slots, a positive base TID is advanced by grade - 1, so consecutive
				// grades map to consecutive TIDs. For example, base 5000 at table grade 3 becomes
				// 5002.
				if (skillTID > 0)
				{
					skillTID = skillTID + (cmdGrade - 1);
				}
			}

		}
		return skillTID;
	}

	public bool IsAutoUseSkill(long a_CMDUID, long a_Index)
	{
		// A skill counts as auto-used when its stored flag reads 0. The flag key comes from
		// GetSaveSkillParamName.
		bool ret = false;

		if(a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				long value;
				commander.GetData(GetSaveSkillParamName(a_Index), out value);

				if(value == 0L)
				{
					ret = true;
				}
			}
		}

		return ret;
	}

	public long GetSaveSkillParamName(long a_SkillType)
	{
		// Slots 1 to 5 map to their own data keys. Any other slot, including 6, falls back to
		// DEF_INIT_VALUE.
		long ret = CSReadOnly.DEF_INIT_VALUE;

		switch (a_SkillType)
		{
			case 1: ret = 133; break;
			case 2: ret = 134; break;
			case 3: ret = 135; break;
			case 4: ret = 136; break;
			case 5: ret = 137; break;
		}

		return ret;
	}

	/// <summary>
	/// 해당 지휘관의 스킬이 오픈되었는지 확인
	/// </summary>
	/// <param name="cmdUID"></param>
	/// <param name="skillIndex"></param>
	/// <returns></returns>
	public bool IsOpenSkill(long cmdUID, SkillIndexDef skillIndex)
	{
		// A slot opens once the commander's level reaches GetSkillOpenLevel. Slots whose open
		// level is 0 count as open at any level, and a missing commander reads as level 0.
		bool ret = false;
		long myCMDLevel = GetCMDLevel(cmdUID);
		long reqCMDOpenLevel = 0;

		reqCMDOpenLevel = GetSkillOpenLevel(cmdUID, skillIndex);
		if (myCMDLevel >= reqCMDOpenLevel)
		{
			ret = true;
		}
		else
		{
			ret = false;
		}
		return ret;
	}


	/// <summary>
	/// 스킬슬롯별로 스킬이 열리는 레벨
	/// </summary>
	/// <param name="cmdUID"></param>
	/// <param name="skillIndex"></param>
	/// <returns></returns>
	public long GetSkillOpenLevel(long cmdUID, SkillIndexDef skillIndex)
	{
		// Only MOS_1, CMD_1 and CMD_2 have a level gate (5, 15 and 20). Every other slot returns
		// 0, and cmdUID does not affect the result.
		long orignalValue = 0;

		if (skillIndex == CSCMDBasicInfo.SkillIndexDef.MOS_1)
		{
			orignalValue = 5;
		}
		else if (skillIndex == CSCMDBasicInfo.SkillIndexDef.CMD_1)
		{
			orignalValue = 15;
		}
		else if (skillIndex == CSCMDBasicInfo.SkillIndexDef.CMD_2)
		{
			orignalValue = 20;
		}

		return orignalValue;
	}

	/// <summary>
	/// 하나의 능력치에서 몇번째 스킬이 열리는지 알려줌.
	/// 리스트 개수가 1개 이상(복수)으로 응답될 수 있으니 대응 필요
	/// </summary>
	/// <param name="a_CMDUID"></param>
	public List<long> GetSkillOpenIndexList(long a_CMDUID)
	{
		// Compares the commander's current level with the old level kept in CSBattleObjectMgr's
		// battle data. It lists every slot whose open level falls in the range (old, current]. For
		// example, going from 14 to 20 lists slots 4 and 5. Slots with open level 0 are never
		// listed, and no level gain yields an empty list.
		List<long> openSkillIndexList = new List<long>();

		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);

			if(commander != null)
			{
				long currLv;
				commander.GetData((long)LanvoTra.ENUMLIST.Lv, out currLv);
				long preLv = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, (LanvoTra.ENUMLIST.Lv));
				if (currLv > preLv)
				{
					// The upper bound is the member count of SkillIndexDef, which equals the
					// highest slot number because the values run 1 to 6.
					long lastLeftSkillIndex = (long)Enum.GetValues(typeof(CSCMDBasicInfo.SkillIndexDef)).Length;
					for (long leftSkillIndex = 1; leftSkillIndex <= lastLeftSkillIndex; ++leftSkillIndex)
					{
						long reqLv = Instance.GetSkillOpenLevel(a_CMDUID, (CSCMDBasicInfo.SkillIndexDef)leftSkillIndex);
						if (reqLv > preLv && currLv >= reqLv)
						{
							openSkillIndexList.Add(leftSkillIndex);
						}
					}
				}
			}
		}

		return openSkillIndexList;
	}

	/// <summary>
	/// 하나의 능력치에서 몇번째 스킬이 열리는지 알려줌.
	/// </summary>
	/// <param name="a_CMDUID"></param>
	public List<long> GetSkillOpenIndexList(long a_CMDUID, long prevLV, long currLV)
	{
		// Same rule as the one-argument overload, but the caller supplies both levels. The
		// commander lookup only checks that the UID is owned.
		List<long> openSkillIndexList = new List<long>();

		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);

			if (commander != null && currLV > prevLV)
			{
				long lastSkillIndex = (long)Enum.GetValues(typeof(CSCMDBasicInfo.SkillIndexDef)).Length;
				for (long leftSkillIndex = 1; leftSkillIndex <= lastSkillIndex; ++leftSkillIndex)
				{
					long reqLv = Instance.GetSkillOpenLevel(a_CMDUID, (CSCMDBasicInfo.SkillIndexDef)leftSkillIndex);
					if (reqLv > prevLV && currLV >= reqLv)
					{
						openSkillIndexList.Add(leftSkillIndex);
					}
				}
			}
		}

		return openSkillIndexList;
	}

	/// 해당 지휘관의 스킬 강화(교육)가격
	public long GetCMDVisitPriceSilver(long a_UID)
	{
		// Price is grade * 1000 for grades 1 to 6. Any other grade, including 0 for a missing
		// commander, costs 0.
		long ret = 0;
		long cmdGrade = Instance.GetCMDCurGrade(a_UID);
		switch (cmdGrade)
		{
			case 1: ret = 1000; break;
			case 2: ret = 2000; break;
			case 3: ret = 3000; break;
			case 4: ret = 4000; break;
			case 5: ret = 5000; break;
			case 6: ret = 6000; break;
		}

		return ret;
	}

	public bool IsCMDHaveEquipItem(long a_CMDUID)
	{
		bool ret = false;

		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				// Delegates to the commander record; a missing commander or non-positive UID gives
				// false.
				ret = commander.IsEquipedItem();
			}
		}
		return ret;
	}

	/// <summary>
	/// Level cap formula of 20 plus 5 per grade, so grade 4 gives 40.
	/// </summary>
	private long GetMaxLevel_Grade(long cmdGrade)
	{
		return 20 + cmdGrade * 5;
	}

	public long GetAvailableMaxSlotCount()
	{
		return GlobalVar.CONST_MAX_TRAINING_SLOT;
	}

	/// 지휘관 등급별 색상
	public Color GetCMDColorByID(long cmd_uid)
	{
		// Reads the grade from the Commander table row, not from the live commander, then maps it
		// through GetCMDColor.
		long gradeNum = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", cmd_uid);
		return Instance.GetCMDColor(gradeNum);
	}
	
	public Color GetCMDColorByOriginID(long OriginID)
	{
		// Same mapping, but the grade comes from the CommanderTID table.
		long gradeNum = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", OriginID);
		return GetCMDColor(gradeNum);
	}

	/// 지휘관 등급별 이름컬러(HEX)
	public string GetCMDGradeColor(long cmdUID)
	{
		string colorGrade = string.Empty;
		long getCMDCurGrade = GetCMDCurGrade(cmdUID);
		// Below grade 5 gets the normal color, exactly 5 the rare color, and 6 and above the
		// unique color. A missing commander reads as grade 0 and gets the normal color.
		if (getCMDCurGrade < 5)
		{
			colorGrade = CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL;
		}
		else if (getCMDCurGrade == 5)
		{
			colorGrade = CSReadOnly.LBL_COLOR_HEX_CMD_RARE;
		}
		else if (getCMDCurGrade >= 6)
		{
			colorGrade = CSReadOnly.LBL_COLOR_HEX_CMD_UNIQUE;
		}
		return colorGrade;
	}

	public Color GetCMDColor(long gradeNum)
	{
		// Grade bands up to 2, 3-4, 5-6, 7-8, 9 and 10 pick successive colors from
		// CSItemBasicInfo. Grades of 0 or below hit the first band, and anything above 10 falls
		// back to that same first color.
		if (gradeNum <= 2)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
		}
		else if (gradeNum <= 4)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfQuality;
		}
		else if (gradeNum <= 6)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfNamed;
		}
		else if (gradeNum <= 8)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfRare;
		}
		else if (gradeNum <= 9)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfLegend;
		}
		else if (gradeNum <= 10)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfMix;
		}

		return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
	}

	// 지휘관을 고용할 때 Grade에 따른 필요 종자 갯수
	public long GetReqSeedOnTavern(long grade)
	{
		// Grades 1 to 9 each have their own seed count. Any other grade needs 1.
		long ret = 1;

		switch (grade)
		{
			case 1: ret = 1; break;
			case 2: ret = 3; break;
			case 3: ret = 5; break;
			case 4: ret = 8; break;
			case 5: ret = 12; break;
			case 6: ret = 15; break;
			case 7: ret = 20; break;
			case 8: ret = 30; break;
			case 9: ret = 50; break;
		}

		return ret;
	}

	// 지휘관 스킬 초기화 시 필요한 밀리터리 골드 갯수
	public int GetReqGoldOfInitCMDSkill(int grade)
	{
		// Grades up to 4 cost 5, then 20, 50, 100 and 300 for grades 5 to 8. Grade 9 and above
		// cost 500.
		if (grade <= 4)
		{
			return 5;
		}
		else if (grade == 5)
		{
			return 20;
		}
		else if (grade == 6)
		{
			return 50;
		}
		else if (grade == 7)
		{
			return 100;
		}
		else if (grade == 8)
		{
			return 300;
		}

		return 500;
	}

	// 지휘관 마스터리 초기화 시 필요한 밀리터리 골드 갯수
	public int GetReqGoldOfInitCMDMOS_Kor(int grade, int changedCount)
	{
		int[] checkArray =
		{
			// 4~5
			  5,  5, 3,  3, 2,  2
			// 6~7
			, 20, 18,  16, 14,  12, 10
			// 8~9
			, 50, 45, 40, 35, 30 , 25
			// 10~11
			, 100, 90, 80, 70, 60 , 50
			// 12~13
			, 300, 270, 240, 210, 180, 150
			// 14~15
			, 500, 450, 400, 350, 300, 250
		};
		// The table has six rows of six prices. The row is grade - 4 clamped to 0..5, so grades up
		// to 4 share the first row and grades 9 and up the last. The column is changedCount capped
		// at 5. For grade 7 and changedCount 2, the index is 3 * 6 + 2 = 20, which gives 80.
		changedCount = Math.Min(changedCount, 5);
		int GradeToIndex = grade - 4;
		GradeToIndex = Math.Max(GradeToIndex, 0);
		GradeToIndex = Math.Min(GradeToIndex, 5);
		int index = GradeToIndex * 6 + changedCount;
		return checkArray[index];

	}

	public int GetReqGoldOfInitCMDMOS_Cha(int Grade)
	{
		// Same steps as GetReqGoldOfInitCMDSkill up to grade 9, but grades outside 1 to 9 return
		// 0.
		if (Grade >= 1 && Grade <= 4) { return 5; }
		else if (Grade == 5) { return 20; }
		else if (Grade == 6) { return 50; }
		else if (Grade == 7) { return 100; }
		else if (Grade == 8) { return 300; }
		else if (Grade == 9) { return 500; }

		return 0;
	}

	public int GetReqTicketOfInitCMDMOS(int Grade)
	{
		// Grades outside 1 to 10 return 0, and grades 9 and 10 share the same count.
		if (Grade >= 1 && Grade <= 4) { return 1; }
		else if (Grade == 5) { return 4; }
		else if (Grade == 6) { return 10; }
		else if (Grade == 7) { return 20; }
		else if (Grade == 8) { return 60; }
		else if (Grade == 9) { return 99; }
		else if (Grade == 10) { return 99; }

		return 0;
	}

	/// 지휘관 승급시 필요한 하위 지휘관 갯수
	public int GetReqItemCountOfChangeStatus(int cmd_grade)
	{
		// Grades up to 5 need 1, grades 6 to 8 need grade - 4, and anything from 9 up needs 5.
		if (cmd_grade <= 5)
		{
			return 1;
		}
		else if (cmd_grade == 6)
		{
			return 2;
		}
		else if (cmd_grade == 7)
		{
			return 3;
		}
		else if (cmd_grade == 8)
		{
			return 4;
		}
		else if (cmd_grade == 9)
		{
			return 5;
		}
		else if (cmd_grade == 10)
		{
			return 5;
		}

		return 5;

	}

	// 능력치 초기화 시 필요한 밀리터리 골드 갯수
	public int GetReqGoldOfInitSkillPoint(int Grade)
	{
		// Three grade bands: 1-4, 5-6 and 7-10. Grades outside 1 to 10 return 0.
		if (Grade >= 1 && Grade <= 4)
		{
			return 10;
		}
		else if (Grade >= 5 && Grade <= 6)
		{
			return 20;
		}
		else if (Grade >= 7 && Grade <= 10)
		{
			return 30;
		}

		return 0;
	}

    private bool IsBufAbsoluteValue(string FieldName)
    {
        // AE field names whose value is displayed as a plain number with no percent sign.
        if (FieldName == "CAE_PATK") return true;
        else if (FieldName == "CAE_PDEF") return true;
        else if (FieldName == "CAE_TATK") return true;
        else if (FieldName == "CAE_TDEF") return true;
        else if (FieldName == "CAE_SPD") return true;
        else if (FieldName == "CAE_GRD") return true;
        else if (FieldName == "CAE_DMG_COR") return true;
        else if (FieldName == "CAE_TBTL_ASPE") return true;
        else if (FieldName == "CAE_TBTL_LEN") return true;

        return false;
    }

    private bool IsBufPermillageValue(string FieldName)
    {
		// AE field names whose stored value is per mille and is displayed as a percentage.
		if (FieldName == "CAE_CRI") return true;
		else if (FieldName == "CAE_CATK") return true;
		else if (FieldName == "CAE_PDOD") return true;
		else if (FieldName == "CAE_TDOD") return true;
		else if (FieldName == "CAE_HIT") return true;
		else if (FieldName == "CAE_CURE") return true;
		return false;
	}
	
	private string GetStringOfSupprotBuffValue(string fieldName, long value)
	{
		// Absolute fields print the number as is. Per-mille fields are divided by 1000 and
		// multiplied by 100, so 150 shows as 15% and 155 as 15.5%. Every other field prints the
		// raw value followed by a percent sign.
		if (IsBufAbsoluteValue(fieldName))
		{	
			return value.ToString();
		}
		else if (IsBufPermillageValue(fieldName))
		{
			return (value / 1000.0f * 100).ToString() + "%";
		}
		return value.ToString() + "%";
	}

	/// 칭호가 미션 캐릭터 능력치를 상승시키는 값을 능력치 이름으로 반환(ex/ 지휘관 공격력 +10%)
	public List<string> GetStringNameOfAEPowerList(long AEID, int Index, out bool isSignal)
    {
        // For every AEProperty row, its AP_ENGNAME is used as the column name to read from the
        // AE_Commander row of AEID. Zero values and GlobalVar.ErrorValue are skipped. The rest
        // become the row's AP_KORNAME, a space, and the formatted value, with a plus sign when
        // positive.
        string temp = null;

        List<string> stringList = new List<string>();
        isSignal = true;

        long includeIndex;
        CSVStream properties = CSVDataParser.Instance.GetCSVTable("AEProperty");
		List<string> Keys = properties.GetKeyList();
        for (int i = 0, count = Keys.Count; i < count; ++i)
        {
            string lastKey = Keys[i];

			// The row key is parsed to an integer so the same row's AP_KORNAME can be looked up by
			// number.
			includeIndex = CSVStream.GetInt(lastKey);

            string FieldName = properties.GetStringData(lastKey, "AP_ENGNAME");

            long nValue = CSVDataParser.Instance.GetCSVIntData("AE_Commander", FieldName, AEID); 

            if (nValue != 0 && nValue != GlobalVar.ErrorValue)
            {
                string strValue = string.Empty;
                if (nValue > 0) strValue = "+";

				strValue += GetStringOfSupprotBuffValue(FieldName, nValue);

				temp = CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", includeIndex) + " " + strValue;
                stringList.Add(temp);

                // isSignal becomes false only if the entry that brings the list to Index items is
                // negative. With Index 2 and a second entry of -50, it is false. If the list never
                // reaches Index, it stays true.
                if (stringList.Count == Index)
                {
                    if (nValue < 0) isSignal = false;
                }
            }
        }

        Keys = null;
        properties = null;
        return stringList;
    }
	#region 장교 관련
	// 장교 버프 관련
	public long GetSupporterBuf_Kor(int Position, LanvoTra.PlayerData.Commander commander,
		out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
	{
		// All outputs start at 0 and stay 0 for a null commander or a position other than SUP_1 to
		// SUP_3. The return value is the position's fixed ID, or 0 otherwise.
		long ret = 0;
		// 장교 버프 타입과 증가량 원본 값을 먼저 추려낸다.
		PlusType1 = 0;
		PlusValue1 = 0;
		PlusType2 = 0;
		PlusValue2 = 0;

		if (commander != null)
		{
			float nMy_str = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_MY_STR);
			float nMy_int = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_MY_INT);
			float nMy_wil = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_MY_WIL);
			// Enchant adds 20% per reinforce level, and evolution multiplies directly, so
			// evolution 0 gives no buff. With STR+INT+WIL = 200, reinforce 2 (factor 1.4) and
			// evolution 3, SUP_1 and SUP_3 give 200 * 1.4 * 3 / 8 = 105 for both values. SUP_2
			// divides by 16, giving 52.5, which truncates to 52 for the first value only.
			float nEnchant = 1 + (commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_REINFORCE) * 0.2f);
			float nEvolution = commander.GetVarValue((int)LanvoTra.ENUMLIST.CMD_EVOLUTION);

			switch ((CSFormInfo.Position_Def)Position)
			{
				case CSFormInfo.Position_Def.SUP_1:
					{
						ret = 4001;
						PlusType1 = 100011;
						PlusType2 = 100018;

						float tempValue = nMy_str + nMy_int + nMy_wil;
						tempValue = tempValue * nEnchant * nEvolution / 8.0f;

						// The cast to long drops the fractional part.
						PlusValue1 = (long)tempValue;
						PlusValue2 = (long)tempValue;
					}
					break;
				case CSFormInfo.Position_Def.SUP_2:
					{
						ret = 4011;
						PlusType1 = 100023;
						PlusType2 = 100024;

						float tempValue = nMy_str + nMy_int + nMy_wil;
						tempValue = tempValue * nEnchant * nEvolution / 16.0f;

						PlusValue1 = (long)tempValue;
						PlusValue2 = 0;
					}
					break;
				case CSFormInfo.Position_Def.SUP_3:
					{
						ret = 4021;
						PlusType1 = 100008;
						PlusType2 = 100016;

						float tempValue = nMy_str + nMy_int + nMy_wil;
						tempValue = tempValue * nEnchant * nEvolution / 8.0f;

						PlusValue1 = (long)tempValue;
						PlusValue2 = (long)tempValue;
					}
					break;
				default:
					break;
			}
		}
		return ret;
	}

	public long GetSupporterBuf(int Position, LanvoTra.PlayerData.Commander commander, out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
	{
		// Passes every argument through to GetSupporterBuf_Kor unchanged.
		return GetSupporterBuf_Kor(Position, commander, out PlusType1, out PlusValue1, out PlusType2, out PlusValue2);
	}

	public string GetStringNameOfSupprotTitle(int position)
	{
		// Positions 10, 11 and 12 return their own title string. Any other position returns null.
		switch (position)
		{
			case 10:
				return StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.HERO_3900717);
			case 11:
				return StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.HERO_3900721);
			case 12:
				return StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.HERO_3900724);
		}
		return null;

	}

	/// 보조 지휘관을 배치하였을 때 특정 정보 스트링 획득
	public string GetStringNameOfSupprotBuff(int position, LanvoTra.PlayerData.Commander commander)
	{
		long PlusType1, PlusValue1, PlusType2, PlusValue2;
		// Starts from a fixed header string. For each buff with a positive value, it appends a
		// prefix string, the matching property's AP_KORNAME and its formatted value, each preceded
		// by the {N} marker. Buff types are matched by resolving each AEProperty AP_ENGNAME
		// through GetEnum.
		GetSupporterBuf(position, commander, out PlusType1, out PlusValue1, out PlusType2, out PlusValue2);

		CSVStream properties = CSVDataParser.Instance.GetCSVTable("AEProperty");

		string ret = StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.PORT_LB_TROOPS_CHAMPION_PLUS_BATTLE);

		string Powerup1 = null;
		string Powerup2 = null;

		// AE_Property, AE_KorName수정으로 인한 키 값 수정
		List<string> Keys = properties.GetKeyList();
		for (int i = 0, count = Keys.Count; i < count; ++i)
		{
			long lastKey = CSVStream.GetInt(Keys[i]);

			string EngName = CSVDataParser.Instance.GetCSVData("AEProperty", "AP_ENGNAME", lastKey);
			long includeIndex = GetEnum(EngName);

			// Because of the else-if, one AEProperty row can only fill the first buff even if it
			// also matches the second. When several rows match the same type, the last one wins.
			if (PlusValue1 > 0 && PlusType1 == includeIndex)
			{
				Powerup1 = StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.PORT_LB_TROOPS_ABILITY_NAME_PLUS_SPAC) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", lastKey);
				Powerup1 = Powerup1 + " +" + GetStringOfSupprotBuffValue(EngName, PlusValue1);
			}
			else if (PlusValue2 > 0 && PlusType2 == includeIndex)
			{
				Powerup2 = StringManager.Instance.GetOriginStringFromStringTable((int)StringIDDefines.PORT_LB_TROOPS_ABILITY_NAME_PLUS_SPAC) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", lastKey);
				Powerup2 = Powerup2 + " +" + GetStringOfSupprotBuffValue(EngName, PlusValue2);
			}
		}

		if (Powerup1 != null)
		{
			ret += "{N}" + Powerup1;
		}
		if (Powerup2 != null)
		{
			ret += "{N}" + Powerup2;
		}

		Keys = null;
		properties = null;

		return ret;
	}

	// 레이드 버프 매트릭스
	public string GetStringNameOfRaidBuff(long buffID, long isLeft)
	{

		// Returns null for every argument.
		return null;
	}

	#endregion
	#region 지휘관 숙달도
	// 지휘관TID + 지휘관등급으로 숙달도ID 만들기
	public long GetCMDManagementID(long CMD_TID)
	{
		// Both columns come from the CMDMastery row keyed by the commander TID and are combined as
		// type * 100 + grade, so 7 and 4 give 704.
		long Management = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_TYPE_TMOS", CMD_TID);
		long Grade = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMD_GRADE", CMD_TID);
		return Management * 100 + Grade;
	}

	// 숙달도 TID = 장막타입 * 100 + 현재 등급
	public long GetCMDMasteryTID(long a_CMDUID)
	{
		long mosTID = 0;
		if (a_CMDUID > 0)
		{
			// Uses the CMD_TYPE_TMOS of the commander's TID with the current grade. For example,
			// type 7 at grade 5 gives 705, and the key shifts each time the commander evolves.
			long mosType = GetCMDMOSType(a_CMDUID);
			long curAwakenTier = GetCMDCurGrade(a_CMDUID);

			mosTID = mosType * 100 + curAwakenTier;
		}
		return mosTID;
	}

	public long GetCMDMinGradeMasteryTID(long a_CMDUID)
	{
		long mosTID = 0;
		if (a_CMDUID > 0)
		{
			long mosType = GetCMDMOSType(a_CMDUID);
			// Same formula with the CMD_MIN_GRADE column, so the key stays fixed across evolution.
			// The tooltip and awakening gains read this row.
			long curAwakenTier = GetCMDMinGrade(a_CMDUID); // 최소 추가 능력치는 등급에 따라 변하지 않음

			mosTID = mosType * 100 + curAwakenTier;
		}
		return mosTID;
	}

	public long GetCMDMinGrade(long a_CMDUID)
	{
		long minGrade = 0;
		if (a_CMDUID > 0)
		{
			// Resolves the TID through GetCMDTID, so an unowned UID passes 0 and gets minimum
			// grade 0.
			long TID = Instance.GetCMDTID(a_CMDUID);
			minGrade = GetCMDMinGrade_TID(TID);
		}
		return minGrade;
	}

	public long GetCMDMinGrade_TID(long a_CMDTID)
	{
		long minGrade = 0;
		if (a_CMDTID > 0)
		{
			minGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_MIN_GRADE", a_CMDTID);
		}
		return minGrade;
	}

	// 보석 개방 요구 밀리터리 보석
	public long GetPriceOpenJewelSlot(long a_CMDUID)
	{
		// Cost is 100 per minimum grade, so minimum grade 3 costs 300. An unowned UID has minimum
		// grade 0 and costs 0.
		long result = 100;
		long minGrade = GetCMDMinGrade(a_CMDUID);
		result = result * minGrade;
		return result;
	}

	public long GetCMDFormID(long a_CMDUID)
	{
		long formID = 0;
		if (a_CMDUID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				// Uses the TID held on the commander record itself. The form ID then links the
				// commander to its CommanderVoice rows.
				formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", commander.GetCMD_TID());
			}
		}
		return formID;
	}

	public long GetCMDFormID_ByTID(long a_CMDTID)
	{
		long formID = 0;
		if (a_CMDTID > 0)
		{
			formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", a_CMDTID);
		}
		return formID;
	}

	// 강화(숙련도) 할 떄 조건이 되는 경험치
	public long GetCMDPlusReinforceValue_STR(long a_CMDUID, long a_ResultReinforceLV)
	{
		// Thin wrappers that fix the CMDMastery stat column for GetCMDPlusReinforceValue.
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_STR");
	}
	public long GetCMDPlusReinforceValue_INT(long a_CMDUID, long a_ResultReinforceLV)
	{
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_INT");
	}
	public long GetCMDPlusReinforceValue_WIL(long a_CMDUID, long a_ResultReinforceLV)
	{
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_WIL");
	}
	public long GetCMDPlusReinforceValue(long a_CMDUID, long a_ResultReinforceLV, string a_ColumnName)
	{
		long ret = 0;

		if (a_CMDUID > 0)
		{
			// The gain is the per-level base value from the current-grade mastery row times the
			// number of enchant levels added. For example, base 12 going from level 1 to 4 gives
			// 36. A target at or below the current level, a non-positive UID, or a mastery TID of
			// 0 yields 0.
			long nCurEnchantLV = GetCMDCurEnchantLV(a_CMDUID);
			long nResultEnchantLV = a_ResultReinforceLV; //변화후 숙련도
			if (nResultEnchantLV > nCurEnchantLV)
			{
				long cMDMasteryTID = Instance.GetCMDMasteryTID(a_CMDUID);
				if (cMDMasteryTID > 0)
				{
					long iBaseValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", a_ColumnName, cMDMasteryTID);
					long nCountEnchant = nResultEnchantLV - nCurEnchantLV;
					ret = iBaseValue * nCountEnchant;
				}
			}
		}

		return ret;
	}
	// 각성 할 떄 능력치 변화량
	public long GetCMDPlusAwakeningValue_STR(long a_CMDUID, long a_ResultAwakeningLV)
	{
		// Thin wrappers that fix the CMDAWK_ stat column for GetCMDPlusAwakeningValue.
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_STR");
	}

	public long GetCMDPlusAwakeningValue_INT(long a_CMDUID, long a_ResultAwakeningLV)
	{
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_INT");
	}

	public long GetCMDPlusAwakeningValue_WIL(long a_CMDUID, long a_ResultAwakeningLV)
	{
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_WIL");
	}

	public long GetCMDPlusAwakeningValue(long a_CMDUID, long a_ResultAwakeningLV, string a_ColumnName)
	{
		long ret = 0;

		if (a_CMDUID > 0)
		{
			// Same calculation over awakening levels, but the base comes from the minimum-grade
			// mastery row, so the per-level value does not change with evolution.
			long nCurAwakeningLV = GetCMDCurAwakening(a_CMDUID);
			long nResultAawkeningLV = a_ResultAwakeningLV; //변화후 각성값
			if (nResultAawkeningLV > nCurAwakeningLV)
			{
				long cMDMasteryTID = Instance.GetCMDMinGradeMasteryTID(a_CMDUID);
				if (cMDMasteryTID > 0)
				{
					long iBaseValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", a_ColumnName, cMDMasteryTID);
					long nCountEnchant = nResultAawkeningLV - nCurAwakeningLV;
					ret = iBaseValue * nCountEnchant;
				}
			}
		}

		return ret;
	}

	public string GetAbilityName(ENUMLIST a_EnumValue)
	{
		// Maps each listed stat enum to a localized label. Any other enum returns an empty string.
		string ret = string.Empty;
		switch (a_EnumValue)
		{
			case ENUMLIST.CMD_ATK_SPD_PER: // 기본 공격속도
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__4");
				break;
			case ENUMLIST.CMD_MOVING_SPD_PER: // 이동속도
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__17");
				break;
			case ENUMLIST.CMD_CRI_DMG_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__5");
				break;
			case ENUMLIST.CMD_BLK_PER: // 방패 막기
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__21");
				break;
			case ENUMLIST.CMD_MEN_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__19");
				break;
			case ENUMLIST.CMD_DEF_SUP:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__6");
				break;
			case ENUMLIST.CMD_INT_SUP:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__7");
				break;
			case ENUMLIST.CMD_WIL_SUP:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__8");
				break;
			case ENUMLIST.CMD_DEF_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__9");
				break;
			case ENUMLIST.CMD_MD_DEF_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__10");
				break;
			case ENUMLIST.UNITASS_MOVING_SPD_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__11");
				break;
			case ENUMLIST.UNITASS_ATK_SPD_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__12");
				break;
			case ENUMLIST.UNITASS_ATK_RANGE_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__13");
				break;
			case ENUMLIST.UNITASS_COUNTER_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__14");
				break;
			case ENUMLIST.UNITASS_CRI_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__15");
				break;
			case ENUMLIST.UNITASS_BLK_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__16");
				break;
			case ENUMLIST.UNITASS_ATK_SUP:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__18");
				break;
			case ENUMLIST.UNITASS_CRI_DMG_PER:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__20");
				break;
			case ENUMLIST.PER_HP_ADD_2:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__22");
				break;
				// 경신용 인포 (CMD_INFO.CMD_INFO)
			case ENUMLIST.CMD_MY_AWAKENING:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__3");
				break;
			case ENUMLIST.MC_P_ATK:
				ret = CSUtils.GetLocalString("CSCMDBasicInfo__2");
				break;
		}

		return ret;
	}

	public bool IsAbilityPercent(ENUMLIST a_EnumValue)
	{
		// Says whether a stat is shown as a percentage, for the same set of stats that
		// GetAbilityName covers. Unlisted stats default to false.
		bool ret = false;

		switch (a_EnumValue)
		{
			case ENUMLIST.CMD_ATK_SPD_PER: // 기본 공격속도
				ret = false;
				break;
			case ENUMLIST.CMD_MOVING_SPD_PER: // 이동속도
				ret = true;
				break;
			case ENUMLIST.CMD_CRI_DMG_PER:
				ret = true;
				break;
			case ENUMLIST.CMD_BLK_PER: // 방패 막기
				ret = true;
				break;
			case ENUMLIST.CMD_MEN_PER:
				ret = false;
				break;
			case ENUMLIST.CMD_DEF_SUP:
				ret = false;
				break;
			case ENUMLIST.CMD_INT_SUP:
				ret = true;
				break;
			case ENUMLIST.CMD_WIL_SUP:
				ret = true;
				break;
			case ENUMLIST.CMD_DEF_PER:
				ret = true;
				break;
			case ENUMLIST.CMD_MD_DEF_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_MOVING_SPD_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_ATK_SPD_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_ATK_RANGE_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_COUNTER_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_CRI_PER:
				ret = false;
				break;
			case ENUMLIST.UNITASS_BLK_PER:
				ret = true;
				break;
			case ENUMLIST.UNITASS_ATK_SUP:
				ret = false;
				break;
			case ENUMLIST.UNITASS_CRI_DMG_PER:
				ret = true;
				break;
			case ENUMLIST.PER_HP_ADD_2:
				ret = false;
				break;
				// 경신용 인포 (CMD_INFO.CMD_INFO)
			case ENUMLIST.CMD_MY_AWAKENING:
				ret = false;
				break;
			case ENUMLIST.MC_P_ATK:
				ret = false;
				break;
		}

		return ret;
	}

	public float GetAbilityCalculateValue(long a_CMDUID, ENUMLIST a_EnumValue)
	{
		// Turns a stored stat into its display value. A missing commander gives 0.
		float ret = 0;

		LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
		if (commander != null)
		{
			float value = commander.GetVarValue((int)a_EnumValue);

			if (a_EnumValue == ENUMLIST.CMD_EVA_PER)
			{
				float myWIL = commander.GetVarValue((int)ENUMLIST.CMD_MY_WIL);
				// Evasion follows a saturating curve on willpower. WIL 0 adds nothing, WIL 4000
				// adds 62.5 - 0.5 * 62.5 = 31.25, and the bonus approaches 62.5 as WIL grows. The
				// stored value is then added.
				ret = 62.5f - 4000 / (4000 + myWIL) * 62.5f + value;
			}
			else if (a_EnumValue == ENUMLIST.UNITASS_EVA_PER)
			{
				float myWIL = commander.GetVarValue((int)ENUMLIST.CMD_WIL_ASS);
				ret = 62.5f - 4000 / (4000 + myWIL) * 62.5f + value;
			}
			else if (a_EnumValue == ENUMLIST.PLUS_ADD_UNITASS_ENEMY_MOS3)
			{
				// Stored value / 10 + 100, so 250 becomes 125.
				ret = (value / 10.0f) + 100; //추가
			}
			else if (a_EnumValue == ENUMLIST.MC_P_ATK || a_EnumValue == ENUMLIST.UNITASS_ATK_RANGE_PER ||
				a_EnumValue == ENUMLIST.CMD_MY_AWAKENING ||
				a_EnumValue == ENUMLIST.CMD_CRI_DMG_PER ||
				a_EnumValue == ENUMLIST.UNITASS_MOVING_SPD_PER ||
				a_EnumValue == ENUMLIST.PER_HP_ADD_2 ||
				a_EnumValue == ENUMLIST.UNITASS_CRI_DMG_PER ||
				a_EnumValue == ENUMLIST.UNITASS_BLK_DMG_REDUCE_PER ||
				(int)a_EnumValue == 40124 || (int)a_EnumValue == 40170 || (int)a_EnumValue == 40139 ||
				(int)a_EnumValue == 40160 || (int)a_EnumValue == 40148 || (int)a_EnumValue == 40165 ||
				a_EnumValue == ENUMLIST.CMD_PLUS_RESIST)
			{
				// The listed stats, including several matched by raw enum number, are already in
				// display units and pass through unchanged.
				ret = value;
			}
			else
			{
				// Every other stat is stored at ten times its display value, so 155 becomes 15.5.
				ret = value / 10.0f;
			}
		}

		return ret;
	}
	#endregion

	#region 지휘관 숙련도
	/// 강화경험치 획득(숙련도 정보창 진입애니메이션)
	public long GetTotalEnchantEXP(List<long> UIDList)
	{
		// Sums master points plus the awakening bonus for every positive UID found in player data.
		// A null list, non-positive UIDs and unknown commanders add nothing.
		long getTotalEnchantValue = 0;

		if (UIDList != null)
		{
			for (int i = 0; i < UIDList.Count; ++i)
			{
				if (UIDList[i] > 0)
				{
					LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(UIDList[i]);
					if (commander != null)
					{
						// 승급추가 강화수치
						getTotalEnchantValue += commander.GetMyMasterPoint();
						getTotalEnchantValue += commander.GetPlusMyMasterPointByAwaken();
					}
				}
			}
		}

		return getTotalEnchantValue;
	}
	#endregion

	#region CMDVoice 관련
	/// 지휘관ID로 보이스리스트 구해오기
	public List<long> GetCMDVoiceList(long cmdUID)
	{
		List<long> voiceList = new List<long>();
		// Resolves the TID through GetCMDTID, where an unowned UID gives 0, and delegates to the
		// TID form.
		long cmdTID = GetCMDTID(cmdUID);
		voiceList = GetCMDVoiceList_ByTID(cmdTID);
		return voiceList;
	}

	/// 지휘관 TID로 Voice 리스트 구해오기
	public List<long> GetCMDVoiceList_ByTID(long cmdTID)
	{
		List<long> voiceList = new List<long>();
		long formID = GetCMDFormID_ByTID(cmdTID);
		// Asks the parser for the CommanderVoice entries whose RES_CMD_VOICE_CMD column matches
		// the form ID as text. The empty list created above is replaced by that result.
		voiceList = CSVDataParser.Instance.GetColumnSameList("CommanderVoice", "RES_CMD_VOICE_CMD", formID.ToString());
		return voiceList;
	}

	/// 보이스 TID로 보이스파일 가져오기
	public string GetCMDVoicePath(long voiceTID)
	{
		string ret = string.Empty;

		string FILE = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_FILE", voiceTID);
		string PATH = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_PATH", voiceTID);
		// Path and file are joined with no separator, so any directory separator must already be
		// part of the path value.
		ret = PATH + FILE;

		return ret;
	}

	#endregion
}
