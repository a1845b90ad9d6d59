using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The formation window's slot state: slot keys 100 to 111 (see eCMD_WINDOW_TYPE) to the commander
/// placed there, its slot index and its slot object, and the two toggles of a swap.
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
