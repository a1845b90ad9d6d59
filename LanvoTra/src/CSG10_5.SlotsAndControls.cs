using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>
/// The formation window's slot state: slot keys 100 to 111 (see eCMD_WINDOW_TYPE) to the commander
/// placed there, its slot index and its slot object, and the two toggles of a swap; and its
/// controls: the stage it opens on, the start of that stage's battle and its sweep (g10_17).
/// </summary>
public partial class CSG10_5
{
	#region Fields
	private long m_TroopsTID;
	private long mCurSquad;

	private Dictionary<long, long> m_LeftUID = new Dictionary<long, long>();
	private Dictionary<long, long> m_LeftVID = new Dictionary<long, long>();
	private Dictionary<long, GameObject> m_LeftObjects = new Dictionary<long, GameObject>();
	private NGUIGridBuilder m_LeftGridBuilder;
	private NGUIGridBuilder m_ChampionGridBuilder;

	private UIToggle m_PrevToggle;
	private UIToggle m_CurrToggle;
	private UIToggle m_LeftToggle;
	private UIToggle m_ChampionToggle;
	private long m_SelectVID;
	private long m_FirstVID;
	private long m_SecondVID;

	/// <summary>Shared by the sprite lookups below the slots.</summary>
	private UISprite l_Sprite;

	private CSEnum.COMMANDER.SORT_TYPE mSortType;
	private bool mReverse;

	// Closed and open positions of the formation mode panel.
	private Vector3 m_StartPos;
	private Vector3 m_EndedPos;
	#endregion

	#region Controls
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g10_5_1_1_Title", Onxxx_g10_5_1_1_Title);
		EventButtonAdder("g10_5_1_0_1_MessageBtn", "OnClickMail");
		EventButtonAdder("g10_5_4_1_StartBtn", "OnClickStartBtn");
		EventButtonAdder("g10_5_4_2_SweepBtn", "OnClickSweepBtn");
		SpecialControlHandler.Add("g10_5_5_1_1_1_1_Name", Onxxx_g10_5_5_1_1_1_1_Name);
	}

	/// <summary>The champion list: a row per commander of GetCommanderList, keyed by its UID.</summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		if (a_GO.name != "g10_5_5_1_1_Grid")
		{
			return;
		}
		m_ChampionGridBuilder = a_GridBuilder;
		a_GridBuilder.ClearAndDestroy(this);
		List<long> list = GetCommanderList();
		for (int i = 0; i < list.Count; i++)
		{
			a_GridBuilder.AddData(i, new SortingData2 { VarName = i, KeyValue = list[i] });
		}
		a_GridBuilder.ReMakeTable(this);
	}

	private string Onxxx_g10_5_5_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
	}

	/// <summary>
	/// Each open takes the stage the player came for: the troop picked in g10_20, on "next" the
	/// troop after the last battle's (or the first of the one stage that follows it), else the last
	/// battle's troop; and the current squad of the stages' group 10.
	/// </summary>
	private void OnEnable()
	{
		CSUtilManager util = TSingleton<CSUtilManager>.Instance;
		if (util.IsSelectNextTroop)
		{
			util.IsSelectNextTroop = false;
			m_TroopsTID = util.SelectedNextTroopTID;
		}
		else if (TSingleton<CSSceneManager>.Instance._SubSceneType == GameSceneSub.GSS_Lobby_Squard_Next_Win)
		{
			m_TroopsTID = util.GetOpenNextTroopsTID();
			List<long> nations = util.GetNextNationList(util.GetRecentNationTID());
			if (m_TroopsTID <= 0 && nations.Count > 0)
			{
				List<long> troops = CSPlayer.Instance.GetPlayerInfo(0L).GetTrooposList(nations[0]);
				m_TroopsTID = troops != null && troops.Count > 0 ? troops[0] : 0L;
			}
		}
		else
		{
			m_TroopsTID = util.GetRecentTroopsTID();
		}
		mCurSquad = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(10L);
		OpenTopHUD();
	}

	private string Onxxx_g10_5_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return Title;
	}

	/// <summary>The stage's battle, as g27_1 starts one, once the squad holds a commander.</summary>
	private void OnClickStartBtn()
	{
		long nationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", m_TroopsTID);
		if (m_TroopsTID > 0 && nationTID > 0 && TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(10L, m_TroopsTID))
		{
			CSBattleObjectMgr.Instance.GoToWarOnScenario(nationTID, m_TroopsTID, 0L);
		}
	}

	/// <summary>The sweep of the stage; g10_17 checks that it is cleared.</summary>
	private void OnClickSweepBtn()
	{
		long nationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", m_TroopsTID);
		CSG10_17 g10_17 = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_17") as CSG10_17;
		if (g10_17 != null)
		{
			g10_17.InitUI(nationTID, m_TroopsTID);
		}
	}
	#endregion

	/// <summary>The squad the window edits.</summary>
	public long CurSquad
	{
		get { return mCurSquad; }
	}

	/// <summary>True when the commander sits in one of the twelve slots.</summary>
	private bool IsFormationChampion(long a_UID)
	{
		return a_UID > 0 && m_LeftUID.ContainsValue(a_UID);
	}

	/// <summary>True when the commander sits in one of the three helper slots (109 to 111).</summary>
	private bool IsLeftHelper(long a_UID)
	{
		for (long key = (long)eCMD_WINDOW_TYPE.REINFORCEMENT_WINDOW; key < (long)eCMD_WINDOW_TYPE.CHAMPION_LIST_WINDOW; key++)
		{
			long uid;
			if (m_LeftUID.TryGetValue(key, out uid) && uid == a_UID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The stage's ValidPosition row (TPOS_VALIDPOSITON) for the twelve slots, as Nation reads it:
	/// 0 locked, 1 open, above 1 the TID of a fixed commander. Row 0 without a stage.
	/// </summary>
	private List<long> GetAllValidTIDList(long a_TroopsTID)
	{
		long validPositionID = 0L;
		if (a_TroopsTID > 0)
		{
			validPositionID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
		}
		List<long> list = new List<long>();
		long count = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
		for (int i = 0; i < count; i++)
		{
			list.Add(CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + (i + 1), validPositionID));
		}
		return list;
	}

	/// <summary>Shows the slots the stage leaves open and hides the locked ones.</summary>
	private void OnPlay_VPAct()
	{
		List<long> allValidTIDList = GetAllValidTIDList(m_TroopsTID);
		for (int i = 0; i < allValidTIDList.Count; i++)
		{
			GameObject slot;
			if (m_LeftObjects.TryGetValue((long)eCMD_WINDOW_TYPE.FORMATION_WINDOW + i, out slot) && slot != null)
			{
				slot.SetActive(allValidTIDList[i] != 0L);
			}
		}
	}
}
