/*
 * Runs the client side of a battle as a single MonoBehaviour reached through Instance. It decides
 * which commander sprite fills each side slot, removes dead or withdrawn units after delays, and
 * plays floating text and number effects. It also reads battle-wide vars from m_Battledata to
 * answer questions about battle type, checks whether skills and moves are allowed, maps grid cells
 * to screen coordinates, and sends battle packets. The buff dictionaries get their LEFT and RIGHT
 * keys only when the Instance getter creates the component and calls Init. Reset clears per-battle
 * view and data, while InitBattleData clears repeat and phase progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using SMGUIManager;
using UnityEngine;

public class CSBattleObjectMgr : MonoBehaviour
{
	public static readonly float AttackEffectLifeTime = 1f;

	public static readonly float BattleObjectEnterTime = 0.4f;

	public static readonly float BattleDialogViewTime = 1f;

	public static readonly float BattleIconMovingTime = 0.6f;

	public static readonly float BattleIconDeleteDelayTime = 2f;

	public static readonly float BattleNextAttackInterval = 3.5f;

	public static readonly float DialogViewTime = 1f;

	public static readonly bool IsNewBattleScene = true;

	/// <summary>
	/// GUI object names of buff icons, one list per side. Indexing needs the LEFT and RIGHT keys
	/// that Init adds; without them it throws KeyNotFoundException.
	/// </summary>
	private Dictionary<SGDirection, List<string>> _dic_BuffGUI = null;

	/// <summary>
	/// Buff IDs per side, reached only through the three accessors below. They need the same
	/// Init-created keys.
	/// </summary>
	private Dictionary<SGDirection, List<long>> _dic_GWarBuffID = null;

	/// <summary>
	/// Starts at 1; CheckBattleTutorial compares it with 1 to fire first-turn tutorial dialogs.
	/// </summary>
	private long _curbattleTurn = 1L;

	/// <summary>
	/// Backing field for IsRepeat, whose setter also sends an entrust toggle.
	/// </summary>
	private bool isRepeat;

	private bool isDefeatCheck;

	private long maxRepeat;

	private long repeatRemain;

	private long nationTID;

	private long troopsTID;

	private long troopsObjectID;

	public long DungeonTID;

	public bool IsContinuous;

	public long MaxPhase;

	public long CurrentPhase;

	public long LastPhase;

	public bool IsGiveup;

	/// <summary>
	/// Holds one pending defence order record of commander, before and after values, and skill,
	/// which its Init clears.
	/// </summary>
	public DefenceORDReserve m_ORDInfo = new DefenceORDReserve();

	/// <summary>
	/// Result summary of the battle, re-initialised by Reset.
	/// </summary>
	public PVE_Result_Info m_battleResultInfo = new PVE_Result_Info();

	/// <summary>
	/// Cached singleton, filled lazily by the Instance getter.
	/// </summary>
	private static CSBattleObjectMgr _instance = null;

	private bool _isBattleStarted;

	/// <summary>
	/// When nonzero and a skill's target was redirected, UpdateASPEAndHP_Sub shows the defence
	/// message.
	/// </summary>
	public long CurGuardState;

	public long CurSkillSuccessType;

	private Commander attcommander;

	/// <summary>
	/// Scratch copies of the attacker and target objects, overwritten by every call of the
	/// three-argument IsSkillUsable.
	/// </summary>
	private CSBattleObject Attacker;

	private CSBattleObject tobject;

	/// <summary>
	/// Game-speed multipliers for BATTLE_SPEED X1, X2 and X3, passed to SetGameSpeed by
	/// SetBattleSpeed.
	/// </summary>
	private float m_BattleSpeedx1 = 1f;

	private float m_BattleSpeedx2 = 1.2f;

	private float m_BattleSpeedx3 = 1.5f;

	/// <summary>
	/// One-shot flag that UpdateASPEAndHP_Sub consumes and clears, but only for a nonzero amount;
	/// Reset also clears it.
	/// </summary>
	public bool IsRevivalState;

	/// <summary>
	/// One-shot flag that also suppresses the critical message while set; it is consumed like
	/// IsRevivalState.
	/// </summary>
	public bool IsBlockSkill;

	/// <summary>
	/// Used both as the instance name and as the lookup key, so a later call with 0 deletes the
	/// effect by the same name.
	/// </summary>
	private string weatherEffectName = "battleweather";

	private string seasonEffectName = "seasoneffect";

	private long _cur_form_id;

	private long _cur_ge_commander_id;

	/// <summary>
	/// Tactics effect infos per side, keyed by AE_ID; the side comes from IsLeftCommander on the
	/// info's commander.
	/// </summary>
	private Dictionary<long, TacticsEffectInfo> mLeftTacticsInfo = new Dictionary<long, TacticsEffectInfo>();

	private Dictionary<long, TacticsEffectInfo> mRightTacticsInfo = new Dictionary<long, TacticsEffectInfo>();

	/// <summary>
	/// Tact objects keyed by slot index; GetTactObjectDic picks the "my" table only for the local
	/// account's AID.
	/// </summary>
	public Dictionary<long, CSTactObject> m_MyTactObjectDataHT = new Dictionary<long, CSTactObject>();

	public Dictionary<long, CSTactObject> m_EnemyTactObjectDataHT = new Dictionary<long, CSTactObject>();

	public CSBattleData m_Battledata = new CSBattleData();

	/// <summary>
	/// Cached icon textures that LoadBattleUIImage reloads while they are null or still carry a
	/// "loading_img" placeholder.
	/// </summary>
	private Texture2D Cmd_Icon_Img;

	private Texture2D Enemy_Icon_Img;

	private Texture2D Active_Icon_Img;

	private Texture2D Target_Icon_Img;

	public bool TempClientOnlyAutoEffect;

	/// <summary>
	/// The dictionaries are created here but stay empty until Init adds the two direction keys.
	/// </summary>
	public CSBattleObjectMgr()
	{
		_dic_BuffGUI = new Dictionary<SGDirection, List<string>>();
		_dic_GWarBuffID = new Dictionary<SGDirection, List<long>>();
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by the caller change the manager's state.
	/// </summary>
	public List<long> GetList_GWarBuffID(SGDirection direction)
	{
		return _dic_GWarBuffID[direction];
	}

	public void Clear_GWarBuffID(SGDirection direction)
	{
		_dic_GWarBuffID[direction].Clear();
	}

	public void Add_GWarBuffID(SGDirection direction, long buffID)
	{
		_dic_GWarBuffID[direction].Add(buffID);
	}

	private void ShowBuff(float delayTime, long cmd_id, SGDirection direction)
	{
	}

	private void AddBBuffUIPostion(string guiPath, long keyName, long keyValue, SGDirection direction, ref int index)
	{
	}

	public void UpdateBuffImg(SGDirection direction, long btl_cmd_id)
	{
	}

	/// <summary>
	/// Each GUI object is deleted with zero delay, then the name list is emptied so later lookups
	/// don't find stale names.
	/// </summary>
	public void DeleteBuffUI(SGDirection direction)
	{
		for (int i = 0; i < _dic_BuffGUI[direction].Count; i++)
		{
			GUIManager.Instance.DeleteGUIObject(_dic_BuffGUI[direction][i], 0.0f);
		}
		_dic_BuffGUI[direction].Clear();
	}

	private void SetActiveAllBuffInfoUI(SGDirection direction, bool flag)
	{
	}

	/// <summary>
	/// Activates a tracked buff GUI by name. If the name is tracked but the object no longer
	/// exists, the stale name is dropped and false is returned, as for an untracked name.
	/// </summary>
	private bool SetActiveBuffInofUI(string guiName, SGDirection direction)
	{
		if (_dic_BuffGUI[direction].Contains(guiName))
		{
			GameObject gameObject = GUIManager.Instance.FindGUIObject(guiName);
			if (gameObject != null)
			{
				gameObject.SetActive(true);
				return true;
			}
			_dic_BuffGUI[direction].Remove(guiName);
		}
		return false;
	}

	public long CurbattleTurn
	{
		get
		{
			return _curbattleTurn;
		}
		set
		{
			_curbattleTurn = value;
		}
	}

	public long LeftCommanderID { get; set; }

	public long RightCommanderID { get; set; }

	/// <summary>
	/// The ID is zeroed before the sprite is deleted, so callers pass the old ID as cmd_id; passing
	/// LeftCommanderID itself works because the argument is read first.
	/// </summary>
	public void ResetLeftCommanderSprite(long cmd_id)
	{
		LeftCommanderID = 0L;
		ResetSprite(cmd_id);
	}

	public void ResetRightCommanderSprite(long cmd_id)
	{
		RightCommanderID = 0L;
		ResetSprite(cmd_id);
	}

	/// <summary>
	/// IDs of 0 or below are skipped, so resetting an empty slot does nothing.
	/// </summary>
	public void ResetSprite(long cmd_id)
	{
		if (cmd_id > 0)
		{
			BattleViewForDesign.Instance.OnDeleteSpriteObject(cmd_id);
		}
	}

	/// <summary>
	/// Uses the buffer positions. GetDirection sends LeftBuf_2 to the RIGHT slot, so a left-team
	/// commander shown here occupies RightCommanderID, and a right-team one occupies
	/// LeftCommanderID.
	/// </summary>
	public void MakeMyTeamSprites(long target_cmd_id, float delayTime, EnterBattleObjectType enterType)
	{
		if (IsLeftCommander(target_cmd_id))
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.LeftBuf_2);
		}
		else
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.RightBuf_3);
		}
	}

	/// <summary>
	/// Main positions: Left_1 maps to the LEFT slot and Right_4 to the RIGHT slot, matching the
	/// commander's team.
	/// </summary>
	public void MakeOtherSprites(long target_cmd_id, float delayTime, EnterBattleObjectType enterType)
	{
		if (IsLeftCommander(target_cmd_id))
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.Left_1);
		}
		else
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.Right_4);
		}
	}

	/// <summary>
	/// Left_1 and LeftBuf_2 count as the left team; any other value counts as right.
	/// </summary>
	public bool IsLeftTeamPosition(PositionType positionType)
	{
		if (positionType == PositionType.Right_4 || positionType == PositionType.RightBuf_3)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Screen slot for a position; the buffer positions map to the side opposite their team name
	/// (LeftBuf_2 → RIGHT, RightBuf_3 → LEFT).
	/// </summary>
	public SGDirection GetDirection(PositionType positionType)
	{
		if (positionType == PositionType.Right_4 || positionType == PositionType.LeftBuf_2)
		{
			return SGDirection.RIGHT;
		}
		return SGDirection.LEFT;
	}

	/// <summary>
	/// Keeps each side slot to one commander and one commander to one slot. Example: Left=5,
	/// Right=7, MakeSprites(7, Left_1): 5 differs, so its UI and sprite go and Left becomes 7;
	/// Right equals 7, so the right slot is cleared and sprite 7 deleted, then 7 re-enters on the
	/// left.
	/// </summary>
	public void MakeSprites(long cmd_id, float delayTime, EnterBattleObjectType enterType, PositionType Position)
	{
		// ID 0 means no commander; nothing is shown and the slots are untouched.
		if (cmd_id == 0L)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("MakeEnemySprite par == 0");
			}
			return;
		}
		SGDirection direction = GetDirection(Position);
		if (direction == SGDirection.LEFT)
		{
			// Any previous occupant of this slot loses its battle UI and sprite before the new ID
			// takes the slot.
			if (LeftCommanderID > 0 && LeftCommanderID != cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(LeftCommanderID);
				ResetLeftCommanderSprite(LeftCommanderID);
			}
			LeftCommanderID = cmd_id;
			// The commander moving in is removed from the opposite slot so it can't be drawn
			// twice.
			if (RightCommanderID == cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(RightCommanderID);
				ResetRightCommanderSprite(RightCommanderID);
			}
		}
		else
		{
			if (RightCommanderID > 0 && RightCommanderID != cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(RightCommanderID);
				ResetRightCommanderSprite(RightCommanderID);
			}
			RightCommanderID = cmd_id;
			if (LeftCommanderID == cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(LeftCommanderID);
				ResetLeftCommanderSprite(LeftCommanderID);
				if (CSUtils.IsDebug())
				{
					Debug.Log("a LeftCommanderID " + LeftCommanderID);
				}
			}
		}
		// Enter runs even when cmd_id already held this slot, so the sprite is re-shown.
		BattleViewForDesign.Instance.OnViewSpriteEnter(cmd_id, Position, enterType);
	}

	// Puts a commander's level from its exp result into its battle vars.
	public void SetCommanderLevel(long a_CMDUID, SGDefine.VAR_TYPE a_VarType, long a_Level)
	{
		CSBattleObject battleObject = GetBattleObject(a_CMDUID);
		if (battleObject != null)
		{
			VarDataPair pair = new VarDataPair();
			pair.Var = (long)ENUMLIST.CMD_VAR_LEVEL;
			pair.Value = a_Level;
			battleObject.UpdateDataPair(a_CMDUID, new List<VarDataPair> { pair });
		}
	}

	public void SetSwitchSPExp(long cmdid, long timeOption)
	{
		CSBattleObject battleObject = GetBattleObject(cmdid);
		if (battleObject != null)
		{
			// The raw value is cast to the enum with no range check.
			battleObject.SPTimeOption = (CSBattleObject.SPShowTimeOption)timeOption;
		}
	}

	/// <summary>
	/// After the delay the controller's dead-object cleanup runs first, then OnDeleteBattleObject
	/// removes the data; the order keeps the data present while the controller works.
	/// </summary>
	private void DeleteBattleObjectDelayed(float a_delayTime, long a_CMD_ID)
	{
		LeanTween.delayedCall(a_delayTime, delegate
		{
			GetBattleController().DeleteBattleObjectOnDead(a_CMD_ID);
			OnDeleteBattleObject(a_CMD_ID);
			if (CSUtils.IsDebug())
			{
				Debug.Log("OnResvDeleteBattleObject" + a_CMD_ID);
			}
		});
	}

	/// <summary>
	/// Schedules removal for the attacker and the target when either is dead. Skill 2, which
	/// IsSkillUsable allows only on oneself, always schedules the attacker. For any other skill, a
	/// target that withdrew is scheduled too. All removals share delayTime.
	/// </summary>
	public void CheckDead(long cmd_id, long TargetID, long SkillID, float delayTime)
	{
		CSBattleObject battleObject = GetBattleObject(cmd_id);
		if (battleObject != null && battleObject.IsDead)
		{
			DeleteBattleObjectDelayed(delayTime, cmd_id);
		}
		CSBattleObject battleObject2 = GetBattleObject(TargetID);
		if (battleObject2 != null && battleObject2.IsDead)
		{
			DeleteBattleObjectDelayed(delayTime, TargetID);
		}
		if (SkillID == 2)
		{
			DeleteBattleObjectDelayed(delayTime, cmd_id);
		}
		else if (battleObject2 != null && battleObject2.IsWithDraw)
		{
			DeleteBattleObjectDelayed(delayTime, TargetID);
		}
	}

	/// <summary>
	/// Plays the turn-change sound and shows the first commander of the action list in its team's
	/// main slot, entering from the side. Nothing happens when the list is empty.
	/// </summary>
	public void DrawTopObjectSprite(long SkillID, long TargetID, long successType)
	{
		if (m_Battledata.m_ActionList.Count > 0)
		{
			long num = m_Battledata.m_ActionList[0];
			string path = "External/Sound/Battle/SE_BattleTurnChange";
			CSSoundController.Instance.AddAudioSource(Camera.main.gameObject, path, false);
			if (IsLeftCommander(num))
			{
				MakeSprites(num, 0f, EnterBattleObjectType.Side, PositionType.Left_1);
			}
			else
			{
				MakeSprites(num, 0f, EnterBattleObjectType.Side, PositionType.Right_4);
			}
		}
	}

	/// <summary>
	/// Every assignment, false included, sends an entrust toggle built from the saved auto-battle
	/// preference through RequestChangeEntrust.
	/// </summary>
	public bool IsRepeat
	{
		get
		{
			return isRepeat;
		}
		set
		{
			isRepeat = value;
			bool battleAutoState = PlayerPrefsInfo.Instance.GetBattleAutoState();
			Instance.RequestChangeEntrust(battleAutoState);
		}
	}

	public bool IsDefeatCheck
	{
		get
		{
			return isDefeatCheck;
		}
		set
		{
			isDefeatCheck = value;
		}
	}

	public long MaxRepeat
	{
		get
		{
			return maxRepeat;
		}
		set
		{
			maxRepeat = value;
		}
	}

	public long RepeatRemain
	{
		get
		{
			return repeatRemain;
		}
		set
		{
			repeatRemain = value;
		}
	}

	public long NationTID
	{
		get
		{
			return nationTID;
		}
		set
		{
			nationTID = value;
		}
	}

	public long TroopsTID
	{
		get
		{
			return troopsTID;
		}
		set
		{
			troopsTID = value;
		}
	}

	public long TroopsObjectID
	{
		get
		{
			return troopsObjectID;
		}
		set
		{
			troopsObjectID = value;
		}
	}

	/// <summary>
	/// Looks first at the cache, then for an existing component in the scene, and creates one only
	/// as a last resort. Init runs only on the creation path, so an instance found in the scene
	/// gets no direction keys from here.
	/// </summary>
	public static CSBattleObjectMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<CSBattleObjectMgr>();
				if (_instance == null)
				{
					_instance = new GameObject("CSBattleObjectMgr").AddComponent<CSBattleObjectMgr>();
					// The battle's objects arrive before READY_BATTLE loads the battle scene, so they outlive the load.
					UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
					_instance.Init();
				}
			}
			return _instance;
		}
	}

	public bool IsBattleStarted
	{
		get
		{
			return _isBattleStarted;
		}
		set
		{
			_isBattleStarted = value;
		}
	}

	/// <summary>
	/// Dictionary.Add throws if a key already exists, so this must run once per instance.
	/// </summary>
	private void Init()
	{
		_dic_BuffGUI.Add(SGDirection.LEFT, new List<string>());
		_dic_BuffGUI.Add(SGDirection.RIGHT, new List<string>());
		_dic_GWarBuffID.Add(SGDirection.LEFT, new List<long>());
		_dic_GWarBuffID.Add(SGDirection.RIGHT, new List<long>());
	}

	/// <summary>
	/// Tears down one battle's state. Sprites are reset with the current slot IDs before the IDs
	/// are zeroed, every object in both origin lists is deleted, weather 0 removes the weather
	/// effect, and then the data, tactics and tact tables are re-initialised.
	/// </summary>
	public void Reset()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("CSBattleObject Reset ");
		}
		ResetLeftCommanderSprite(LeftCommanderID);
		ResetRightCommanderSprite(RightCommanderID);
		m_battleResultInfo.Init();
		CSBattleUIUpdator.Instance.nCurAttackerID = 0L;
		List<long> list = m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
		for (int i = 0; i < list.Count; i++)
		{
			OnDeleteBattleObject(list[i]);
		}
		list = null;
		List<long> list2 = m_Battledata.GetList_BattleObect_Origin(SGTarget.ANOTHER);
		for (int j = 0; j < list2.Count; j++)
		{
			OnDeleteBattleObject(list2[j]);
		}
		list2 = null;
		ShowWeatherEffectOnBattle(0L);
		LeftCommanderID = 0L;
		RightCommanderID = 0L;
		CurForm_ID = 0L;
		Cur_Ge_Commander_ID = 0L;
		IsRevivalState = false;
		IsBlockSkill = false;
		IsBattleStarted = false;
		m_Battledata.InitBattleData();
		InitTacticsEffectInfo();
		InitTactObject();
		// Destroys the asset manager's clones registered under these two keys.
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g5_12");
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g5_13");
	}

	/// <summary>
	/// Clears repeat and dungeon or phase progress, which Reset leaves alone. The IsRepeat
	/// assignment also sends an entrust packet.
	/// </summary>
	public void InitBattleData()
	{
		IsRepeat = false;
		MaxRepeat = 0L;
		RepeatRemain = 0L;
		TroopsObjectID = 0L;
		NationTID = 0L;
		TroopsTID = 0L;
		DungeonTID = 0L;
		IsContinuous = false;
		MaxPhase = 0L;
		CurrentPhase = 0L;
		LastPhase = 0L;
		IsGiveup = false;
	}

	/// <summary>
	/// X1 → 1.0, X2 → 1.2, X3 → 1.5; any other value leaves the game speed unchanged.
	/// </summary>
	public void SetBattleSpeed(BATTLE_SPEED a_Speed)
	{
		BATTLE_SPEED bATTLE_SPEED = a_Speed;
		switch (bATTLE_SPEED)
		{
		case BATTLE_SPEED.X1:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed(m_BattleSpeedx1);
			break;
		case BATTLE_SPEED.X2:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed(m_BattleSpeedx2);
			break;
		case BATTLE_SPEED.X3:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed(m_BattleSpeedx3);
			break;
		}
	}

	/// <summary>
	/// Plays the dead-effect setup, then preloads sprites for every battle object whose var 14203
	/// is positive. That value is passed as the ID and its side is looked up by IsLeftCommander on
	/// it.
	/// </summary>
	public void AllLoadBattleSprites()
	{
		TSingleton<CSParticleManager>.Instance.BattleDeadEffect();
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			long var = 0L;
			((CSBattleObject)enumerator.Value).GetVarValue(14203L, out var);
			if (var > 0)
			{
				BattleViewForDesign.Instance.LoadBattleSrpiteAll(var, IsLeftCommander(var));
			}
		}
	}

	/// <summary>
	/// Global value 12002 of 1 to 4 maps to 36, 30, 36 or 24. Any other positive value is returned
	/// unchanged, and zero or negative is returned as read. Example: 2 → 30, 7 → 7.
	/// </summary>
	public long GetBattleTurn_Max()
	{
		long value = 0L;
		GlobalInfo.Instance.GetData(12002L, out value);
		if (value > 0)
		{
			long num = value;
			if (num >= 1 && num <= 4)
			{
				switch ((int)(num - 1))
				{
				case 0:
					value = 36L;
					break;
				case 1:
					value = 30L;
					break;
				case 2:
					value = 36L;
					break;
				case 3:
					value = 24L;
					break;
				}
			}
		}
		return value;
	}

	/// <summary>
	/// Always the local account, whatever the server's left side is.
	/// </summary>
	public long GetLeftAID()
	{
		return CSPlayer.Instance.GetMyAID();
	}

	/// <summary>
	/// In PVP the opponent is whichever of vars 14004 and 14005 is not the local AID; for example,
	/// when 14004 equals the local AID, 14005 is returned. Outside PVP it is always 14005.
	/// </summary>
	public long GetRightAID()
	{
		long value = 0L;
		GetVarValue(14004L, out value);
		if (IsPVP())
		{
			if (value == CSPlayer.Instance.GetMyAID())
			{
				long value2 = 0L;
				GetVarValue(14005L, out value2);
				return value2;
			}
			return value;
		}
		long value3 = 0L;
		GetVarValue(14005L, out value3);
		return value3;
	}

	/// <summary>
	/// GetLeftAID always returns the local AID, so this reduces to IsPVP().
	/// </summary>
	public bool IsMineLeftOnPVP()
	{
		if (IsPVP() && GetLeftAID() == CSPlayer.Instance.GetMyAID())
		{
			return true;
		}
		return false;
	}

	public long GetServerLeftAID()
	{
		long value = 0L;
		GetVarValue(14004L, out value);
		return value;
	}

	/// <summary>
	/// True only when battle var 14002 equals 1; a missing var leaves value as GetVarValue set it.
	/// </summary>
	public bool IsPVP()
	{
		long value;
		GetVarValue(14002L, out value);
		if ((int)value == 1)
		{
			return true;
		}
		return false;
	}

	public bool IsPVPBGM()
	{
		bool result = false;
		if (GetBattleDetailType() == BattleDetailType.JOIN_LEAGUE || GetBattleDetailType() == BattleDetailType.LEAGUE || GetBattleDetailType() == BattleDetailType.PVE_FREE_WAR_FIXED || GetBattleDetailType() == BattleDetailType.UNION_WAR || GetBattleDetailType() == BattleDetailType.PVP_BOSS_NORMAL || GetBattleDetailType() == BattleDetailType.RESIST_WAR || GetBattleDetailType() == BattleDetailType.ARENA_MODE_LEVEL || GetBattleDetailType() == BattleDetailType.JOIN_LEAGUE)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// BIGBOSS needs both the detail type and the current dungeon type to be BIGBOSS; the other
	/// listed detail types need a timer on their own.
	/// </summary>
	public bool DoNeedTimer()
	{
		if (GetBattleDetailType() == BattleDetailType.PVE_FREE_WAR_FIXED || GetBattleDetailType() == BattleDetailType.JOIN_LEAGUE || GetBattleDetailType() == BattleDetailType.UNION_WAR || GetBattleDetailType() == BattleDetailType.RESIST_WAR || GetBattleDetailType() == BattleDetailType.STAGE_FIXED_BOSS || GetBattleDetailType() == BattleDetailType.PVP_BOSS_HARD || GetBattleDetailType() == BattleDetailType.PVP_BOSS_NORMAL)
		{
			return true;
		}
		if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.BIGBOSS && GetBattleDetailType() == BattleDetailType.BIGBOSS)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 10 for fixed free war and union war; 15 for join league, fixed stage boss, both PVP boss
	/// levels and a big boss in a big boss dungeon; 10 for anything else.
	/// </summary>
	public int GetLimitTime()
	{
		if (GetBattleDetailType() == BattleDetailType.PVE_FREE_WAR_FIXED || GetBattleDetailType() == BattleDetailType.UNION_WAR)
		{
			return 10;
		}
		if (GetBattleDetailType() == BattleDetailType.JOIN_LEAGUE)
		{
			return 15;
		}
		if (GetBattleDetailType() == BattleDetailType.STAGE_FIXED_BOSS)
		{
			return 15;
		}
		if (GetBattleDetailType() == BattleDetailType.PVP_BOSS_HARD || GetBattleDetailType() == BattleDetailType.PVP_BOSS_NORMAL)
		{
			return 15;
		}
		if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.BIGBOSS && GetBattleDetailType() == BattleDetailType.BIGBOSS)
		{
			return 15;
		}
		return 10;
	}

	/// <summary>
	/// Auto PVP when battle var 14006 equals 2.
	/// </summary>
	public bool IsAutoPVP()
	{
		long value;
		GetVarValue(14006L, out value);
		if (value == 2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fixed free war with var 14002 equal to 0, the same var IsPVP checks for 1.
	/// </summary>
	public bool IsFreeWarAI()
	{
		long value;
		GetVarValue(14002L, out value);
		if (GetBattleDetailType() == BattleDetailType.PVE_FREE_WAR_FIXED && (int)value == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Battle var 14007 cast straight to the enum; unknown numbers give undefined enum values.
	/// </summary>
	public BattleDetailType GetBattleDetailType()
	{
		long value;
		GetVarValue(14007L, out value);
		return (BattleDetailType)(int)value;
	}

	/// <summary>
	/// Sums var 14207, the value IsSkillUsable compares against a skill's ASK_USE_BACT cost, over
	/// all battle objects; negative values are skipped. Example: 3, -1, 2 → 5.
	/// </summary>
	public long GetTotalCurBackOfCMDs()
	{
		long num = 0L;
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			CSBattleObject cSBattleObject = (CSBattleObject)enumerator.Value;
			if (cSBattleObject != null)
			{
				long var = 0L;
				cSBattleObject.GetVarValue(14207L, out var);
				if (!(var < 0))
				{
					num += var;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Runs as a coroutine so the effects and HP refresh happen after delay on this component.
	/// </summary>
	public void UpdateASPEAndHP(float delay, SkillUSE_TMSG lmsg)
	{
		StartCoroutine(UpdateASPEAndHP_Sub(delay, lmsg));
	}

	/// <summary>
	/// After the wait it shows the defence, dodge or critical effects, then the floating number,
	/// then the one-shot revival or block effects, and finally refreshes ASPE and HP bars from
	/// current player data.
	/// </summary>
	private IEnumerator UpdateASPEAndHP_Sub(float delay, SkillUSE_TMSG lmsg)
	{
		yield return new WaitForSeconds(delay);
		if (CSUtils.IsDebug())
		{
			Debug.Log("UpdateASPEAndHP_Sub");
		}
		if (Instance.CurGuardState != 0 && lmsg.TargetCMDID != lmsg.RealTargetCMDID)
		{
			ShowDefenceEffect(IsLeftCommander(lmsg.RealTargetCMDID));
		}
		// intIsSucceed 0 is a dodge and 2 a critical, matching AVOID and CRITICAL in
		// USESKILL_RESULT_TYPE; the critical message is hidden while IsBlockSkill is set.
		if (lmsg.intIsSucceed == 0)
		{
			ShowDodgeEffect(lmsg.RealTargetCMDID);
		}
		else if (lmsg.intIsSucceed == 2 && !IsBlockSkill)
		{
			ShowCriticalEffect(lmsg.RealTargetCMDID);
		}
		bool IsDamage = false;
		if (lmsg.Amount != 0)
		{
			// A negative amount means damage: the sign is flipped on lmsg itself so the number is
			// shown as positive red digits. A positive amount is shown as green healing.
			if (lmsg.Amount < 0)
			{
				lmsg.Amount = -lmsg.Amount;
				IsDamage = true;
			}
			long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", lmsg.SkillID);
			// Skills with target type 7 or 9 show no floating number, although the one-shot
			// effects below still run.
			if (targetType != 7 && targetType != 9)
			{
				ShowArithmeticEffect(lmsg.AttackerCMDID, lmsg.RealTargetCMDID, lmsg.Amount, IsDamage);
			}
			if (IsRevivalState)
			{
				Instance.RevivalSkillEffect(lmsg.RealTargetCMDID);
				IsRevivalState = false;
			}
			if (IsBlockSkill)
			{
				Instance.ShowBlockedSkillEffect(lmsg.RealTargetCMDID);
				IsBlockSkill = false;
			}
		}
		CSBattleUIUpdator.Instance.UpdateASPE();
		long Attacker_Cur_Force = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(lmsg.AttackerCMDID, CSPlayer.eParameter.CUR_FORCE);
		CSBattleUIUpdator.Instance.UpdateHP(0f, lmsg.AttackerCMDID, Attacker_Cur_Force);
		long Target_Cur_Force = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(lmsg.RealTargetCMDID, CSPlayer.eParameter.CUR_FORCE);
		// When attacker and target are the same, only the attacker's bar is refreshed.
		if (lmsg.AttackerCMDID != lmsg.RealTargetCMDID)
		{
			if (IsDamage)
			{
				CSBattleUIUpdator.Instance.UpdateHP(0f, lmsg.RealTargetCMDID, Target_Cur_Force);
			}
			else
			{
				CSBattleUIUpdator.Instance.UpdateHP(0f, lmsg.RealTargetCMDID, Target_Cur_Force);
			}
		}
	}

	/// <summary>
	/// The message sits 80 units left of the camera for the left side and 70 right for the right
	/// side, then rises toward y 14.
	/// </summary>
	public void ShowDefenceEffect(bool isLeft)
	{
		float num = 70f;
		if (isLeft)
		{
			num = -80f;
		}
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x + num, -10f, -5f));
		string path = "External/Etc/Texture/Localize/DefenceMsg";
		GameObject effect = MakeImgTextEffect(path, vector);
		TextMoving2(effect, 1.8f, 1.2f, 14f);
	}

	public void ShowBlockedSkillEffect(long TargetCMDUID)
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x, -5f, -10f));
		string path = "External/Etc/Texture/Localize/BlockMsg";
		GameObject effect = MakeImgTextEffect(path, vector);
		// A posY of 0 makes TextMoving2 fall back to its default target of 30.
		TextMoving2(effect, 1.2f, 0.8f, 0f);
	}

	public void RevivalSkillEffect(long TargetCMDID)
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x, 0f, -10f));
		ShowRevivalSkillEffect(TargetCMDID);
		string path = "External/Etc/Texture/Localize/RevivalMsg";
		GameObject effect = MakeImgTextEffect(path, vector);
		// OnActRevival uses the -5 target as given, unlike TextMoving2, which would replace a
		// non-positive value with 30.
		OnActRevival(effect, 1.8000001f, 1.2f, -5f);
	}

	private void ShowRevivalSkillEffect(long a_TargetID)
	{
		TSingleton<CSEffectManager>.Instance.OnPlayRevivalEffect(a_TargetID);
	}

	public void ShowBlockedSkillEffect()
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x, 0f, -10f));
		string path = "External/Etc/Texture/Localize/BlockMsg_02";
		GameObject effect = MakeImgTextEffect(path, vector);
		TextMoving2(effect, 0.9f, 0.6f, 0f);
	}

	public void ShowJoinSupportorEffect(bool isLeft)
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x, 7f, -10f));
		string path = null;
		if (isLeft)
		{
			path = "External/Etc/Texture/Localize/SupportorYellowMsg";
		}
		else
		{
			path = "External/Etc/Texture/Localize/SupportorRedMsg";
		}
		GameObject effect = MakeImgTextEffect(path, vector);
		TextMoving2(effect, 1.17f, 0.78000003f, 0f);
	}

	public void ShowRevivalEffect()
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = MainScreenController.Instance.ResoultionPos(new Vector3(position.x, 7f, -10f));
		string path = null;
		path = "External/Etc/Texture/Localize/RevivalMsg_1";
		GameObject gameObject = MakeImgTextEffect(path, vector);
		// Parenting to the camera keeps the message in view if the camera moves; the position is
		// set again after parenting.
		if ((bool)gameObject)
		{
			gameObject.transform.parent = TSingleton<CSCameraManager>.Instance._MainCamera.transform;
			gameObject.transform.position = vector;
		}
		TextMoving2(gameObject, 1.8f, 1.2f, 0f);
	}

	public void ShowDodgeEffect(long TargetID)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("ShowDodgeEffect " + TargetID);
		}
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		float num = 7f;
		// Unlike the defence message, this position is not passed through ResoultionPos.
		Vector3 position2 = new Vector3(position.x, num, -10f);
		string path = "External/Etc/Texture/MissMsg";
		GameObject effect = MakeImgTextEffect(path, position2);
		TextMoving(effect, 1.3f, 0.90999997f);
	}

	public void ShowCriticalEffect(long a_TargetID)
	{
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		float num = 14f;
		Vector3 position2 = new Vector3(position.x, num, -10f);
		string path = "External/Etc/Texture/Localize/CriticalMsg";
		GameObject effect = MakeImgTextEffect(path, position2);
		TextMoving(effect, 1.3f, 0.90999997f);
	}

	/// <summary>
	/// Timeline: scale to max over 0.3 s, then scale to min over 0.3 s, move to yPos over 1 s after
	/// a 0.4 s delay, fade alpha after 0.3 s, and destroy 1.5 s after the first scale finishes. A
	/// null effect does nothing.
	/// </summary>
	private void OnActRevival(GameObject effect, float a_maxScale, float a_minScale, float a_PosY = 0f)
	{
		float yPos = a_PosY;
		float playtime = 1f;
		if (effect != null)
		{
			LeanTween.scale(effect, new Vector3(a_maxScale, a_maxScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(delegate
			{
				LeanTween.scale(effect, new Vector3(a_minScale, a_minScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);
				UnityEngine.Object.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}

	/// <summary>
	/// Same timeline as OnActRevival, but the rise target is 30 unless a_PosY is positive; 0 or
	/// negative falls back to 30.
	/// </summary>
	private void TextMoving2(GameObject effect, float a_maxScale, float a_minScale, float a_PosY = 0f)
	{
		float yPos = 30f;
		if (a_PosY > 0f)
		{
			yPos = a_PosY;
		}
		float playtime = 1f;
		if (effect != null)
		{
			LeanTween.scale(effect, new Vector3(a_maxScale, a_maxScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(delegate
			{
				LeanTween.scale(effect, new Vector3(a_minScale, a_minScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);
				UnityEngine.Object.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}

	/// <summary>
	/// Same timeline with a fixed rise target of 30.
	/// </summary>
	private void TextMoving(GameObject effect, float a_maxScale, float a_minScale)
	{
		float yPos = 30f;
		float playtime = 1f;
		if (effect != null)
		{
			LeanTween.scale(effect, new Vector3(a_maxScale, a_maxScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(delegate
			{
				LeanTween.scale(effect, new Vector3(a_minScale, a_minScale, 1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);
				UnityEngine.Object.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}

	/// <summary>
	/// Builds one digit sprite per decimal digit under a parent, from the ones digit upward; the
	/// loop stops once amount / 10^i is 0. Digit i sits at x = 8·(len−1) − i·spacing. Example 305:
	/// len 3 gives 16, so 5 sits at 16, 0 at 16−spacing and 3 at 16−2·spacing, and i=3 breaks.
	/// </summary>
	public void ShowArithmeticEffect(long a_AttackerID, long TargetID, long amount, bool IsDamage)
	{
		// Zero shows nothing, so no empty parent object is created.
		if (amount == 0L)
		{
			return;
		}
		float showArithPos = GetShowArithPos(a_AttackerID, TargetID, IsDamage);
		int num = (int)amount;
		GameObject gameObject = new GameObject("Damamge_Number");
		Vector3 position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 vector = new Vector3(position.x + showArithPos, 12f, position.z);
		vector = MainScreenController.Instance.ResoultionPos(vector);
		gameObject.transform.position = vector;
		int length = amount.ToString().Length;
		float num2 = MainScreenController.Instance.ResoultionPosX(22f);
		float num3 = 8 * (length - 1);
		for (int i = 0; i < 10; i++)
		{
			int num4 = (int)Mathf.Pow(10f, i);
			int number = 0;
			if (num4 > 1)
			{
				if (num / num4 > 0)
				{
					number = num / num4 % 10;
				}
				else
				{
					break;
				}
			}
			else
			{
				number = num % 10;
			}
			GameObject gameObject2 = MakeOneAriEffect(i + 1, number, IsDamage);
			if ((bool)gameObject2)
			{
				gameObject2.transform.parent = gameObject.transform;
				gameObject2.transform.localPosition = new Vector3(num3 - (float)i * num2, 0f, 0f);
				gameObject2.transform.localScale = new Vector3(2f, 2f, 2f);
			}
		}
		// Children are scaled 2 and the parent 0.3, a net 0.6 before TextMoving animates the
		// parent to 0.6 then 0.4.
		gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		TextMoving(gameObject, 0.6f, 0.4f);
	}

	/// <summary>
	/// Chooses an x offset from the camera. Damage goes to slot 1 for a left target and 4 for a
	/// right one. Healing oneself uses the same slots, and healing another uses 2 for a left target
	/// and 3 for a right one. Slots 1 to 4 give -70, 90, -80 and 90. Example: a left commander
	/// healing a left ally → 2 → +90.
	/// </summary>
	private float GetShowArithPos(long a_AttackerID, long a_TargetID, bool a_IsDamage)
	{
		float result = 0f;
		long num = 0L;
		if (a_IsDamage)
		{
			if (IsLeftCommander(a_TargetID))
			{
				num = 1L;
			}
			else
			{
				num = 4L;
			}
		}
		else if (IsLeftCommander(a_TargetID))
		{
			if (a_AttackerID == a_TargetID)
			{
				num = 1L;
			}
			else
			{
				num = 2L;
			}
		}
		else if (a_AttackerID == a_TargetID)
		{
			num = 4L;
		}
		else
		{
			num = 3L;
		}
		long num2 = num;
		if (num2 >= 1 && num2 <= 4)
		{
			switch ((int)(num2 - 1))
			{
			case 0:
				result = -70f;
				break;
			case 1:
				result = 90f;
				break;
			case 2:
				result = -80f;
				break;
			case 3:
				result = 90f;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Texture name is the digit 0 to 9 appended to a red path for damage or a green path for
	/// healing.
	/// </summary>
	private GameObject MakeOneAriEffect(long order, long number, bool IsDamage)
	{
		string path = null;
		if (IsDamage)
		{
			path = "External/Etc/Texture/RedNumber_" + number;
		}
		else
		{
			path = "External/Etc/Texture/GreenNumber_" + number;
		}
		Vector3 position = Vector3.zero;
		return MakeImgTextEffect(path, position);
	}

	/// <summary>
	/// Returns null when no image object can be loaded. Otherwise a "Localize" path segment is
	/// swapped for the current language area's name, and the loaded texture's width and height size
	/// the image at the current scale factors.
	/// </summary>
	public GameObject MakeImgTextEffect(string path, Vector3 position)
	{
		GameObject gameObject = TSingleton<CSCameraManager>.Instance.Load_CS3dImageObject();
		if (gameObject == null)
		{
			return null;
		}
		CS3DImage cS3DImage = (CS3DImage)gameObject.GetComponent(typeof(CS3DImage));
		if (path.Contains("Localize"))
		{
			string newValue = GlobalConfig.Instance.MyLanguageArea.ToString();
			path = path.Replace("Localize", newValue);
		}
		Texture2D texture2D = ImgFactory.LoadImage(path);
		cS3DImage.Set(path, position, texture2D.width, texture2D.height, MainScreenController.CurScaleFactorX, MainScreenController.CurScaleFactorY, 1f);
		texture2D = null;
		return gameObject;
	}

	/// <summary>
	/// Target type 1 is always in range. Types 2 to 5 need opposite teams and a distance within the
	/// skill's ASK_MIN_DIST..ASK_MAX_DIST. Types 6 and 7 need the same team. Every other type is
	/// out of range. Both objects must exist for any type but 1, since their position vars are
	/// read.
	/// </summary>
	private bool IsInSkillRange(CSBattleObject Attacker, CSBattleObject tobject, long SkillID, long targetType)
	{
		if (targetType == 1)
		{
			return true;
		}
		long var;
		Attacker.GetVarValue(14202L, out var);
		long var2;
		tobject.GetVarValue(14202L, out var2);
		long num = 0L;
		long num2 = 0L;
		num = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MIN_DIST", SkillID);
		num2 = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", SkillID);
		long num3 = 0L;
		// Each grid cell gets a depth from pos % 3: 1 → 3, 2 → 2, 0 → 1. Distance is the attacker
		// depth plus the target depth, minus 1. Example: attacker 5 (depth 2) and target 7 (depth
		// 3) give 2+3−1 = 4.
		if (targetType == 2 || targetType == 3 || targetType == 4 || targetType == 5)
		{
			if (Instance.m_Battledata.IsSameTeam(Attacker, tobject))
			{
				return false;
			}
			if (var % 3 == 1)
			{
				num3 += 3L;
			}
			else if (var % 3 == 2)
			{
				num3 += 2L;
			}
			else
			{
				num3++;
			}
			if (var2 % 3 == 1)
			{
				num3 += 3L;
			}
			else if (var2 % 3 == 2)
			{
				num3 += 2L;
			}
			else
			{
				num3++;
			}
			num3--;
			if (num3 >= num && num3 <= num2)
			{
				return true;
			}
			return false;
		}
		if (targetType == 6 || targetType == 7)
		{
			if (Instance.m_Battledata.IsSameTeam(Attacker, tobject))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// 0 removes the weather effect, 1 shows rain and 2 snow, and other values do nothing. Rain
	/// becomes snow when global value 12002 is 4.
	/// </summary>
	public void ShowWeatherEffectOnBattle(long a_weather)
	{
		if (a_weather == 1)
		{
			long value = 0L;
			GlobalInfo.Instance.GetData(12002L, out value);
			if (value == 4)
			{
				a_weather = 2L;
			}
		}
		string text = null;
		long num = a_weather;
		if (num >= 0 && num <= 2)
		{
			switch ((int)num)
			{
			case 0:
				BattleViewForDesign.Instance.DeleteEffect(weatherEffectName);
				break;
			case 1:
				text = "External/Effect/BG_Eff/FX_Rain";
				ShowEnviEffect(text, weatherEffectName);
				break;
			case 2:
				text = "External/Effect/BG_Eff/FX_Snow";
				ShowEnviEffect(text, weatherEffectName);
				break;
			}
		}
	}

	/// <summary>
	/// Registers the instance with the battle view under a_Name and applies the sound volume to it;
	/// returns null when instantiation fails.
	/// </summary>
	private GameObject ShowEnviEffect(string a_EffectPath, string a_Name)
	{
		GameObject gameObject = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(a_EffectPath);
		if (gameObject != null)
		{
			CSSoundController.Instance.UpdateSoundVolume(gameObject);
			gameObject.name = a_Name;
			BattleViewForDesign.Instance.AddEffect(a_Name, gameObject);
			return gameObject;
		}
		return null;
	}

	/// <summary>
	/// 0 removes the season effect and 1 to 4 each load one effect; values outside 0..4 do nothing.
	/// </summary>
	public void ShowSeasonEffectOnCity(long a_season)
	{
		string text = null;
		long num = a_season;
		if (num >= 0 && num <= 4)
		{
			switch ((int)num)
			{
			case 0:
				BattleViewForDesign.Instance.DeleteEffect(seasonEffectName);
				break;
			case 1:
				text = "External/Effect/BG_Eff/FX_Peach";
				ShowEnviEffect(text, seasonEffectName);
				break;
			case 2:
				text = "External/Effect/BG_Eff/FX_Rain_robby";
				ShowEnviEffect(text, seasonEffectName);
				break;
			case 3:
				text = "External/Effect/BG_Eff/FX_LeavePs";
				ShowEnviEffect(text, seasonEffectName);
				break;
			case 4:
				text = "External/Effect/BG_Eff/FX_Snow_Lobby";
				ShowEnviEffect(text, seasonEffectName);
				break;
			}
		}
	}

	public void PlayBattleStartBG()
	{
	}

	public long CurForm_ID
	{
		get
		{
			return _cur_form_id;
		}
		set
		{
			_cur_form_id = value;
		}
	}

	public long Cur_Ge_Commander_ID
	{
		get
		{
			return _cur_ge_commander_id;
		}
		set
		{
			_cur_ge_commander_id = value;
		}
	}

	/// <summary>
	/// Reads from the local player's info (AID 0), like GetMaxForceOrHp, which reads raw data ID
	/// 124.
	/// </summary>
	public long GetCurForceOrHp(long cmdid)
	{
		long value = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(cmdid, CSPlayer.eParameter.CUR_FORCE);
		return value;
	}

	public long GetMaxForceOrHp(long cmdid)
	{
		PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(0L);
		return playerInfo.GetPlayerData(cmdid, 124L);
	}

	/// <summary>
	/// For a positive AID whose player info exists, returns that player's data 10084. Otherwise it
	/// falls back to the troop table's TPOS_GENERAL_CMD for battle var 14003.
	/// </summary>
	public long GetBOLeaderORIGINID(long AID)
	{
		if (AID > 0)
		{
			PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
			if (playerInfo != null)
			{
				return playerInfo.GetPlayerData(0L, 10084L);
			}
		}
		long value = 0L;
		GetVarValue(14003L, out value);
		return CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", value);
	}

	public string GetBOLeaderIconPath(long ORGID)
	{
		return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", ORGID);
	}

	/// <summary>
	/// Auto battle when the local player's data 10124 equals 1.
	/// </summary>
	public bool IsAutoBattle()
	{
		long value = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10124L);
		if (value == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resumes whatever was waiting on the dialog: start the battle, or finish it as a win (1) or a
	/// loss (0). Any other state is reset to None. OnStartBattleEndEffect clears the waiting state
	/// itself, but only outside tutorials.
	/// </summary>
	public void OnMsg_DialogEnded()
	{
		if (CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.StartBattle)
		{
			CSBattleController.Instance.RequestBattleStart();
		}
		else if (CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.EndWin)
		{
			Instance.OnStartBattleEndEffect(1L);
		}
		else if (CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.EndLose)
		{
			Instance.OnStartBattleEndEffect(0L);
		}
		else
		{
			CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);
		}
	}

	/// <summary>
	/// The first info stored for an AE_ID on a side is kept; later ones with the same AE_ID are
	/// ignored until DeleteTacticsEffectInfo removes it.
	/// </summary>
	public void SetTacticsEffectInfo(TacticsEffectInfo info)
	{
		Dictionary<long, TacticsEffectInfo> dictionary = null;
		if (IsLeftCommander(info.CMD_UID))
		{
			dictionary = mLeftTacticsInfo;
		}
		else
		{
			dictionary = mRightTacticsInfo;
		}
		if (!dictionary.ContainsKey(info.AE_ID))
		{
			dictionary[info.AE_ID] = info;
		}
	}

	/// <summary>
	/// Returns null when the side has no info for ae_id.
	/// </summary>
	public TacticsEffectInfo GetTacticsEffectInfo(long ae_id, long cmdUID)
	{
		TacticsEffectInfo result = null;
		Dictionary<long, TacticsEffectInfo> dictionary = null;
		if (IsLeftCommander(cmdUID))
		{
			dictionary = mLeftTacticsInfo;
		}
		else
		{
			dictionary = mRightTacticsInfo;
		}
		if (dictionary.ContainsKey(ae_id))
		{
			result = dictionary[ae_id];
		}
		return result;
	}

	public void DeleteTacticsEffectInfo(long ae_id, long cmdUID)
	{
		Dictionary<long, TacticsEffectInfo> dictionary = null;
		if (IsLeftCommander(cmdUID))
		{
			dictionary = mLeftTacticsInfo;
		}
		else
		{
			dictionary = mRightTacticsInfo;
		}
		if (dictionary.ContainsKey(ae_id))
		{
			dictionary.Remove(ae_id);
		}
	}

	public void InitTacticsEffectInfo()
	{
		mLeftTacticsInfo.Clear();
		mRightTacticsInfo.Clear();
	}

	/// <summary>
	/// Never returns null: the local AID selects the "my" table and any other AID, including 0,
	/// selects the enemy table.
	/// </summary>
	private Dictionary<long, CSTactObject> GetTactObjectDic(long userAID)
	{
		Dictionary<long, CSTactObject> result = null;
		if (CSPlayer.Instance.GetMyAID() == userAID)
		{
			result = m_MyTactObjectDataHT;
		}
		else
		{
			result = m_EnemyTactObjectDataHT;
		}
		return result;
	}

	public void InitTactObject()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Init TactSlot Data ");
		}
		m_MyTactObjectDataHT.Clear();
		m_EnemyTactObjectDataHT.Clear();
	}

	/// <summary>
	/// Get-or-create: a repeated index returns the existing object rather than adding a second one.
	/// </summary>
	public CSTactObject AddTactObject(long userAID, long index)
	{
		CSTactObject cSTactObject = null;
		Dictionary<long, CSTactObject> tactObjectDic = GetTactObjectDic(userAID);
		if (tactObjectDic != null)
		{
			if (tactObjectDic.ContainsKey(index))
			{
				cSTactObject = tactObjectDic[index];
			}
			else
			{
				cSTactObject = new CSTactObject();
				tactObjectDic.Add(index, cSTactObject);
			}
		}
		return cSTactObject;
	}

	public CSTactObject GetTactObject(long userAID, long index)
	{
		Dictionary<long, CSTactObject> tactObjectDic = GetTactObjectDic(userAID);
		if (tactObjectDic == null)
		{
			return null;
		}
		if (tactObjectDic.ContainsKey(index))
		{
			return tactObjectDic[index];
		}
		return null;
	}

	/// <summary>
	/// Returns a new list of slot indexes, empty when there are none, so the caller can change it
	/// freely.
	/// </summary>
	public List<long> GetTactObjectList(long userAID)
	{
		List<long> list = new List<long>();
		Dictionary<long, CSTactObject> tactObjectDic = GetTactObjectDic(userAID);
		if (tactObjectDic != null && tactObjectDic.Count > 0)
		{
			list.AddRange(tactObjectDic.Keys);
		}
		return list;
	}

	/// <summary>
	/// True only when a slot was actually removed.
	/// </summary>
	public bool DeleteObjectSlot(long userAID, long index)
	{
		Dictionary<long, CSTactObject> tactObjectDic = GetTactObjectDic(userAID);
		if (tactObjectDic != null && tactObjectDic.ContainsKey(index))
		{
			tactObjectDic.Remove(index);
			return true;
		}
		return false;
	}

	public GameObject GetBattleMgrGameObject()
	{
		return base.gameObject;
	}

	/// <summary>
	/// Battle-wide vars such as 14002 (PVP) and 14007 (detail type) come from the battle data
	/// through these pass-throughs.
	/// </summary>
	public bool GetVarValue(long var, out long value)
	{
		return m_Battledata.GetVarValue(var, out value);
	}

	public bool PopVarValue(long var, out long value)
	{
		return m_Battledata.PopVarValue(var, out value);
	}

	public void UpdateDataPair(List<VarDataPair> DataList)
	{
		m_Battledata.UpdateDataPair(DataList);
	}

	public CSBattleObject GetBattleObject(long CMDID)
	{
		return m_Battledata.GetBattleObject(CMDID);
	}

	/// <summary>
	/// Grid position var 14202, or 0 when the commander has no battle object;
	/// GetBattleObjectOldPosition reads 54202 the same way.
	/// </summary>
	public long GetBattleObjectPosition(long commander_UID)
	{
		CSBattleObject battleObject = Instance.GetBattleObject(commander_UID);
		if (battleObject != null)
		{
			long var = 0L;
			battleObject.GetVarValue(14202L, out var);
			return var;
		}
		return 0L;
	}

	public long GetBattleObjectOldPosition(long commander_UID)
	{
		CSBattleObject battleObject = Instance.GetBattleObject(commander_UID);
		if (battleObject != null)
		{
			long var = 0L;
			battleObject.GetVarValue(54202L, out var);
			return var;
		}
		return 0L;
	}

	public CSBattleControllerBase GetBattleController()
	{
		return CSBattleController.Instance;
	}

	/// <summary>
	/// Front of the action list, or 0 when it is empty.
	/// </summary>
	public long GetCommanderOnTop()
	{
		if (m_Battledata.m_ActionList.Count > 0)
		{
			long result = m_Battledata.m_ActionList[0];
			return result;
		}
		return 0L;
	}

	public bool IsLeftCommander(long CMDID)
	{
		return m_Battledata.IsLeftCommander(CMDID);
	}

	public long IsLeftCommanderValue(long CMDID)
	{
		if (m_Battledata.IsLeftCommander(CMDID))
		{
			return 1L;
		}
		return 0L;
	}

	/// <summary>
	/// Target types 1 and 6 to 9 count as own-team types here; IsSkillUsable uses the battle data's
	/// version instead.
	/// </summary>
	public bool IsMyTeamTargetType(long ASK_TARGET)
	{
		if (ASK_TARGET == 1 || ASK_TARGET == 6 || ASK_TARGET == 7 || ASK_TARGET == 8 || ASK_TARGET == 9)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Index 0..4 maps to 127..131 (e.g. 3 → 130); anything else gives 0.
	/// </summary>
	public long GetSkillEnumValue(long a_Index)
	{
		if (a_Index == 0)
		{
			return 127L;
		}
		if (a_Index == 1)
		{
			return 128L;
		}
		if (a_Index == 2)
		{
			return 129L;
		}
		if (a_Index == 3)
		{
			return 130L;
		}
		if (a_Index == 4)
		{
			return 131L;
		}
		return 0L;
	}

	/// <summary>
	/// Rejects skill IDs of 0 or below. Skill 2 is usable only on oneself. Own-team target types
	/// need the same team, and type 8 also excludes oneself; other types must pass IsInSkillRange.
	/// Last comes the troop-position ban list. The Attacker, tobject and attcommander fields are
	/// overwritten on the way.
	/// </summary>
	public bool IsSkillUsable(long AttackerID, long TargetID, long skillid)
	{
		if (skillid <= 0)
		{
			return false;
		}
		if (skillid == 2)
		{
			if (AttackerID == TargetID)
			{
				return true;
			}
			return false;
		}
		Attacker = GetBattleObject(AttackerID);
		tobject = GetBattleObject(TargetID);
		long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", skillid);
		if (m_Battledata.IsMyTeamTargetType(targetType))
		{
			if (!Instance.m_Battledata.IsSameTeam(Attacker, tobject))
			{
				return false;
			}
			if (targetType == 8 || targetType == 8)
			{
				if (AttackerID == TargetID)
				{
					return false;
				}
			}
		}
		else if (!IsInSkillRange(Attacker, tobject, skillid, targetType))
		{
			return false;
		}
		attcommander = CSPlayer.Instance.GetCommander(AttackerID);
		if (!m_Battledata.IsSkillUsableOnThisTroopPos(skillid))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Forward means pos+1. Positions 3, 6 and 9 (pos % 3 == 0) and anything above 9 can't move,
	/// and the next cell must be empty on the commander's own map. Example: 4 checks 5. A commander
	/// with no battle object counts as movable.
	/// </summary>
	public bool IsForwardable(long a_CMDUID)
	{
		CSBattleObject battleObject = Instance.GetBattleObject(a_CMDUID);
		if (battleObject != null)
		{
			long var = 0L;
			battleObject.GetVarValue(14202L, out var);
			if (var % 3 == 0L || var > 9)
			{
				return false;
			}
			if (!IsEmptyPosition(a_CMDUID, var + 1))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Backward means pos−1. Positions 1, 4 and 7 and anything above 9 can't move. Example: 8
	/// checks 7.
	/// </summary>
	public bool IsBackwardable(long a_CMDUID)
	{
		CSBattleObject battleObject = Instance.GetBattleObject(a_CMDUID);
		if (battleObject != null)
		{
			long var = 0L;
			battleObject.GetVarValue(14202L, out var);
			if (var % 3 == 1)
			{
				return false;
			}
			if (var > 9)
			{
				return false;
			}
			if (!IsEmptyPosition(a_CMDUID, var - 1))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The map searched is the commander's own side, picked by IsLeftCommander.
	/// </summary>
	private bool IsEmptyPosition(long a_CMDUID, long a_Position)
	{
		CSBattleMap cSBattleMap = null;
		if (Instance.IsLeftCommander(a_CMDUID))
		{
			cSBattleMap = m_Battledata.GetBattleMap(SGDirection_Battle.SGB_Left);
		}
		else
		{
			cSBattleMap = m_Battledata.GetBattleMap(SGDirection_Battle.SBG_Right);
		}
		if (cSBattleMap != null)
		{
			// The map's answer decides; without a map this helper returns true.
			return cSBattleMap.IsEmptyPosition(a_Position);
		}
		return true;
	}

	/// <summary>
	/// Reports the first failing check in a_reason: distance, then action cost against var 14207,
	/// then weather. A missing commander or battle object counts as usable. Skills 971 and 981
	/// return the forward or backward check directly and leave a_reason at SUR_Possible even when
	/// false.
	/// </summary>
	public bool IsSkillUsable(long a_AttackerCMDUID, long a_skillid, out SkillUsableReason a_reason)
	{
		a_reason = SkillUsableReason.SUR_Possible;
		Commander commander = CSPlayer.Instance.GetCommander(a_AttackerCMDUID);
		CSBattleObject battleObject = Instance.GetBattleObject(a_AttackerCMDUID);
		if (commander != null && battleObject != null)
		{
			long var = 0L;
			battleObject.GetVarValue(14207L, out var);
			long var2 = 0L;
			battleObject.GetVarValue(14202L, out var2);
			long var3 = 0L;
			commander.GetData(105L, out var3);
			if (a_skillid == 971)
			{
				if (IsForwardable(a_AttackerCMDUID))
				{
					return true;
				}
				return false;
			}
			if (a_skillid == 981)
			{
				if (IsBackwardable(a_AttackerCMDUID))
				{
					return true;
				}
				return false;
			}
			bool result = true;
			if (!InCMDPositionInMaxSkillRange(a_skillid, var2))
			{
				a_reason = SkillUsableReason.SUR_Distance;
				result = false;
			}
			// Cost and weather are checked only after distance passes. Example: ASK_USE_BACT 3
			// with var 14207 at 2 gives SUR_Act.
			if (result)
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", a_skillid);
				if (cSVIntData > var)
				{
					a_reason = SkillUsableReason.SUR_Act;
					result = false;
				}
				else if (!IsSkillUsableWeather(commander, battleObject, a_skillid))
				{
					a_reason = SkillUsableReason.SUR_Weather;
					result = false;
				}
			}
			return result;
		}
		return true;
	}

	/// <summary>
	/// A max distance of 0 or below means unlimited. Otherwise it fails when the attacker's column
	/// line number exceeds it. Example: max 2 at column 3 gives 2−3 &lt; 0, so false.
	/// </summary>
	private bool InCMDPositionInMaxSkillRange(long SkillID, long attackerPosition)
	{
		long num = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", SkillID);
		long columnLineNumber = CSBattleMap.GetColumnLineNumber(attackerPosition);
		if (num > 0 && num - columnLineNumber < 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A skill whose ASK_REQ_RAIN is 2 needs battle var 14014 to be nonzero; any other setting
	/// passes.
	/// </summary>
	private bool IsSkillUsableWeather(Commander attCommander, CSBattleObject Attacker, long SkillID)
	{
		string str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_NAME", SkillID);
		long value;
		GetVarValue(14014L, out value);
		long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_RAIN", SkillID);
		if (cSVIntData == 2 && value == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each icon is reloaded only while it is missing or still a "loading_img" placeholder, so
	/// repeat calls reuse loaded textures.
	/// </summary>
	public void LoadBattleUIImage()
	{
		if (Cmd_Icon_Img == null || Cmd_Icon_Img.name.Contains("loading_img"))
		{
			Cmd_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_BlueChr2_normal");
		}
		if (Active_Icon_Img == null || Active_Icon_Img.name.Contains("loading_img"))
		{
			Active_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_BlueChr3_over");
		}
		if (Enemy_Icon_Img == null || Enemy_Icon_Img.name.Contains("loading_img"))
		{
			Enemy_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_RedChr2_normal");
		}
		if (Target_Icon_Img == null || Target_Icon_Img.name.Contains("loading_img"))
		{
			Target_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_RedChr3_over");
		}
	}

	/// <summary>
	/// Resets the map cell at the object's position on its side's map and clears its buff info, but
	/// leaves the object in the table; false when the ID is unknown.
	/// </summary>
	public bool DeleteBattleObjectIcon(long CMDID)
	{
		if (m_Battledata.m_BattleObjectTable.ContainsKey(CMDID))
		{
			CSBattleObject cSBattleObject = m_Battledata.m_BattleObjectTable[CMDID];
			long var = 0L;
			cSBattleObject.GetVarValue(14202L, out var);
			if (IsLeftCommander(CMDID))
			{
				m_Battledata._dic_BattleMap[SGDirection_Battle.SGB_Left].SetMapInfoInit((int)var);
			}
			else
			{
				m_Battledata._dic_BattleMap[SGDirection_Battle.SBG_Right].SetMapInfoInit((int)var);
			}
			cSBattleObject.Clear_BattleBuffInfo();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Positions 1..9 form a 3×3 grid. On the left, x runs 8, 176, 344 across a row; the right side
	/// mirrors this as 985, 817, 649. Rows use y 400, 507 and 614. Example: left 5 → (176, 507)
	/// before scaling. Positions outside 1..9 stay at (0, 0) and are then scaled.
	/// </summary>
	public void GetBattleIconLocationForSmartPhone(int position, SGDirection_Battle direction, out float posX, out float posY)
	{
		posX = 0f;
		posY = 0f;
		if (direction == SGDirection_Battle.SGB_Left)
		{
			int num = position;
			switch (num)
			{
			case 1:
				posX = 8f;
				posY = 400f;
				break;
			case 2:
				posX = 176f;
				posY = 400f;
				break;
			case 3:
				posX = 344f;
				posY = 400f;
				break;
			case 4:
				posX = 8f;
				posY = 507f;
				break;
			case 5:
				posX = 176f;
				posY = 507f;
				break;
			case 6:
				posX = 344f;
				posY = 507f;
				break;
			case 7:
				posX = 8f;
				posY = 614f;
				break;
			case 8:
				posX = 176f;
				posY = 614f;
				break;
			case 9:
				posX = 344f;
				posY = 614f;
				break;
			}
		}
		else
		{
			int num = position;
			switch (num)
			{
			case 1:
				posX = 985f;
				posY = 400f;
				break;
			case 2:
				posX = 817f;
				posY = 400f;
				break;
			case 3:
				posX = 649f;
				posY = 400f;
				break;
			case 4:
				posX = 985f;
				posY = 507f;
				break;
			case 5:
				posX = 817f;
				posY = 507f;
				break;
			case 6:
				posX = 649f;
				posY = 507f;
				break;
			case 7:
				posX = 985f;
				posY = 614f;
				break;
			case 8:
				posX = 817f;
				posY = 614f;
				break;
			case 9:
				posX = 649f;
				posY = 614f;
				break;
			}
		}
		posX = MainScreenController.GetXLength(posX);
		posY = MainScreenController.GetYLength(posY);
	}

	/// <summary>
	/// On mobile it uses the smartphone table. Otherwise it uses the same grid with desktop values:
	/// x 4/173/342 on the left, 979/810/641 on the right, and y 406/508/610.
	/// </summary>
	public void GetBattleIconLocation(int position, SGDirection_Battle direction, out float posX, out float posY)
	{
		if (GlobalConfig.Instance.IsMobile())
		{
			GetBattleIconLocationForSmartPhone(position, direction, out posX, out posY);
			return;
		}
		posX = 0f;
		posY = 0f;
		if (direction == SGDirection_Battle.SGB_Left)
		{
			int num = position;
			switch (num)
			{
			case 1:
				posX = 4f;
				posY = 406f;
				break;
			case 2:
				posX = 173f;
				posY = 406f;
				break;
			case 3:
				posX = 342f;
				posY = 406f;
				break;
			case 4:
				posX = 4f;
				posY = 508f;
				break;
			case 5:
				posX = 173f;
				posY = 508f;
				break;
			case 6:
				posX = 342f;
				posY = 508f;
				break;
			case 7:
				posX = 4f;
				posY = 610f;
				break;
			case 8:
				posX = 173f;
				posY = 610f;
				break;
			case 9:
				posX = 342f;
				posY = 610f;
				break;
			}
		}
		else
		{
			int num = position;
			switch (num)
			{
			case 1:
				posX = 979f;
				posY = 406f;
				break;
			case 2:
				posX = 810f;
				posY = 406f;
				break;
			case 3:
				posX = 641f;
				posY = 406f;
				break;
			case 4:
				posX = 979f;
				posY = 508f;
				break;
			case 5:
				posX = 810f;
				posY = 508f;
				break;
			case 6:
				posX = 641f;
				posY = 508f;
				break;
			case 7:
				posX = 979f;
				posY = 610f;
				break;
			case 8:
				posX = 810f;
				posY = 610f;
				break;
			case 9:
				posX = 641f;
				posY = 610f;
				break;
			}
		}
		posX = MainScreenController.GetXLength(posX);
		posY = MainScreenController.GetYLength(posY);
	}

	/// <summary>
	/// Supporter data is built first; sprites are preloaded only when the battle character option
	/// is 1.
	/// </summary>
	public void PreProcessSpriteOnBattleStart()
	{
		m_Battledata.MakeSupportorData();
		if (GlobalVar.BattleCharacterOption == 1)
		{
			AllLoadBattleSprites();
		}
	}

	/// <summary>
	/// The style is changed only when the texture name differs; the same texture goes into five
	/// style states.
	/// </summary>
	private void Change_GRP_BattleGroupInfoBG(BitGroup group, Texture2D texture)
	{
		if (group != null && texture != null && group.Style.normal.background.name != texture.name)
		{
			group.Style.normal.background = texture;
			group.Style.hover.background = texture;
			group.Style.active.background = texture;
			group.Style.focused.background = texture;
			group.Style.onNormal.background = texture;
		}
	}

	public void OnSetBattleState()
	{
	}

	/// <summary>
	/// The troop ban list is reset before sprite preprocessing, so each battle starts with a fresh
	/// list.
	/// </summary>
	public void OnPrepareBattle()
	{
		m_Battledata.InitTroopsBanSkillIDList();
		Instance.PreProcessSpriteOnBattleStart();
	}

	/// <summary>
	/// delayTime arrives in milliseconds and is converted to seconds (1500 → 1.5 s). Cleanup then
	/// runs in the same order as DeleteBattleObjectDelayed.
	/// </summary>
	public void OnDeleteBattleObjectFromServer(long cmdid, long AID, long delayTime)
	{
		if (CSUtils.IsDebug())
		{
			Debug.LogError("OnDeleteBattleObjectFromServer : " + cmdid + " delayTime: " + delayTime);
		}
		float a_delayTime = (float)delayTime / 1000f;
		LeanTween.delayedCall(a_delayTime, delegate
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("DeleteBattleObjectOnDead : " + cmdid + " delayTime: " + delayTime);
			}
			GetBattleController().DeleteBattleObjectOnDead(cmdid);
			OnDeleteBattleObject(cmdid);
		});
	}

	/// <summary>
	/// Removes the battle data, resets the controller's view of the object and then drops the
	/// commander from local player info, unless its owning AID is the local account. Commanders of
	/// other accounts are removed under their var 104 key.
	/// </summary>
	public void OnDeleteBattleObject(long CMDID)
	{
		m_Battledata.DeleteBattleObjectData(CMDID);
		GetBattleController().ResetBattleObject(CMDID, true);
		long var = 0L;
		Commander commander = CSPlayer.Instance.GetCommander(CMDID, out var);
		bool flag = true;
		if (var == CSPlayer.Instance.GetMyAID())
		{
			flag = false;
		}
		if (commander != null && flag)
		{
			long var2 = commander.GetVarValue(104L);
			CSPlayer.Instance.GetPlayerInfo(0L).DeleteCommander(var2, CMDID);
		}
	}

	/// <summary>
	/// The current attacker is set before the controller selects the target and before the timer
	/// starts, so both see the new attacker.
	/// </summary>
	public void OnSelectTargetAndSkillPar2(long attackerID, long AID)
	{
		CSBattleUIUpdator.Instance.nCurAttackerID = attackerID;
		GetBattleController().SelectTargetAndSkillPar2(attackerID, AID);
		CSBattleUIUpdator.Instance.OnStartTimer();
		CheckBattleTutorial();
	}

	/// <summary>
	/// A tutorial troop forces speed state 1 and notifies the UI. The two specific tutorial troops
	/// queue their first-turn dialog only when CurbattleTurn is 1, and re-enable UI input.
	/// </summary>
	public void CheckBattleTutorial()
	{
		if (TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			PlayerPrefsInfo.Instance.SetBattleSpeedState(1);
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g5_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "8201_2_1_2_1_Name");
		}
		if (TSingleton<TutorialInfo>.Instance.IsCur10001Troop() && CurbattleTurn == 1)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Tutorial Battle 1. First Turn");
			}
			long arrayIndex = 0L;
			TSingleton<QuestDialogManager>.Instance.EnqueMsg(101L, 0.0, 0L, arrayIndex, 0L);
			TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
			UICamera.SetUIInputOnOff(true);
		}
		if (TSingleton<TutorialInfo>.Instance.IsCur10002Troop() && CurbattleTurn == 1)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Tutorial Battle2.  first Turn");
			}
			long arrayIndex2 = 0L;
			TSingleton<QuestDialogManager>.Instance.EnqueMsg(401L, 0.0, 0L, arrayIndex2, 0L);
			TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
			UICamera.SetUIInputOnOff(true);
		}
	}

	/// <summary>
	/// Restores base game speed and closes tooltips, then raises quest event 1503 for a win or 1504
	/// for a loss. If no quest event or dialog takes over, a win either auto-advances
	/// (CurrentPhase++) or ends. A loss offers revival when not given up, when the troop allows it
	/// and when gold covers the price; otherwise it ends.
	/// </summary>
	public void OnBattleEndFromServer(long winner)
	{
		TSingleton<CSUtilManager>.Instance.OnGameBaseSpeed();
		TSingleton<CSUIManagerUtils>.Instance.OnCloseTooltipWindow();
		if (PlayerPrefsInfo.Instance.GetBattleEndNotify())
		{
			Handheld.Vibrate();
		}
		long questEventid = 0L;
		if (winner == 1)
		{
			questEventid = 1503L;
		}
		else
		{
			questEventid = 1504L;
		}
		if (!TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(questEventid, winner) && !TSingleton<QuestDialogManager>.Instance.IsShowingDialog())
		{
			long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 14003L);
			if (winner == 1)
			{
				if (CheckNextBattleAuto())
				{
					Instance.CurrentPhase++;
				}
				else
				{
					OnStartBattleEndEffect(winner);
				}
			}
			else
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REVIVAL", TroopsTID);
				long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REVIVAL_PRICE", TroopsTID);
				long myGold = CSPlayer.Instance.GetMyGold();
				if (!IsGiveup && cSVIntData == 1 && cSVIntData2 <= myGold)
				{
					if (CSUtils.IsDebug())
					{
						Debug.Log("revivalOption");
					}
					CSG27_4 cSG27_ = (CSG27_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g27_4");
					cSG27_.InitUI(cSVIntData2);
				}
				else
				{
					OnStartBattleEndEffect(winner);
				}
			}
		}
		else if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			if (winner == 1)
			{
				CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.EndWin);
			}
			else
			{
				CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.EndLose);
			}
		}
		// Sprites are deleted on every path, but the slot IDs stay set because ResetSprite doesn't
		// clear them.
		Instance.ResetSprite(Instance.LeftCommanderID);
		Instance.ResetSprite(Instance.RightCommanderID);
		BattleViewForDesign.Instance.DeleteLastMoveEffectSound();
		if (CSUtils.IsDebug())
		{
			Debug.Log("OnBattleEndFromServer");
		}
	}

	/// <summary>
	/// Uses the current troop from player data 14003; when an automatic next battle applies, it
	/// requests that troop's nation and next troop with continuous option 0.
	/// </summary>
	public bool CheckNextBattleAuto()
	{
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 14003L);
		if (IsHaveToGoNextBattleAuto(playerData))
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", playerData);
			long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEXT_TROOP", playerData);
			RequestNextBattleContinue(cSVIntData, cSVIntData2, 0L);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Needs both a next troop in the table and a positive player data 404 for this troop.
	/// </summary>
	public bool IsHaveToGoNextBattleAuto(long a_TroopID)
	{
		long cSVIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEXT_TROOP", a_TroopID);
		long playerData = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(a_TroopID, 404L);
		if (cSVIntData > 0 && playerData > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Switches to the TEMP scene first and starts the war request 0.5 s later on the singleton.
	/// </summary>
	public void RequestNextBattleContinue(long a_NID, long a_TroopID, long a_continuousOption)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
		LeanTween.delayedCall(0.5f, delegate
		{
			Instance.GoToWarOnScenario(a_NID, a_TroopID, a_continuousOption);
		});
	}

	/// <summary>
	/// Does nothing for tutorial troops. Otherwise it clears phase and give-up state, and keeps
	/// nation, troop and dungeon IDs when repeating so the next run can reuse them. It then hands
	/// the winner to the battle-end handler and clears the dialog wait.
	/// </summary>
	public void OnStartBattleEndEffect(long winner)
	{
		if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			IsGiveup = false;
			IsContinuous = false;
			MaxPhase = 0L;
			CurrentPhase = 0L;
			if (!Instance.IsRepeat)
			{
				NationTID = 0L;
				TroopsTID = 0L;
				DungeonTID = 0L;
			}
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_BATTLE_END_VAR1(winner);
			CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);
		}
	}

	/// <summary>
	/// A changed position with delay option 1 is queued as a command 1.5 s later; every other case,
	/// including an unchanged position, updates the icon at once.
	/// </summary>
	public void ProcessCommanderChangePosition(long a_CMDUID, long a_oldPosition, long a_newPosition, long a_SkillID, long a_delayOption)
	{
		if (a_oldPosition != a_newPosition)
		{
			if (a_delayOption == 1)
			{
				CMDPARAM cMDPARAM = new CMDPARAM();
				cMDPARAM.CMDID = CMDQUEUE.CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON;
				cMDPARAM.par1 = a_CMDUID;
				cMDPARAM.par2 = a_oldPosition;
				cMDPARAM.par3 = a_newPosition;
				cMDPARAM.par4 = a_SkillID;
				float num = 1.5f;
				if ((a_SkillID >= 971 && a_SkillID <= 979) || (a_SkillID >= 981 && a_SkillID <= 989) || a_SkillID == -1)
				{
					num = 1.5f;
				}
				CSPlayer.Instance.m_CMDQueue.AddCommand(num, cMDPARAM);
			}
			else
			{
				Instance.m_Battledata.UpdateBattleIconPosition(a_CMDUID, a_oldPosition, a_newPosition, a_SkillID);
			}
		}
		else
		{
			Instance.m_Battledata.UpdateBattleIconPosition(a_CMDUID, a_oldPosition, a_newPosition, a_SkillID);
		}
	}

	public void OnDrawTopObjectSprite(long SkillID, long TargetID, long successType)
	{
		Instance.DrawTopObjectSprite(SkillID, TargetID, successType);
	}

	/// <summary>
	/// Turns repeat off once none remain, which also sends an entrust toggle. The packet field
	/// order is nation, troop position, continuous option, dungeon. The nation and troop IDs are
	/// stored for later repeats, and a retention event is logged for nation type 1.
	/// </summary>
	public void GoToWarOnScenario(long NationID, long TPOS_ID, long a_ContinuousOption)
	{
		if (Instance.RepeatRemain <= 0)
		{
			Instance.IsRepeat = false;
		}
		if (CSUtils.IsDebug())
		{
			Debug.Log("GoToWarOnScenario TPosID:" + TPOS_ID);
		}
		byte[] data = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cOutputBuffer = new COutputBuffer(data);
		cOutputBuffer.WriteVariant64(NationID);
		cOutputBuffer.WriteVariant64(TPOS_ID);
		cOutputBuffer.WriteVariant64(a_ContinuousOption);
		cOutputBuffer.WriteVariant64(Instance.DungeonTID);
		NationTID = NationID;
		TroopsTID = TPOS_ID;
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_C2GPSTART_WAR, cOutputBuffer.Length(), data);
		long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", NationID);
		if (cSVIntData == 1)
		{
			TSingleton<SGIgawManager>.Instance.Retention("playScenarioBattle");
		}
	}

	/// <summary>
	/// Sent 0.1 s later; both values are written as variants in argument order.
	/// </summary>
	public void SendAniCompleteToServer(long FireSkillOrder, long IsSecondSkill)
	{
		float a_delayTime = 0.1f;
		LeanTween.delayedCall(a_delayTime, delegate
		{
			byte[] data = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer cOutputBuffer = new COutputBuffer(data);
			cOutputBuffer.WriteVariant64(FireSkillOrder);
			cOutputBuffer.WriteVariant64(IsSecondSkill);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_C2GS_ANI_COMPLETE, cOutputBuffer.Length(), data);
		});
	}

	/// <summary>
	/// The flag goes out as a single variant, 1 for on and 0 for off.
	/// </summary>
	public void SendToggleEntrust(bool flag)
	{
		long var = CSPlayer.Instance.GetMyAID();
		long value;
		if (flag)
		{
			value = 1L;
		}
		else
		{
			value = 0L;
		}
		byte[] data = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer cOutputBuffer = new COutputBuffer(data);
		cOutputBuffer.WriteVariant64(value);
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_C2GS_TOGGLE_ENTRUST, cOutputBuffer.Length(), data);
	}

	/// <summary>
	/// Sends the toggle through the connector; when auto is switched on it also requests a skill
	/// use for the current attacker with 0 and 3.
	/// </summary>
	public void RequestChangeEntrust(bool value)
	{
		Debug.LogError("Auto Battle Changed : " + value);
		CSGameConnector.Instance.SendToggleEntrust(value);
		if (value)
		{
			CSGameConnector.Instance.RequestUseSkill(CSBattleUIUpdator.Instance.nCurAttackerID, 0L, 3L);
		}
	}

	/// <summary>
	/// Starts at 1, so X2 is 2 and X3 is 3.
	/// </summary>
	public enum BATTLE_SPEED
	{
		X1 = 1,
		X2,
		X3
	}

	public enum PositionType
	{
		Left_1,
		Right_4,
		LeftBuf_2,
		RightBuf_3
	}

	public enum EnterBattleObjectType
	{
		Side,
		UpDown,
		Default
	}

	public enum BattleIconEffectType
	{
		BattleIEffectType_NONE,
		BattleIEffectType_Turn,
		BattleIEffectType_TurnTop,
		BattleIEffectType_TurnBottom,
		BattleIEffectType_MyTeamTarget,
		BattleIEffectType_EnemyTarget,
		BattleIEffectType_MyTeamTargetting,
		BattleIEffectType_EnemyTargetting,
		BattleIEffectType_HPRepairing,
		BattleIEffectType_Auto,
		BattleIEffectType_Speed,
		BattleIEffectType_DELETE_ALL
	}

	/// <summary>
	/// The values 0 to 2 match intIsSucceed in UpdateASPEAndHP_Sub; REATTACK is 6 and STOP 7.
	/// </summary>
	public enum USESKILL_RESULT_TYPE
	{
		AVOID,
		SUCCEED,
		CRITICAL,
		REATTACK = 6,
		STOP
	}

	/// <summary>
	/// Reasons reported by the out-parameter IsSkillUsable, where SUR_Possible is also the value
	/// left on success.
	/// </summary>
	public enum SkillUsableReason
	{
		SUR_Possible,
		SUR_Distance,
		SUR_Act,
		SUR_Weather
	}

	private enum BattleStyle
	{
		BattleStyle_PVE,
		BattleStyle_PVP
	}

	/// <summary>
	/// Pairs a skill ID with whether it can be used.
	/// </summary>
	public class SkillListInfo
	{
		public long SkillID;

		public bool isUsable;

		public SkillListInfo()
		{
		}

		public SkillListInfo(long askillID, bool aisUsable)
		{
			SkillID = askillID;
			isUsable = aisUsable;
		}
	}

	public class DefenceORDReserve
	{
		public long CMDUID;

		public long beforeValue;

		public long afterValue;

		public long SkilID;

		public void Init()
		{
			CMDUID = 0L;
			beforeValue = 0L;
			afterValue = 0L;
			SkilID = 0L;
		}

		public void SetValue(long a_CMDUID, long a_beforeValue, long a_afterValue, long a_SkillID)
		{
			CMDUID = a_CMDUID;
			beforeValue = a_beforeValue;
			afterValue = a_afterValue;
			SkilID = a_SkillID;
		}
	}

	/// <summary>
	/// The constructor calls Init, so a new instance starts with NONE types, COMPLETE end type and
	/// zero rewards; Reset calls Init again.
	/// </summary>
	public class PVE_Result_Info
	{
		public BattleDetailType battleDetailType;

		public BattleEndConditionType endType;

		public BattleWinType winType;

		public long playerExp;

		public long cmdExp;

		public long silver;

		public long getItem;

		public long getItemCount;

		public PVE_Result_Info()
		{
			Init();
		}

		public void Init()
		{
			battleDetailType = BattleDetailType.NONE;
			endType = BattleEndConditionType.COMPLETE;
			winType = BattleWinType.NONE;
			playerExp = 0L;
			cmdExp = 0L;
			silver = 0L;
			getItem = 0L;
			getItemCount = 0L;
		}
	}
}
