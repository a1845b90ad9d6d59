/*
 * Keeps alarm objects, cloned from a single prefab through CS2DAssetManager, attached to named
 * controls of UI prefabs, and decides for each one whether its condition currently holds.
 * OnRegisterAlarm creates a clone for a prefab, control and AlarmType, records the type under a
 * "Prefab-Control" key in m_DicData, and passes the clone and the condition result to its CSC9_1
 * component; registering the same pair again refreshes the clone instead. The condition is found
 * by reflection: a public method on this class named after the control, with "_" and the type name
 * appended for non-Normal types. OnUpdateAlarms refreshes keys whose UI prefab is active and tears
 * down the rest, while the OnRemove methods destroy clones and drop keys. The manager survives
 * scene loads and keeps a per-weekday cache of daily dungeons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

/// <summary>
/// Every public condition method in the Condition region is looked up by name, so its name must
/// equal a control name, or a control name plus "_Time". It must stay public, take two strings and
/// return bool. A renamed or non-public method is simply not found, and that alarm's condition
/// reads false.
/// </summary>
public class CSAlarmManager : TSingleton<CSAlarmManager> {

	// 알람 생성
	// 알람 내용 갱신
	// 알람 삭제
	// 특정조건

	public enum AlarmType
	{
		Normal		= 0,
		/// <summary>
		/// Time ranks above Normal, so when a Time alarm is opened or updated, an existing Normal
		/// clone of the same control is passed along as its companion object.
		/// </summary>
		Time		= 1,
		/// <summary>
		/// EnumEnd bounds the loops that walk all types. Any new type placed before it is included
		/// in the destroy loops and in the lower-type scan of OnOpenAlarmData and
		/// OnUpdateAlarmData.
		/// </summary>
		EnumEnd,
	}

	//--------------------------------------------------------------------------
	private int mToday;

	//--------------------------------------------------------------------------
	private string m_AlarmPrefabName = "c9_1";
	/// <summary>
	/// Maps "Prefab-Control" keys to the alarm types opened for that control. Clone names are
	/// rebuilt from the control name and type, so this list and the live clone names must be kept
	/// in step.
	/// </summary>
	private Dictionary<string/*{PrefabName}+"-"+{ControlName}*/, List<AlarmType>> m_DicData = new Dictionary<string, List<AlarmType>>();

	/// <summary>
	/// Holds the Nation rows whose NAT_INIT_TYPE matches mToday. IsReadyDailyDun fills it lazily
	/// and rebuilds it only when the weekday changes.
	/// </summary>
	private List<long>			mTodayDungeonList	= new List<long>();
	//--------------------------------------------------------------------------
	protected override void Awake()
	{
		// A second copy, for example one placed in a scene loaded later, destroys its own
		// GameObject, so the first instance stays the one that persists.
		if (FindObjectsOfType(GetType()).Length>1)
		{
			Destroy(gameObject);
		}
		else
		{
			// Keeps the surviving manager alive across scene loads so m_DicData and the day cache
			// are not lost.
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Has three outcomes. An unknown key creates the list and the first clone. A known key with a
	/// new type adds a clone. A known key and type refreshes the existing clone, or recreates it if
	/// the clone has vanished. Example: ("P", "C", Time) uses key "P-C" and clone name
	/// "c9_1_Alarm_CTime".
	/// </summary>
	public void OnRegisterAlarm(string a_PrefabName, string a_ControlName, AlarmType type = AlarmType.Normal)
	{
		string sDicKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
		string GOName = GetAlarmName(a_ControlName, type);
		// DicData Key Not Found
		if(m_DicData.ContainsKey(sDicKeyStr) == false)
		{
			// Create
			GameObject GO = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
			// When OpenClone returns null nothing is recorded, so a later call tries creation
			// again.
			if(GO != null)
			{
				List<AlarmType> aList = new List<AlarmType>();
				aList.Add(type);
				// The key must be added before OnOpenAlarmData runs, because it reads m_DicData by
				// this key and the indexer throws KeyNotFoundException for an absent key.
				m_DicData.Add(sDicKeyStr, aList);

				// Renaming the clone lets GetClone and DestroyClone find it later through
				// GetAlarmName.
				GO.name = GOName;
				OnOpenAlarmData(a_PrefabName, a_ControlName, GO, type);
			}
		}
		else
		{
			List<AlarmType> aList = m_DicData[sDicKeyStr];
			// Not Found
			if(aList.Contains(type) == false)
			{
				GameObject GO = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
				if(GO != null)
				{
					aList.Add(type);
					GO.name = GOName;
					OnOpenAlarmData(a_PrefabName, a_ControlName, GO, type);
				}
			}
			else
			{
				// The type is already recorded, so the live clone is looked up by its derived
				// name.
				GameObject GO = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, GOName);
				// Update
				if(GO != null)
				{
					OnUpdateAlarmData(a_PrefabName, a_ControlName, GO, type);
				}
				else
				{
					// 삭제
					OnCloseAlarm(a_PrefabName, a_ControlName, type);
					// 생성
					GO = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
					if(GO != null)
					{
						// OnCloseAlarm just removed the type from aList, so it is added back here
						// for the fresh clone. If OpenClone returns null, the type stays removed.
						aList.Add(type);
						GO.name = GOName;
						OnOpenAlarmData(a_PrefabName, a_ControlName, GO, type);
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys the clone for one type and removes that type from the key's list.
	/// </summary>
	public void OnCloseAlarm(string a_PrefabName, string a_ControlName, AlarmType type = AlarmType.Normal)
	{
		string sDicKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
		// A missing key or type is not treated as an error; it is only logged when CSUtils.IsDebug
		// returns true.
		if(m_DicData.ContainsKey(sDicKeyStr))
		{
			List<AlarmType> aList = m_DicData[sDicKeyStr];
			if(aList.Contains(type))
			{
				string GOName = GetAlarmName(a_ControlName, type);
				TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, GOName);

				if(aList.Count > 0)
				{
					// The key stays in m_DicData even when its list becomes empty. Whole keys are
					// dropped by OnRemoveAlarmsDicKey and OnRemoveAlarms(string).
					aList.Remove(type);
				}
				else
				{
					m_DicData[sDicKeyStr] = null;
					m_DicData.Remove(sDicKeyStr);
				}
			}
			else
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("Can Not Found Type : [ " + type + " ]");
				}
			}
		}
		else
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("Can Not Found Key : [ " + sDicKeyStr + " ]");
			}
		}
	}

	/// <summary>
	/// Runs a refresh pass over every key. Controls of active UI prefabs get their alarms updated,
	/// and keys of inactive prefabs are torn down.
	/// </summary>
	public void OnUpdateAlarms()
	{
		// Keys are copied first because OnRemoveAlarmsDicKey removes entries, and changing a
		// Dictionary while enumerating its Keys throws InvalidOperationException.
		List<string> aKeyList = new List<string>(m_DicData.Keys);
		for(int i = 0; i < aKeyList.Count; ++i)
		{
			string sPrefabName = string.Empty;
			string sControlName = string.Empty;
			GetNamesFromDicKey(aKeyList[i], out sPrefabName, out sControlName);

			// The prefab name comes from splitting the key, so it must match the text passed at
			// registration.
			if(TSingleton<UIPrefabManager>.Instance.IsUIActivate(sPrefabName))
			{
				OnUpdateAlarms(aKeyList[i]);
			}
			else
			{
				OnRemoveAlarmsDicKey(aKeyList[i]);
			}
		}
	}

	/// <summary>
	/// Refreshes every recorded type of one control without checking whether its prefab is active.
	/// </summary>
	public void OnUpdateAlarm(string a_PrefabName, string a_ControlName)
	{
		string sDicKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
		OnUpdateAlarms(sDicKeyStr);
	}
	
	/// <summary>
	/// Copies the keys for the same reason as OnUpdateAlarms, then removes each key together with
	/// all its clones.
	/// </summary>
	public void OnRemoveAlarms()
	{
		List<string> aKeyList = new List<string>(m_DicData.Keys);
		for(int i = 0; i < aKeyList.Count; ++i)
		{
			string sDicKey = aKeyList[i];
			OnRemoveAlarmsDicKey(sDicKey);
		}
	}

	/// <summary>
	/// Updates each recorded type's clone and recreates it when GetClone finds nothing. Unknown
	/// keys are ignored.
	/// </summary>
	private void OnUpdateAlarms(string dicKey)
	{
		string sPrefabName = string.Empty;
		string sControlName = string.Empty;
		GetNamesFromDicKey(dicKey, out sPrefabName, out sControlName);

		if(m_DicData.ContainsKey(dicKey))
		{
			List<AlarmType> aList = m_DicData[dicKey];
			// Iterates over a copy because the recreate branch removes and re-adds the type in
			// aList during the loop.
			List<AlarmType> aCopyList = new List<AlarmType>(aList);
			for(int j = 0; j < aCopyList.Count; ++j)
			{
				AlarmType type = aCopyList[j];
				string sGOName = GetAlarmName(sControlName, type);
				GameObject GO = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, sGOName);
				if(GO != null)
				{
					OnUpdateAlarmData(sPrefabName, sControlName, GO, type);
				}
				else
				{
					OnCloseAlarm(sPrefabName, sControlName, type);
					GO = TSingleton<CS2DAssetManager>.Instance.OpenClone(m_AlarmPrefabName);
					if(GO != null)
					{
						GO.name = sGOName;
						// Re-adds the type that OnCloseAlarm just removed, appending it at the end
						// of aList.
						aList.Add(type);
						OnOpenAlarmData(sPrefabName, sControlName, GO, type);
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys clones for every AlarmType, not just the recorded ones, then clears the list and
	/// removes the key.
	/// </summary>
	private void OnRemoveAlarmsDicKey(string a_DicKey)
	{
		string sPrefabName = string.Empty;
		string sControlName = string.Empty;
		GetNamesFromDicKey(a_DicKey, out sPrefabName, out sControlName);

		if(m_DicData.ContainsKey(a_DicKey))
		{					
			List<AlarmType> aList = m_DicData[a_DicKey];
			// Runs from Normal up to but not including EnumEnd, which today means Normal and Time.
			for(AlarmType type = AlarmType.Normal; type < AlarmType.EnumEnd; ++type)
			{
				string sGOName = GetAlarmName(sControlName, type);
				TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, sGOName);
			}					
			aList.Clear();
			m_DicData[a_DicKey] = null;
			m_DicData.Remove(a_DicKey);
		}
	}

	/// <summary>
	/// Removes alarms for every control under a prefab. The prefab's root object is looked up as a
	/// control carrying the prefab's own name, and each descendant's name is tried as a control
	/// name. Nothing changes when that root object is not found.
	/// </summary>
	public void OnRemoveAlarms(string a_PrefabName)
	{
		GameObject ExpandKeyGO = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(a_PrefabName, a_PrefabName);
		if(ExpandKeyGO==null)
		{
			return;
		}

		List<string> aRemoveKeyList = new List<string>();
		// Passing true includes inactive children. GetComponentsInChildren also returns the root's
		// own Transform, so the root name is tried as a control too.
		Transform[] childList = ExpandKeyGO.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in childList)
		{
			string sControlName = child.name;
			string sDicKeyStr = MakeDicKeyStr(a_PrefabName, sControlName);
			if (m_DicData.ContainsKey(sDicKeyStr))
			{					
				List<AlarmType> aList = m_DicData[sDicKeyStr];
				for (AlarmType type = AlarmType.Normal; type < AlarmType.EnumEnd; ++type)
				{
					string sGOName = GetAlarmName(sControlName, type);
					TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_AlarmPrefabName, sGOName);
				}					
				aList.Clear();
				m_DicData[sDicKeyStr] = null;
				m_DicData.Remove(sDicKeyStr);
			}
		}
	}
	//--------------------------------------------------------------------------
	private string MakeDicKeyStr(string a_PrefabName, string a_ControlName)
	{
		// Example: ("Main", "Btn") gives "Main-Btn".
		return a_PrefabName + "-" + a_ControlName;
	}
	/// <summary>
	/// Splits at every '-' and keeps only the first two parts; a key without a dash yields two
	/// empty names. Example: "Main-Btn" gives "Main" and "Btn", while "Main-Sub-Btn" gives "Main"
	/// and "Sub".
	/// </summary>
	private void GetNamesFromDicKey(string a_DicKey, out string a_PrefabName, out string a_ControlName)
	{
		string sPrefabName = string.Empty;
		string sControlName = string.Empty;
		string pattern = "-";
		string[] propList = a_DicKey.Split(pattern[0]);
		if (propList.Length>1)
		{
			sPrefabName = propList[0];
			sControlName = propList[1];
		}
		a_PrefabName = sPrefabName;
		a_ControlName = sControlName;
	}

	/// <summary>
	/// Appends the enum name with no separator, so control "Btn" yields "c9_1_Alarm_BtnNormal" and
	/// "c9_1_Alarm_BtnTime". Each type of a control therefore gets its own clone name.
	/// </summary>
	private string GetAlarmName(string a_ControlName, AlarmType type = AlarmType.Normal)
	{
		return m_AlarmPrefabName + "_Alarm_" + a_ControlName + type.ToString();
	}

	/// <summary>
	/// Finds the companion object for the new alarm and initialises the clone's CSC9_1 component
	/// with the condition result.
	/// </summary>
	private void OnOpenAlarmData(string a_PrefabName, string a_ControlName, GameObject a_GO, AlarmType a_Type = AlarmType.Normal)
	{
		if(a_GO != null)
		{
			GameObject TimeGO = null;

			string sKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
			List<AlarmType> aList = m_DicData[sKeyStr];
			// Scans the types below a_Type and keeps the last one whose clone exists. For Normal
			// the loop body never runs, so TimeGO stays null. For Time it picks up the Normal
			// clone if present.
			for(AlarmType type = AlarmType.Normal; type < a_Type; ++type)
			{
				string sGOName = GetAlarmName(a_ControlName, type);
				GameObject GO = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, sGOName);
				if(GO != null)
				{
					TimeGO = GO;
				}
			}

			// Without a CSC9_1 component the clone stays in place but is not initialised.
			CSC9_1 pAlarm = a_GO.GetComponent<CSC9_1>();
			if(pAlarm != null)
			{				
				// Condition
				bool bIsCondition = IsUpdateAlarmCondition(a_PrefabName/*PrefabName*/, a_ControlName/*ControlName*/, a_Type);
				pAlarm.OnCreateAlarm(a_PrefabName/*PrefabName*/, a_ControlName/*ControlName*/, bIsCondition, TimeGO, a_Type);
			}
		}
	}

	/// <summary>
	/// Uses the same companion lookup as OnOpenAlarmData, but refreshes an existing component
	/// through OnUpdateAlarm. Callers only pass a clone that GetClone returned as non-null.
	/// </summary>
	private void OnUpdateAlarmData(string a_PrefabName, string a_ControlName, GameObject a_GO, AlarmType a_Type = AlarmType.Normal)
	{
		GameObject TimeGO = null;

		string sKeyStr = MakeDicKeyStr(a_PrefabName, a_ControlName);
		List<AlarmType> aList = m_DicData[sKeyStr];
		for(AlarmType type = AlarmType.Normal; type < a_Type; ++type)
		{
			string sGOName = GetAlarmName(a_ControlName, type);
			GameObject GO = TSingleton<CS2DAssetManager>.Instance.GetClone(m_AlarmPrefabName, sGOName);
			if(GO != null)
			{
				TimeGO = GO;
			}
		}

		CSC9_1 pAlarm = a_GO.GetComponent<CSC9_1>();
		if(pAlarm != null)
		{			
			// Condition
			bool bIsCondition = IsUpdateAlarmCondition(a_PrefabName, a_ControlName, a_Type);
			pAlarm.OnUpdateAlarm(bIsCondition, TimeGO);
		}
	}

	/// <summary>
	/// For Normal the method name is the control name itself. Other types append "_" and the type
	/// name, so control "ChanceBtn" with Time resolves to "ChanceBtn_Time".
	/// </summary>
	private bool IsUpdateAlarmCondition(string a_PrefabName, string a_ControlName, AlarmType a_Type = AlarmType.Normal)
	{
		bool bIsCondition = false;
		Type myType = this.GetType();
		string sFuncName = string.Empty;
		if(a_Type == AlarmType.Normal)
		{
			sFuncName = a_ControlName;
		}
		else
		{
			sFuncName = a_ControlName + "_" + a_Type.ToString();
		}
		// Type.GetMethod(string) finds public methods only. When none matches, the result stays
		// false and the alarm shows as off.
		System.Reflection.MethodInfo aInfo = myType.GetMethod(sFuncName);
		if(aInfo != null)
		{
			// The invoked method must accept (string, string) and return bool; otherwise Invoke or
			// the cast throws.
			bIsCondition = (bool)aInfo.Invoke(this, new object[]{a_PrefabName, a_ControlName});
		}
		return bIsCondition;
	}

	#region Condition

	// 메시지
	public bool g1_16_0_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 정령소환
	public bool g1_16_2_5_SummonBtn(string a_PrefabName, string a_ControlName)
	{		
		// Scans every ChampSummon row without stopping early. The result is true when any row
		// marked CHAMP_SUMMON_ISFIXED 1 needs a positive item id that the player holds in at least
		// the required amount. Example: 5 held against 3 needed sets it true.
		bool bIsCondition = false;

		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
		if(columnKeyList!=null)
		{
			for(int i = 0; i < columnKeyList.Count; ++i)
			{
				long tid = columnKeyList[i];
				// Row keys of zero or below are skipped.
				if(tid > 0)
				{
					long isFixed = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", tid);
					// 아이템 소환이 가능한 상품은 정령소환 탭에 알람이 나온다
					if(isFixed == 1)
					{
						long needItemID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", tid);
						if (needItemID > 0)
						{
							long needItemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(needItemID);
							long needItemNum = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", tid);
							if ( needItemAmount >= needItemNum )
							{
								bIsCondition = true;
							}
						}
					}
				}
			}
		}

		return bIsCondition;
	}

	// 군사 이동하기
	public bool g1_16_2_4_MissionBtn(string a_PrefabName, string a_ControlName)
	{		
		return CSPlayer.Instance.GetPlayerNation().IsHavingFinishedQuest;
	}

	// 길드 마스터
	public bool g1_16_2_14_MenuBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		// The unused-skill check runs only when guild skills are usable; otherwise the result
		// stays false.
		if ( GuildManager.Instance.IsUsableGuildSkills() )
		{
			bIsCondition |= GuildManager.Instance.IsNotUsedGuildSkills();
		}

		return bIsCondition;
	}

	// 기회
	public bool g1_16_2_15_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		bIsCondition = IsChanceFinished();
		return bIsCondition;
	}

	public bool g1_16_2_15_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		bIsCondition = IsChanceRefreshed();

		return bIsCondition;
	}

	/// <summary>
	/// True when any usable guild skill is not in use. The loop keeps going after a match, which
	/// gives the same result as stopping.
	/// </summary>
	public bool g1_16_3_1_3_Skill(string a_PrefabName, string a_ControlName)
	{		
		bool bIsCondition = false;

		List<long> aUsableList = GuildManager.Instance.GetListUsableGuildSkill();
		for(int i = 0; i < aUsableList.Count; i++)
		{
			long tid = aUsableList[i];
			if ( GuildManager.Instance.IsUsingGuildSkill(tid) == false )
			{
				bIsCondition = true;
			}
		}
		return bIsCondition;
	}

	// 메시지
	public bool g1_17_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 길드 지역전 / 길드 마스터
	public bool g1_24(string a_PrefabName, string a_ControlName)
	{
		// Forwards the refresh to the open g1_24 UI's own OnUpdateAlarms. It always returns false,
		// so this control's own alarm never shows as on.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_24") == true)
		{
			// The cast throws InvalidCastException if the manager registered under this name is
			// not a CSG1_24.
			CSG1_24 Ctrl = (CSG1_24)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_24");
			Ctrl.OnUpdateAlarms();
		}
		return false;
	}

	// 공적도
	public bool g1_37(string a_PrefabName, string a_ControlName)
	{
		// Uses the same forwarding pattern as g1_24, here for the g1_37 UI, and also always
		// returns false.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_37") == true)
		{
			CSG1_37 Ctrl = (CSG1_37)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_37");
			Ctrl.OnUpdateAlarms();
		}
		return false;
	}

	// 메시지
	public bool g1_25_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g2_16_0_6_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메신저
	public bool g1_34_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지 - 메시지가 있는경우 알람 갱신
	public bool g2_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{		
		return IsMessageCondition();
	}

	// 결투장
	public bool g2_3_3_1_BattleBtn(string a_PrefabName, string a_ControlName)
	{		
		bool bIsCondition = false;

		// On when IsReadyManToManDuel, IsReadyPDun or IsReadyDailyDun reports something to do.
		// Evaluation stops at the first true.
		if(IsReadyManToManDuel() || IsReadyPDun() || IsReadyDailyDun()) bIsCondition = true;
		
		return bIsCondition;
	}

	// 길드
	public bool g2_3_3_5_GuildBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		// Runs the same test as g1_16_3_1_3_Skill but stops at the first usable skill that is not
		// in use.
		List<long> aUsableList = GuildManager.Instance.GetListUsableGuildSkill();
		for(int i = 0; i < aUsableList.Count; i++)
		{
			long tid = aUsableList[i];
			if ( GuildManager.Instance.IsUsingGuildSkill(tid) == false )
			{
				bIsCondition = true;
				break;
			}
		}
		return bIsCondition;
	}

	// 정령소환
	public bool g2_3_3_6_SummonBtn(string a_PrefabName, string a_ControlName)
	{		
		bool bIsCondition = false;
		
		// Works like g1_16_2_5_SummonBtn but without the CHAMP_SUMMON_ISFIXED filter, so every row
		// with a positive item id counts.
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
		if(columnKeyList!=null)
		{
			for(int i = 0; i < columnKeyList.Count; ++i)
			{
				long tid = columnKeyList[i];
				if(tid > 0)
				{
					long needItemID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", tid);
					if (needItemID > 0)
					{
						long needItemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(needItemID);
						long needItemNum = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", tid);
						if ( needItemAmount >= needItemNum )
						{
							bIsCondition = true;
						}
					}
				}
			}
		}
		
		return bIsCondition;
	}

	// 군사 이동하기
	public bool g2_3_3_7_MissionBtn(string a_PrefabName, string a_ControlName)
	{		
		return CSPlayer.Instance.GetPlayerNation().IsHavingFinishedQuest;
	}

	// 이벤트
	public bool g2_3_4_1_EventBtn(string a_PrefabName, string a_ControlName)
	{		
		return CSPlayer.Instance.GetPlayerNation().IsExistSpecialMission();
	}

	// 상점
	public bool g2_3_3_9_ShopBtn(string a_PrefabName, string a_ControlName)
	{		
		bool bIsCondition = IsPurchasableShop();
		return bIsCondition;
	}

	// 기회
	public bool g2_3_3_13_ChanceBtn(string a_PrefabName, string a_ControlName)
	{		
		bool bIsCondition = false;

		// Unlike IsChanceFinished, no level gate is applied here.
		List<long> id_list = CSPlayer.Instance.GetChanceListByType ( QuestFlagType.FLAG_CHANCE );
		if (id_list.Count > 0)
		{
			bIsCondition = true;
		}

		return bIsCondition;
	}

	public bool g2_3_3_13_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;
		
		bIsCondition = IsChanceRefreshed();
		
		return bIsCondition;
	}

	// 길드전지역
	public bool g2_3_3_11_WorldBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		// True when the player's id has an available mine of either resource.
		long myAID = CSPlayer.Instance.GetMyAID();
		// 은광산
		bool silverOwner = TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(myAID, CSEnum.Castle.RESOURCE.SILVER);
		// 철광산
		bool ironOwner = TSingleton<CSGuildBattleCastleManager>.Instance.IsCastleAvailableMine(myAID, CSEnum.Castle.RESOURCE.IRON);

		// 하나라도 자원지역이 존재한다면 Alarm 이 있다.
		bIsCondition = ( silverOwner || ironOwner ) ? true : false;


		return bIsCondition;
	}

	// 보석국가
	public bool g2_3_3_15_JewelNationBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;
		long MyOrder	= CSPlayer.Instance.GetMyJewelOrder();
		long MaxOrder	= CSPlayer.Instance.GetMaxJewelOrder();
		// A MyOrder equal to or above MaxOrder turns the alarm on.
		if (MyOrder >= MaxOrder)
			bIsCondition = true;
		return bIsCondition;
	}

	public bool g2_3_4_4_SpecialShop(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		// Removes entries 100 and 900 from the returned list before checking rewards. List.Remove
		// drops only the first match of each value.
		System.Collections.Generic.List<long> aList = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGIDList();
		aList.Remove(100);
		aList.Remove(900);

		for(int i = 0; i < aList.Count; ++i)
		{
			if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(aList[i]) == true)
			{
				bIsCondition = true;
				break;
			}
		}

		long lastOpenTime = PlayerPrefsInfo.Instance.GetLastOpenSpecialShop();
		// The stored value is read as DateTime ticks; a value of 0 gives the first day of year 1,
		// which counts as many days ago.
		DateTime lastDateTime = new DateTime(lastOpenTime);
		DateTime nowDateTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
		// Both times are cut to midnight, so the difference counts calendar days. A last open at
		// 23:50 and now at 00:10 the next day gives 1 and passes the check.
		DateTime myLastDateTime = new DateTime((int)lastDateTime.Year, (int)lastDateTime.Month, (int)lastDateTime.Day);
		DateTime myNowDateTime = new DateTime((int)nowDateTime.Year, (int)nowDateTime.Month, (int)nowDateTime.Day);

		double totalDaysForConvert = (myNowDateTime - myLastDateTime).TotalDays;

		if(totalDaysForConvert >= 1)
		{
			// Server에서 보내준 처리되지 않은 변환카드가 있음
			if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(300) == false
			   && CSPlayer.Instance.GetPlayerNation().IsRewardActive(300) == false)
			{
				bIsCondition = true;
			}
		}

		return bIsCondition;
	}

	// 게시판
	public bool g2_3_5_1_Toggle(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;
		
		// Stays on until the stored lobby hub opened state becomes true.
		bIsCondition = !PlayerPrefsInfo.Instance.GetLobbyHubUIOpenedState();

		return bIsCondition;
	}

	// 운영 상점 Btn ///////////////////////////////////////
	// 복주머니
	public bool g2_3_2_2_Btn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = IsRemainedLuckyShop() ? true : false;
	
		return bIsCondition;
	}

	public bool g2_10_0_0_1_AlarmSaloon0(string a_PrefabName, string a_ControlName)
	{
		return IsRemainedLuckyShop();
	}

	private bool IsRemainedLuckyShop()
	{
		bool bIsCondition = false;

		// Turns on once the remaining seconds reach zero or below.
		double RemainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
		if (RemainSec <= 0 )
			bIsCondition = true;

		return bIsCondition;
	}

	// 상징 상점
	public bool g2_3_2_1_Btn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = IsRefreshedNikeshop() ? true : false;

		return bIsCondition;
	}
	public bool g2_10_0_0_1_AlarmShop0(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedNikeshop();
	}

	private bool IsRefreshedNikeshop()
	{
		return CSPlayer.Instance.IsRefreshedNike;
	}

	// 결전
	public bool g2_3_2_0_Btn(string a_PrefabName, string a_ControlName)
	{
		// Either the full silver flag or a remaining office point turns this control on.
		// AlarmCastle0 and AlarmCastle1 expose each half separately.
		bool bIsCondition = (IsAvailableHavest()||IsRemainOfficePoint()) ? true : false;
		
		return bIsCondition;
	}

	public bool g2_10_0_0_1_AlarmCastle0(string a_PrefabName, string a_ControlName)
	{
		return IsAvailableHavest();
	}

	public bool IsAvailableHavest()
	{
		bool bIsCondition = CSPlayer.Instance.IsFullSilver;

		return bIsCondition;
	}
	public bool g2_10_0_0_1_AlarmCastle1(string a_PrefabName, string a_ControlName)
	{
		return IsRemainOfficePoint();
	}

	public bool IsRemainOfficePoint()
	{
		bool bIsCondition = false;
		
		// Any positive OFFICE_POINT value counts.
		long playerPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerState.OFFICE_POINT);
		if (playerPoint>0)
			bIsCondition = true;
		
		return bIsCondition;
	}

	// 정령 업적
	public bool g2_3_2_3_Btn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = (IsRefreshedSpiritShop() || IsRefreshedReward()) ? true : false;
		
		return bIsCondition;
	}
	public bool g2_10_0_0_1_AlarmBarrack0(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedSpiritShop();
	}
	public bool g2_10_0_0_1_AlarmBarrack1(string a_PrefabName, string a_ControlName)
	{
		return IsRefreshedReward();
	}
	

	public bool IsRefreshedSpiritShop()
	{
		return CSPlayer.Instance.IsRefreshedSpirit;
	}

	public bool IsRefreshedReward()
	{
		bool bIsCondition = false;
		
		if(CSUtils.IsDebug()) Debug.Log("IsSpiritCondition");
		
		// Looks up quest 209. When its QST209_REWARD_CHECK value equals 1, the result is false
		// regardless of IsSpiritCondition. Otherwise, and also when the quest is absent,
		// IsSpiritCondition decides.
		QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(209);
		if(questIng != null)
		{
			long value = questIng.GetVarValue((long)NationVAR.QST209_REWARD_CHECK);
			if(value == 1)
			{
				return false;
			}
			
			bIsCondition = CSPlayer.Instance.GetPlayerNation().IsSpiritCondition;
			
		}
		else
		{
			bIsCondition = CSPlayer.Instance.GetPlayerNation().IsSpiritCondition;
		}
		
		return bIsCondition;
	}
	///////////////////////////////////////
	
	// 메시지 - 메시지가 있는경우 알람 갱신
	public bool g3_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{		
		return IsMessageCondition();
	}


	// 메시지
	public bool g4_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메신저 - 메시지가 있는경우 알람 갱신
	public bool g10_1_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 보석경매 - 기회
	public bool g10_1_2_2_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		bIsCondition = IsChanceFinished();
		return bIsCondition;
	}

	public bool g10_1_2_2_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;
		
		bIsCondition = IsChanceRefreshed();
		
		return bIsCondition;
	}

	// 메시지
	public bool g10_5_1_0_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g12_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
	
	// 메시지
	public bool g13_3_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g14_1_1_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
	
	public bool g14_1_2_2_1_Tab(string a_PrefabName, string a_ControlName)
	{
		// Tab suffixes 1 to 5 pass Type_Day, Type_Week, Type_Month, Type_Free and Type_Event in
		// that order.
		return IsMissionCondition(MissionRepeatType.Type_Day);
	}

	public bool g14_1_2_2_2_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Week);
	}

	public bool g14_1_2_2_3_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Month);
	}

	public bool g14_1_2_2_4_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Free);
	}

	public bool g14_1_2_2_5_Tab(string a_PrefabName, string a_ControlName)
	{
		return IsMissionCondition(MissionRepeatType.Type_Event);
	}

	public bool IsMissionCondition(MissionRepeatType a_Type)
	{
		bool bIsCondition = false;

		// Any finished mission of the given type, meaning a count above zero, turns the tab on.
		int finishedCheckCount = CSPlayer.Instance.GetPlayerNation().GetFinishedMissionCount(a_Type);
		if(finishedCheckCount > 0)
		{
			bIsCondition = true;
		}

		return bIsCondition;
	}

	// 메시지
	public bool g21_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g28_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g29_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g32_1_1_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g30_1_0_4_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g33_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 투기장
	public bool g24_1_2_1_1_0_BG(string a_PrefabName, string a_ControlName)
	{		
		return IsReadyManToManDuel();
	}

	public bool g24_1_2_1_2_0_BG(string a_PrefabName, string a_ControlName)
	{		
		return IsReadyPDun();
	}

	public bool g24_1_2_1_3_0_BG(string a_PrefabName, string a_ControlName)
	{
		return IsReadyDailyDun();
	}

	// 메시지
	public bool g38_1_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g38_2_2_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{		
		return IsMessageCondition();
	}

	/// <summary>
	/// Scans all Billing rows and stops at the first visible event row that still has room. Rows
	/// with BILL_SHOW_OPTION 0 are skipped, and a BILL_MAX_COUNT of 0 or less never counts.
	/// Example: max 3 with GetPurchasableCount 2 gives true; with 3 it does not.
	/// </summary>
	public bool IsPurchasableShop()
	{
		bool bIsCondition = false;

		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("Billing");
		for(int i = 0; i < columnKeyList.Count; ++i)
		{
			long isShow = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", columnKeyList[i]);
			if (isShow==0)
				continue;

			long isEvent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_EVENT", columnKeyList[i]);
			if (isEvent==1)
			{
				long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", columnKeyList[i]);
				long myCount = CSPlayer.Instance.GetPurchasableCount(columnKeyList[i]);
				if (maxCount > 0 && myCount < maxCount)
				{
					bIsCondition = true;
					break;
				}
			}
		}
		
		return bIsCondition;
	}
	
	public bool IsPurchasableShopType(BillingShopType shopType)
	{
		bool bIsCondition = false;
		
		// Restricts rows to those whose BILL_SHOP_TYPE text equals the enum's integer value, so a
		// shopType of 2 matches "2". The remaining checks follow IsPurchasableShop.
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE", ((long)(int)shopType).ToString());
		for(int i = 0; i < columnKeyList.Count; ++i)
		{
			long isShow = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", columnKeyList[i]);
			if (isShow==0)
				continue;
			
			long isEvent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_EVENT", columnKeyList[i]);
			if (isEvent==1)
			{
				long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", columnKeyList[i]);
				long myCount = CSPlayer.Instance.GetPurchasableCount(columnKeyList[i]);
				if (maxCount > 0 && myCount < maxCount)
				{
					bIsCondition = true;
					break;
				}
			}
		}
		
		return bIsCondition;
	}

	// 메시지
	public bool g39_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
	
	// 메시지
	public bool g40_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g43_1_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}

	// 메시지
	public bool g23_1_1_5_MessageBtn(string a_PrefabName, string a_ControlName)
	{

		return IsMessageCondition();
	}

	// 메시지
	public bool g44_2_1_2_1_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
	
	// 대륙전쟁
	// 메시지
	public bool g46_4_0_3_MessageBtn(string a_PrefabName, string a_ControlName)
	{
		return IsMessageCondition();
	}
	
	// 기회
	public bool g46_4_1_3_ChanceBtn(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;
		
		List<long> id_list = CSPlayer.Instance.GetChanceListByType ( QuestFlagType.FLAG_CHANCE );
		if (id_list.Count > 0)
		{
			bIsCondition = true;
		}
		
		return bIsCondition;
	}
	
	/// <summary>
	/// Repeats the timer test of IsChanceRefreshed without its level gate.
	/// </summary>
	public bool g46_4_1_3_ChanceBtn_Time(string a_PrefabName, string a_ControlName)
	{
		bool bIsCondition = false;

		long param = 0;
		param = CSPlayer.Instance.GetPlayerData(0, (long)ePlayerState.CHANCE_TIME);

		if(param > 0)
		{
			// 남은 시간이 0 이하가 되면 알람 On1
			double time_ = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(param);			
			if (time_<1)
				bIsCondition = true;
		}

		return bIsCondition;
	}
	
	#region Common

	// 공통
	///////////////////////////////////////////////////////////////////////////
	// 메시지가 있거나, 확인하지 않는 메시지가 있으면 true
	private bool IsMessageCondition()
	{
		bool IsHavingUnreadMail = CSMailManager.Instance.IsHavingUnreadMail;
		bool IsHavingNewMail = CSMailManager.Instance.IsHavingNewMail;

		// Equivalent to unread || new: true if either mail flag is set.
		bool bIsCondition = (IsHavingUnreadMail) ? true : IsHavingNewMail;

		return bIsCondition;
	}

	// 투기장에 할일이 있으면 true
	private bool IsReadyDuel()
	{
		bool bIsCondition = false;

		// 최소 10레벨 이상 컨텐츠오픈 체크
		// 컨텐츠 오픈
		long contentOpenStep = 10;
		// Requires a USER_STEP of at least 10, then a duel order of at least the fixed 5.
		long MyStep = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerState.USER_STEP);
		
		if(MyStep >= contentOpenStep)
		{
			bIsCondition = true;
		}

		// 단판대결, 개인던전, 일일던전 기회 체크
		if ( bIsCondition )
		{
			long MyOrder	= CSPlayer.Instance.GetMyDuelOrder();
			long MaxOrder	= 5;
			if (MyOrder >= MaxOrder)
			{	// 우선순위가 5 이상일 경우
				bIsCondition = true;
				
			}
			else
			{
				bIsCondition = false;
			}
		}
		return bIsCondition;
	}

	// 단판대결에 할일이 있으면 true
	private bool IsReadyManToManDuel()
	{
		bool bIsCondition = false;
		
		// 최소 10레벨 이상 컨텐츠오픈 체크
		// 컨텐츠 오픈
		long contentOpenStep = 10;
		// The gate is a USER_STEP of at least 10; after that the check is on only when the
		// player's order reaches the maximum order. Example: at step 12, order 4 of max 4 gives
		// true, and order 3 gives false.
		long MyStep = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerState.USER_STEP);
		
		if(MyStep >= contentOpenStep)
		{
			bIsCondition = true;
		}

		if ( bIsCondition )
		{
			long MyOrder	= CSPlayer.Instance.GetMyManToManOrder();
			long MaxOrder	= CSPlayer.Instance.GetMaxManToManOrder();

			if (MyOrder >= MaxOrder)
			{	// 우선순위가 최대 우선순위일 경우
				bIsCondition = true;
				
			}
			else
			{
				bIsCondition = false;
			}
		}
		return bIsCondition;

	}

	// 개인던전에 할일이 있으면 true
	private bool IsReadyPDun()
	{
		bool bIsCondition = false;

		// 10 레벨 초과 컨텐츠오픈 체크
		long MyLv	= CSUsersInfo.Instance.GetPlayerLevel();
		// The level must be strictly above 10, so level 10 itself stays off. After that, the
		// dungeon CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID must be unlocked and
		// PRIVATEDUNGEON_CHANCE must be positive.
		if (MyLv > 10)
		{
			// 또는 최초 개인던전이 신청가능한 상태인지 체크
			bIsCondition = DungeonManager.Instance.CheckUnlockDungeon (CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
			if (bIsCondition)
			{
				// 개인던전 잔여횟수 체크
				long iChance = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)ePlayerState.PRIVATEDUNGEON_CHANCE);
				if (iChance > 0)
				{
					bIsCondition = true;
					
				}
				else
				{
					bIsCondition = false;
				}
			}
		}
			
		return bIsCondition;
	}
	
	// 일일 던전에 할일이 있으면 true
	private bool IsReadyDailyDun()
	{
		bool bIsCondition = false;

		// Daily dungeons need a USER_STEP of 11 or more.
		long contentOpenStep = 11;
		long MyStep = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerState.USER_STEP);

		if(MyStep >= contentOpenStep)
		{
			bIsCondition = true;
		}

		if ( bIsCondition == true )
		{
			DateTime serverTime = TSingleton<CSTimeManager>.Instance.ServerTime;
			// DayOfWeek puts Sunday at 0. Mapping it to 7 numbers Monday to Sunday as 1 to 7 for
			// comparison with NAT_INIT_TYPE.
			int iToday = (int)serverTime.DayOfWeek;
			if( iToday == 0	)
			{
				iToday = 7;
			}


			// mToday starts at 0, which no weekday maps to, so the first call always builds the
			// list. After that it is rebuilt only when the server weekday changes.
			if ( mToday != iToday )
			{
				mToday = iToday;
				mTodayDungeonList.Clear();

				//Set Done List
				List<long> Dungeons = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_TYPE", "4");
				for ( int i = 0; i < Dungeons.Count; ++i )
				{
					long nTid = Dungeons[i];
					long nDay = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INIT_TYPE", nTid );
					if ( nDay == mToday )
					{
						mTodayDungeonList.Add( nTid );
					}
				}
			}


			long dayMax = 3;
			long totalCount = 0;
			for ( int i = 0; i < mTodayDungeonList.Count; i++ )
			{
				LanvoTra.PlayerData.Nation aNat = CSPlayer.Instance.myPlayerInfoManager.GetNation(mTodayDungeonList[i]);
				if ( aNat != null )
				{
					totalCount += aNat.GetVarValue((long)NationVAR.NAT_VAR_PLAY_TODAY);
				}
			}
			
			// Example: plays of 1 and 1 give a total of 2 and a rest of 1, so the alarm is on. A
			// total of 3 or more clamps the rest to 0 and turns it off.
			long restCount = Math.Max( dayMax - totalCount, 0); // 일일던전 오늘 참여 횟수
			if (restCount > 0)
			{
				bIsCondition = true;
			}
			else
			{
				bIsCondition = false;
			}
		}
		return bIsCondition;
	}

	// 찬스에 할일이 있으면 기능오픈이 되어있고
	// 보너스가 있으면
	private bool IsChanceFinished()
	{
		bool bIsCondition = false;

		// 컨텐츠 오픈 체크
		long MyLv	= CSUsersInfo.Instance.GetPlayerLevel();
		// Below CSReadOnly.DEF_CHANCE_OPEN_LEVEL the check ends early with false.
		if (MyLv < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
		{	// 컨텐츠가 오픈 안된경우 처리할일 false
			return bIsCondition;
		}

		List<long> id_list = CSPlayer.Instance.GetChanceListByType ( QuestFlagType.FLAG_CHANCE );
		
		// Any entry of the FLAG_CHANCE type counts.
		if (id_list.Count > 0)
		{
			// 보상이 있을 경우
			bIsCondition = true;
		}

		return bIsCondition;
	}

	// 찬스에 할일이 있으면 기능오픈이 되어있고 시간체크가 true이고
	private bool IsChanceRefreshed()
	{
		bool bIsCondition = false;
		
		// 컨텐츠 오픈 체크
		long MyLv	= CSUsersInfo.Instance.GetPlayerLevel();
		if (MyLv < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
		{	// 컨텐츠가 오픈 안된경우 처리할일 false
			return bIsCondition;
		}

		long param = 0;
		param = CSPlayer.Instance.GetPlayerData(0, (long)ePlayerState.CHANCE_TIME);
		// A CHANCE_TIME of 0 or less never turns the alarm on. Otherwise it turns on when
		// GetRemainSeconds reports under one second, for example 0.4.
		if(param > 0)
		{
			// 남은 시간이 0 이하가 되면 알람 On1
			double time_ = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(param);			
			if (time_<1)
				bIsCondition = true;
		}
		
		return bIsCondition;
	}
	#endregion
	#endregion

}
