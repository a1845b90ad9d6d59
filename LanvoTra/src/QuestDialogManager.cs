/*
 * Indexes the Scenario table into maps from event IDs to quest IDs. When game code reports an
 * event through OnQuestEventEntered, it filters the player's in-progress quests and queues their
 * start or end dialog messages. A single FIFO queue serialises display together with
 * m_isShowingDialog and m_DialogOnState: CheckQuestDialogSystemQueue takes one entry only when
 * nothing is showing and display is enabled, and OnEndedDialogBox clears the flag and pulls the
 * next. m_curQueuingMsg stops a message ID from being queued again until its box ends. The class
 * also keeps reward lists for the reward popup and sends server requests for client-checked quest
 * start conditions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;

public class QuestDialogManager : TSingleton<QuestDialogManager>
{
	/// <summary>
	/// Set true when an entry is taken for display. It goes false only through OnEndedDialogBox or
	/// when a message of type 0 is hit in TurnOnQuestMessageDirect.
	/// </summary>
	bool m_isShowingDialog = false;     //QuestDialogView2가 가지는 두이얼로그 뷰가 현재 떠있는지. 가끔씩 꼬일때가 있으니 여기서도 상태를 가지고 있어 외부에서도 체크할수있게 한다.


	//btype 리스트 방식 하나의 이벤트로 최대 여러 퀘스트 처리 가능.
	//ex) 티씨장소에 도착하였습니다.-> 대화 시작이 켜지고 대화가 시작되면 괄호는 켜지고 시나리오는 종료된다.
	Dictionary<long, List<long>> m_TriggerList = new Dictionary<long, List<long>>();			//중복으로 같은 이벤트가 먹힐때
	/// <summary>
	/// Counterpart of m_TriggerList for SCENARIO_END_MESSAGE_TRIGGER: it maps an event ID to the
	/// quests whose end message fires on that event.
	/// </summary>
	Dictionary<long, List<long>> m_FinishTriggerList = new Dictionary<long, List<long>>();

	/// <summary>
	/// Filled only for the two QuestStart types declared below; CheckClientQuestStart reads it.
	/// </summary>
	Dictionary<long, List<long>> m_ClientQuestStartConList = new Dictionary<long, List<long>>();    //클라이언트 검사가 필요한 퀘스트리스트 m_ClientQuestStartConList[StartConditionID] = list

	/// <summary>
	/// Sentinel par1. For received-message and city-name events, CheckingQuestEvent checks every
	/// listed quest when it sees this value, instead of matching a single quest ID.
	/// </summary>
	readonly long _CheckAllQuest = 1234123123123123;
	/// <summary>
	/// Maps an index to a reward list. The index is what a reward-window dialog carries in m_par1.
	/// Entries are overwritten by AddRewardListInfo and never removed in this class.
	/// </summary>
	Dictionary<long, RewardListInfo> m_dicRewardListInfo = new Dictionary<long, RewardListInfo>();

	//퀘스트 시작 조건 타입
	const long QuestStart_EnterCityNameBtn = 1408;
	/// <summary>
	/// These are compared against QUEST_START_TYPE_1 of the QuestStart row that a scenario's start
	/// condition points to.
	/// </summary>
	const long QuestStart_ClickedBuilding = 1409;

	//퀘스트 이벤트 타입
	const long QuestEvent_ClickedBuilding = 1502;
	/// <summary>
	/// Each event ID here selects its own filter branch in CheckingQuestEvent.
	/// </summary>
	const long QuestEvent_ExitWall = 1503;
	const long QuestEvent_EnterWall = 1504;
	const long QuestEvent_RecvedMsg = 1505;
	const long QuestEvent_EnterCityNameBtn = 1506;
	const long QuestEvent_UnitSet = 1508;
	const long QuestEvent_SelectedUnit = 1511;
	const long QuestEvent_ClickedControl = 1512;
	const long QuestEvent_ClickedBuildUpUIButton = 1513;

	protected override void Awake()
	{
		// Keeps the trigger maps, dialog queue and reward lists alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// This message ID is exempt from duplicate tracking. It opens the g14_2 reward popup with the
	/// reward list at m_par1 instead of a c7_1 dialog.
	/// </summary>
	public static readonly long Const_RewardWindow_MSGID = 14;		//Reward Window는 DB상에서 처리하지 않음

	/// <summary>
	/// Holds the title type and parameter of one reward popup, plus its reward entries keyed by ID.
	/// </summary>
	public class RewardListInfo
	{
		LanvoTra.RewardGetRoot m_TitleType;
		long m_fromPar1;

		Dictionary<long, RewardInfo> m_dicRewardInfo = new Dictionary<long, RewardInfo>();
		public RewardListInfo() { }
		public Dictionary<long, RewardInfo> GetRewardInfo() { return m_dicRewardInfo; }

		public LanvoTra.RewardGetRoot GetTitleType() { return m_TitleType; }
		public long GetTitlePar1() { return m_fromPar1; }

		public void SetTitleInfo(LanvoTra.RewardGetRoot a_Type, long a_fromPar1)
		{
			m_TitleType = a_Type;
			m_fromPar1 = a_fromPar1;
		}

		public void ClearRewardInfo()
		{
			if (null != m_dicRewardInfo)
				m_dicRewardInfo.Clear();
		}

		public void AddRewardInfo(long a_Key, RewardInfo a_RewardInfo)
		{
			if (m_dicRewardInfo.ContainsKey(a_Key))
			{
				if (CSUtils.IsDebug()) Debug.LogError("The same key already exists : [ " + a_Key + " ]");
			}
			else
			{
				// When a key is already present, the first entry is kept and the new one is
				// dropped, with an error logged only in debug builds.
				m_dicRewardInfo.Add(a_Key, a_RewardInfo);
			}
		}
	}//public class RewardListInfo 

	/// <summary>
	/// One queued dialog request. m_par1 holds the event parameter, or the reward-list index for
	/// the reward window message.
	/// </summary>
	public class DialogInfo
	{
		public long m_questMsgID;
		public double m_DelayTime;
		public long m_eventID;
		public long m_questID;
		public long m_par1;
	}//public class DialogInfo

	//꽉차는 경우(s5/2 보상팝업 등) 바로 처리 못받는 다이얼로그는 저장해 두었다가 처리해 준다.
	Queue<DialogInfo> m_DialogMessageQueue = new Queue<DialogInfo>();

	/// <summary>
	/// Holds the message IDs that are queued or showing. An ID leaves this list only through
	/// OnEndedDialogBox.
	/// </summary>
	List<long> m_curQueuingMsg = new List<long>();  //전부 지웠다고 판단되면 OnEndedDialog 아니면 큐를 검사해 처리해준다.

	/// <summary>
	/// While false, CheckQuestDialogSystemQueue leaves the queue untouched; TurnOnDialogState sets
	/// it back and flushes.
	/// </summary>
	bool m_DialogOnState = true;

	/// <summary>
	/// Only the trigger maps are rebuilt; the dialog queue, the tracked IDs and the reward lists
	/// are kept.
	/// </summary>
	public void OnReset()
	{
		m_TriggerList.Clear();
		m_FinishTriggerList.Clear();
		m_ClientQuestStartConList.Clear();
		// The maps are cleared first because Init_Scenario appends to any existing lists; calling
		// it again without clearing would add every quest ID twice.
		Init_Scenario();
		if (CSUtils.IsDebug()) Debug.LogError("Reset : QuestDialogManager");
	}//public void OnReset()

	public void Init_Scenario()
	{
		// If the Scenario table is missing, all three maps stay empty and every event finds no
		// quests.
		CSVStream contenttablestream = CSVDataParser.Instance.GetCSVTable("Scenario");
		if (null != contenttablestream)
		{
			List<string> KeyList = contenttablestream.GetKeyList();

			for (int i = 0, iMax = KeyList.Count; i < iMax; ++i)
			{
				string StringIDKey = KeyList[i];
				long QuestID = LanvoTra.CSVStream.GetInt(StringIDKey);
				long ScenarioStartCondition = contenttablestream.GetIntData(StringIDKey, "SCENARIO_START_CONDITION");
				// The row's start condition is resolved through the QuestStart table to its type.
				// Only the two client-checked types are indexed here.
				long ScenarioStartCondition_EventID = CSVDataParser.Instance.GetIntData("QuestStart", "QUEST_START_TYPE_1", ScenarioStartCondition);

				if(ScenarioStartCondition_EventID == QuestStart_EnterCityNameBtn || ScenarioStartCondition_EventID == QuestStart_ClickedBuilding)
				{
					if (m_ClientQuestStartConList.ContainsKey(ScenarioStartCondition_EventID))
					{
						List<long> ClientQuestStartConList = m_ClientQuestStartConList[ScenarioStartCondition_EventID];
						ClientQuestStartConList.Add(QuestID);
					}
					else
					{
						List<long> newTriggerList = new List<long>();
						newTriggerList.Add(QuestID);
						m_ClientQuestStartConList[ScenarioStartCondition_EventID] = newTriggerList;
					}
				}//if(ScenarioStartCondition_EventID == QuestStart_EnterCityNameBtn || ScenarioStartCondition_EventID == QuestStart_ClickedBuilding)



				long ScenarioStartMessageTrigger = contenttablestream.GetIntData(StringIDKey, "SCENARIO_START_MESSAGE_TRIGGER");
				long ScenarioStartMessage = contenttablestream.GetIntData(StringIDKey, "SCENARIO_START_MESSAGE");

				// A row is registered only when both the trigger and the message are positive. For
				// example, trigger 1502 with message 0 is skipped.
				if (ScenarioStartMessageTrigger > 0 && ScenarioStartMessage > 0)
				{
					if (m_TriggerList.ContainsKey(ScenarioStartMessageTrigger))
					{
						List<long> curTriggerList = m_TriggerList[ScenarioStartMessageTrigger];
						curTriggerList.Add(QuestID);
					}
					else
					{
						List<long> newTriggerList = new List<long>();
						newTriggerList.Add(QuestID);
						m_TriggerList[ScenarioStartMessageTrigger] = newTriggerList;
					}
				}//if (ScenarioStartMessageTrigger > 0 && ScenarioStartMessage > 0)

				long ScenarioEndMessageTrigger = contenttablestream.GetIntData(StringIDKey, "SCENARIO_END_MESSAGE_TRIGGER");
				long ScenarioEndMessage = contenttablestream.GetIntData(StringIDKey, "SCENARIO_END_MESSAGE");
				if (ScenarioEndMessageTrigger > 0 && ScenarioEndMessage > 0)
				{
					if (QuestID == 108)
					{
						if (CSUtils.IsDebug()) Debug.Log("108 quest");
					}
					if (m_FinishTriggerList.ContainsKey(ScenarioEndMessageTrigger))
					{
						List<long> curTriggerList = m_FinishTriggerList[ScenarioEndMessageTrigger];
						curTriggerList.Add(QuestID);
					}
					else
					{
						List<long> newTriggerList = new List<long>();
						newTriggerList.Add(QuestID);
						m_FinishTriggerList[ScenarioEndMessageTrigger] = newTriggerList;
					}
				}//if (ScenarioEndMessageTrigger > 0 && ScenarioEndMessage > 0)
			}
			KeyList = null;
		}
		contenttablestream = null;
	}//public void Init_Scenario()
	//이벤트(타입)에 속하는 퀘스트의 리스트를 가져옴. 없으면 null
	List<long> GetRelativeQuestIngList(long a_eventID)
	{
		// Returns null when no quest uses the event; CheckingQuestEvent treats null as no match.
		if (m_TriggerList.ContainsKey(a_eventID))
		{
			return m_TriggerList[a_eventID];
		}
		return null;
	}//List<long> GetRelativeQuestIngList(long a_eventID)

	//이벤트(타입)에 속하는 퀘스트의 리스트를 가져옴. 없으면 null
	List<long> GetRelativeQuestFinishedList(long a_eventID)
	{
		if (m_FinishTriggerList.ContainsKey(a_eventID))
		{
			return m_FinishTriggerList[a_eventID];
		}
		return null;
	}//List<long> GetRelativeQuestFinishedList(long a_eventID)

	//네트워크 연결중에는 어쩔수 없이 홈화면에 있을때 아넥아 콤프 메일을 검사 못할수도 있으니(커넥팅 뷰)
	//네트웍 연결이 끝나면  불러주는 함수.
	public void CheckQuestDialogOnReConnecting()
	{
		// Uses the sentinel, so every quest on the received-message trigger is checked rather than
		// one quest ID.
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(QuestEvent_RecvedMsg, _CheckAllQuest);
	}//public void CheckQuestDialogOnReConnecting()

	public bool IsTutorialQuest(long a_questID)
	{
		if (a_questID == 1 || a_questID == 2) { return true; }		//튜토리얼 퀘스트
		return false;
	}
	/// <summary>
	/// Walks the list in order and skips quests the player does not have in progress. It applies
	/// the filter for the given event, then queues the message of the first quest that passes.
	/// a_isIng selects the start or end columns and the required dialog type. It returns true at
	/// the first successful enqueue, so one call queues at most one dialog.
	/// </summary>
	bool CheckingQuestEvent(List<long> a_ingList, bool a_isIng, long a_eventID, long a_par1, string a_controlName)
	{
		// In auto-login test mode, no quest dialogs are ever queued.
		if (GlobalConfig.Instance.IsAutoLoginTest)
			return false;

		if (null != a_ingList)
		{
			for (int i = 0, iMax = a_ingList.Count; i < iMax; ++i)
			{
				long curQuestEventID = a_ingList[i];

				if (curQuestEventID == 104)
				{
					if (CSUtils.IsDebug()) Debug.LogError(" 104 리뷰 퀘스트");
				}

				LanvoTra.PlayerData.QuestIng pQuestIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(curQuestEventID);
				if (null != pQuestIng)
				{
					long QuestProcessingType = 0;
					pQuestIng.GetData((long)ePlayerQuest.PLAYERQUEST_DIALOGTYPE, out QuestProcessingType);

					long QUEST_RESULT_MSG_CONTROL = 0;
					pQuestIng.GetData((long)ePlayerQuest.PLAYERQUEST_RESULT_MSG_CONTROL, out QUEST_RESULT_MSG_CONTROL);

					// The empty branch makes city-name events bypass the result-control check
					// below.
					if (a_eventID == QuestEvent_EnterCityNameBtn)
					{
						
					}
					//튜토리얼 1,2가 아니면서 팝업창을 보이지 않는 경우.
					else if (!IsTutorialQuest(curQuestEventID) && QUEST_RESULT_MSG_CONTROL == 1)
					{
						continue;
					}


					if (a_eventID == QuestEvent_ClickedBuilding)
					{
						
						
						// The player's current position TID must equal the scenario's start or end
						// TPOSID.
						long myBuildingTid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_POSID_TID);
						
						long reqBuildingTid = 0;
						if (a_isIng == true)
						{
							reqBuildingTid = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", curQuestEventID);
						}
						else
						{
							reqBuildingTid = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE_TPOSID", curQuestEventID);
						}

						if (reqBuildingTid != myBuildingTid)
							continue;
					}

					// Only start messages can pass this filter. A TPOSID of 0 or less accepts any
					// par1. For example, TPOSID 2 with par1 1 is skipped.
					if (a_eventID == QuestEvent_SelectedUnit)
					{
						//A군단 or B군단 다르면 pass
						long m1 = a_par1;
						long m2 = 0;
						if (a_isIng == true)
						{
							m2 = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", curQuestEventID);
							if (m2 > 0 && m2 != m1)
								continue;
						}
						else
							continue;
					}

					if (a_eventID == QuestEvent_UnitSet)
					{
						//A군단 or B군단 다르면 pass
						long m1 = a_par1;
						long m2 = 0;
						if (a_isIng == true)
						{
							m2 = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", curQuestEventID);
							if (m2 > 0 && m2 != m1)
								continue;
						}
						else
							continue;
					}

					// Wall enter and exit events use the same position comparison as the building
					// click above.
					if (a_eventID == QuestEvent_ExitWall || a_eventID == QuestEvent_EnterWall)
					{
						long myBuildingTid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_POSID_TID);

						long reqBuildingTid = 0;
						if (a_isIng == true)
						{
							reqBuildingTid = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", curQuestEventID);
						}
						else
						{
							reqBuildingTid = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE_TPOSID", curQuestEventID);
						}

						if (reqBuildingTid != myBuildingTid)
							continue;
					}
					// Needs a non-empty control name equal to SCENARIO_START_MESSAGE_CONTROL; the
					// start column is used even when checking end messages.
					if (a_eventID == QuestEvent_ClickedControl)
					{
						if (!string.IsNullOrEmpty(a_controlName))
						{
							string questControlName = CSVDataParser.Instance.GetStringData("Scenario", "SCENARIO_START_MESSAGE_CONTROL", curQuestEventID);
							if (!questControlName.Equals(a_controlName))
								continue;
						}
						else
							continue;
					}
					if (a_eventID == QuestEvent_ClickedBuildUpUIButton)
					{
						// par1 must equal the scenario's SCENARIO_START_MESSAGE_BLDID.
						long reqInfoPara = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE_BLDID", curQuestEventID);
						if (reqInfoPara != a_par1)
							continue;

					}
					// A specific par1 must equal the quest ID. Under the sentinel, all quests pass
					// except quest 106.
					if (a_eventID == QuestEvent_EnterCityNameBtn || a_eventID == QuestEvent_RecvedMsg)
					{
						if (a_par1 != _CheckAllQuest)
						{
							//내가 현재 하고있는 퀘스트와 받은 퀘스트가 다르면 패스
							if (curQuestEventID != a_par1)
								continue;
						}
						else
						{
							//초계병을 잡는 퀘스트는 진행형의 경우 패쓰.(퀘스트 진행)
							//전체적으로 바꿀까 생각하였으나 웹에서 필요에의해서 만든거라서 일단 여기만.
							if (curQuestEventID == 106)
							{
								continue;
							}
						}
					}

					if (a_isIng)
					{
						// Start messages need dialog type 1; end messages below need type 2 or 5.
						if (QuestProcessingType == 1)
						{
							long ict_QuestMessageID = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_MESSAGE", curQuestEventID);
							double ict_Delay = CSVDataParser.Instance.GetDoubleData("Scenario", "SCENARIO_START_MESSAGE_DELAY", curQuestEventID);

							// If the message ID is already queued, enqueue fails and the loop
							// moves on to the next quest.
							if (EnqueMsg(ict_QuestMessageID, ict_Delay, a_eventID, curQuestEventID, a_par1))
							{
								// Tries to show the new entry right away.
								CheckQuestDialogSystemQueue();
								return true;
							}
						}
					}
					else
					{
						if (QuestProcessingType == 2 || QuestProcessingType == 5)
						{
							long ict_QuestMessageID = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_END_MESSAGE", curQuestEventID);
							double ict_Delay = CSVDataParser.Instance.GetDoubleData("Scenario", "SCENARIO_END_MESSAGE_DELAY", curQuestEventID);

							if (EnqueMsg(ict_QuestMessageID, ict_Delay, a_eventID, curQuestEventID, a_par1))
							{
								CheckQuestDialogSystemQueue();
								return true;
							}
						}
					}
				}//if(null != pQuestIng)
			}//for
		}
		return false;
	}//bool CheckingQuestEvent(List<long> a_ingList, bool a_isIng, long a_eventID, long a_par1, string a_controlName)

	IEnumerator _TurnOnQuestMessage(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)
	{
		// The table delay is a double and is used here as float seconds.
		yield return new WaitForSeconds((float)a_DelayTime);
		TurnOnQuestMessageDirect(a_questMsgID, a_eventID, a_questID, a_par1);
	}//IEnumerator _TurnOnQuestMessage(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)
	void TurnOnQuestMessageDirect(long a_questMsgID, long a_eventID, long a_questID, long a_par1)
	{
		if (CSUtils.IsDebug())
			Debug.Log("TurnOnQuestMessageDirect ID:" + a_questMsgID + " questID: " + a_questID);
		long questMsgType = CSVDataParser.Instance.GetIntData("QuestMessage", "QUEST_MSG_TYPE", a_questMsgID);
		// A message of type 0 opens nothing, so the flag is cleared and the queue advanced;
		// otherwise nothing would ever end this entry. Its ID stays in m_curQueuingMsg.
		if (0 == questMsgType)
		{
			SetIsShowingDialog(false);
			CheckQuestDialogSystemQueue();
			return;
		}
		// Opens c7_1 at the top depth for the message, then hands it the quest, event and par1.
		UIManager2 newDialog = TSingleton<UIPrefabManager>.Instance.UIValOpen("c7_1", (long)CSUIDepthManager.eUIDepth.TopDepthUI, a_questMsgID);
		if (newDialog != null)
		{
			DialogInfo pDialogParamData = new DialogInfo();
			pDialogParamData.m_questID = a_questID;					//QuestDialogManager에서  DB에서 받아온 정보를 처리 할때 불린경우는 -1로
			pDialogParamData.m_eventID = a_eventID;				//현재는 놔둔다. 좀더 변하는 정보를 여기에 넣어둘 예정.
			pDialogParamData.m_par1 = a_par1;
			newDialog.InitParameter(pDialogParamData);
		}
	}//void TurnOnQuestMessageDirect(long a_questMsgID, long a_eventID, long a_questID, long a_par1)

	public  bool OnQuestEventEntered(long a_eventID, long a_par1, string a_controlName = "")
	{
		bool isIngQuest = true;
        //a_par1은 주로 a_eventID에 따라 퀘스트 아이디를 의미하기도 한다.a_eventID가 QuestEvent_RecvedMsg 일경우.
		List<long> curIngQuestEventList = GetRelativeQuestIngList(a_eventID);
		// Start messages are checked first. The || short-circuits, so once a start message is
		// queued the end list is not checked.
		bool isSended = CheckingQuestEvent(curIngQuestEventList, isIngQuest, a_eventID, a_par1, a_controlName);

		List<long> curFinishedQuestEventList = GetRelativeQuestFinishedList(a_eventID);
		isSended = isSended || CheckingQuestEvent(curFinishedQuestEventList, !isIngQuest, a_eventID, a_par1, a_controlName);

		return isSended;
	}//public bool OnQuestEventEntered(long a_eventID, long a_par1, string a_controlName = "")

	public void AddRewardListInfo(RewardListInfo a_rewardListInfo, long index)
	{
		// An existing list at the same index is replaced.
		m_dicRewardListInfo[index] = a_rewardListInfo;
	}//public void AddRewardListInfo(RewardListInfo a_rewardListInfo, long index )

	public RewardListInfo GetRewardListInfo(long a_index)
	{
		if (m_dicRewardListInfo.ContainsKey(a_index))
		{
			return m_dicRewardListInfo[a_index];
		}
		return null;
	}//public RewardListInfo GetRewardListInfo(long a_index)

	void Open_g14_2(long a_index)
	{
		RewardListInfo pInfo = GetRewardListInfo(a_index);
		if (null != pInfo)
		{
			// Opens the popup only when the index has a list and g14_2 is not already open.
			if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g14_2"))
			{
				UIManager2 newRewardResult = TSingleton<UIPrefabManager>.Instance.UIOpen("g14_2", false);
				if (newRewardResult != null)
				{
					// The cast assumes g14_2's manager is a CSG14_2.
					CSG14_2 pView = (CSG14_2)newRewardResult;
					pView.OnOpenUI(pInfo);
				}
			}//if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g14_2"))
		}
	}//void Open_g14_2(long a_index)

	public long GetSize()
	{
		return m_DialogMessageQueue.Count;
	}//public long GetSize()

	public DialogInfo DeQueue()
	{
		// Returns null on an empty queue instead of throwing.
		if (!IsEmpty())
		{
			return m_DialogMessageQueue.Dequeue();
		}
		return null;
	}//public DialogInfo DeQueue()

	public DialogInfo Peek()
	{
		if (!IsEmpty())
		{
			return m_DialogMessageQueue.Peek();
		}
		return null;
	}//public DialogInfo Peek()

	public bool IsEmpty()
	{
		if (m_DialogMessageQueue.Count == 0)
			return true;

		return false;
	}//public bool IsEmpty()

	void SetIsShowingDialog(bool a_flag)
	{
		if (CSUtils.IsDebug())
			Debug.Log("SetIsShowingDialog " + a_flag);
		m_isShowingDialog = a_flag;
	}//void SetIsShowingDialog(bool a_flag)


	public bool IsShowingDialog()
	{
		return m_isShowingDialog;
	}//public bool IsShowingDialog()

	public bool EnqueMsg(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)
	{
        //처리할 다이얼로그가 m_DialogMessageQueue에 넣기
		if(!IsHavingAlreadyOnQueueMsg(a_questMsgID))
		{
			DialogInfo newDialogInfo = new DialogInfo();
			newDialogInfo.m_questMsgID = a_questMsgID;
			newDialogInfo.m_DelayTime = a_DelayTime;
			newDialogInfo.m_eventID = a_eventID;
			newDialogInfo.m_questID = a_questID;
			newDialogInfo.m_par1 = a_par1;
			m_DialogMessageQueue.Enqueue(newDialogInfo);
			AddQueueMSGID(a_questMsgID);
			
			if (CSUtils.IsDebug())
				Debug.Log("EnQue " + a_questMsgID);
			return true;
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.LogError("Critical  already Having MSGID " + a_questMsgID);
		}
		return false;
	}//public bool EnqueMsg(long a_questMsgID, double a_DelayTime, long a_eventID, long a_questID, long a_par1)

	bool IsHavingAlreadyOnQueueMsg(long a_questMsgID)
	{
		if (a_questMsgID == Const_RewardWindow_MSGID)
		{
			return false;
		}

		if (m_curQueuingMsg.Contains(a_questMsgID))
			return true;
		
		return false;
	}

	void AddQueueMSGID(long a_questMsgID)
	{
		if (a_questMsgID == Const_RewardWindow_MSGID)
		{
			return;
		}
		m_curQueuingMsg.Add(a_questMsgID);
	}

	void DeleteQueueMSGID(long a_questMsgID)
	{
		// Removing an ID that is not tracked does nothing.
		if (m_curQueuingMsg.Contains(a_questMsgID))
		{
			m_curQueuingMsg.Remove(a_questMsgID);
		}
	}

	public void ClearDialogBoxAndMessageQueue()
	{
		
	}//public void ClearDialogBoxAndMessageQueue()

	//다이얼로그 보여주기를 끝났을때 여기로 와서 SetIsShowingDialog(false);를 불려준다.
	public bool OnEndedDialogBox(long a_lastMSGID)
	{
		// Returns the result of CheckQuestDialogSystemQueue: true if entries remained after the
		// ended message.
		if (CSUtils.IsDebug())
			Debug.LogError("OnEndedDialogBox called " + a_lastMSGID);

		if (m_isShowingDialog)
		{
			SetIsShowingDialog(false);
		}

		DeleteQueueMSGID(a_lastMSGID);
		return CheckQuestDialogSystemQueue();
	}//public bool OnEndedDialogBox(long a_lastMSGID)

	public void TurnOffDialogState()
	{
		// Pauses display only; EnqueMsg still adds entries, and they are held until
		// TurnOnDialogState.
		m_DialogOnState = false;
	}

	public void TurnOnDialogState()
	{
		m_DialogOnState = true;
		CheckQuestDialogSystemQueue();
	}

	//m_DialogMessageQueue에 쌓인 다이얼로그를 꺼내서 보여준다.
	public bool CheckQuestDialogSystemQueue()
	{
		// Returns true whenever the queue is non-empty, even when nothing is shown because a
		// dialog is up or display is off. It returns false only for an empty queue.
		if (!IsEmpty())
		{
			if (!m_isShowingDialog && m_DialogOnState)
			{
				DialogInfo curDialogInfo = DeQueue();
				if (CSUtils.IsDebug()) Debug.Log("메세지가 있어 처리 시작:  " + curDialogInfo.m_questMsgID);

				if (curDialogInfo != null)
				{
					long AssemblingID = 4001;
					// For this message ID, a free-war join request is also sent when the player is
					// in free war; the dialog is still shown afterwards.
					if (curDialogInfo.m_questMsgID == AssemblingID)
					{
						if(CSPlayer.Instance.IsFreeWarJoin())
							TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(0);
					}

					if (curDialogInfo.m_questMsgID == Const_RewardWindow_MSGID)
					{
						//g14_2를 보여준다.
						SetIsShowingDialog(true);
						Open_g14_2(curDialogInfo.m_par1);
						// UI input is switched on after the reward popup opens.
						UICamera.SetUIInputOnOff(true);
					}
					else
					{
						// The flag is set before the delay starts, so no other entry is dequeued
						// while the coroutine waits.
						SetIsShowingDialog(true);
						StartCoroutine(_TurnOnQuestMessage(curDialogInfo.m_questMsgID, curDialogInfo.m_DelayTime, curDialogInfo.m_eventID, curDialogInfo.m_questID, curDialogInfo.m_par1));
					}
				}
			}
			else
			{
				if (CSUtils.IsDebug()) Debug.Log("다른 메세지 보여 주는 중.  ");
			}
			return true;
		}

		return false;
	}//public bool CheckQuestDialogSystemQueue()

	/// <summary>
	/// Considers only quests of that start type that are not in progress. The first whose
	/// QuestStart control name (city-name type) or building ID (clicked-building type) matches
	/// sends a start request and returns true.
	/// </summary>
	public bool CheckClientQuestStart(long a_StartCondition_EventID, long a_par1, string a_strPar1)
	{
		if (m_ClientQuestStartConList.ContainsKey(a_StartCondition_EventID))
		{
			List<long> pClientQuestStartConList = m_ClientQuestStartConList[a_StartCondition_EventID];
			for (int i = 0, iMax = pClientQuestStartConList.Count; i < iMax; ++i)
			{
				long curQuestID = pClientQuestStartConList[i];
				LanvoTra.PlayerData.QuestIng pQuestIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(curQuestID);
				if (null == pQuestIng) //아직 진행중이지 않은 퀘스트라면(완료했거나, 완료되지 앟았지만 진행중이 아닌것.)
				{
					long StartCon = CSVDataParser.Instance.GetIntData("Scenario", "SCENARIO_START_CONDITION", curQuestID);
					if (a_StartCondition_EventID == QuestStart_EnterCityNameBtn)
					{
						//QuestStart 테이블의 컨트롤 이름과 a_strPar1 문자열을 비교한다.
						string controlName = CSVDataParser.Instance.GetStringData("QuestStart", "QUEST_START_CONTROL_NAME", StartCon);
						if (a_strPar1 == controlName)
						{
							RequestQuestStart(curQuestID);
							return true;
						}
					}
					else if (a_StartCondition_EventID == QuestStart_ClickedBuilding)
					{
						//건물컨트롤 번호에 대해서 검사.
						long controlName = CSVDataParser.Instance.GetIntData("QuestStart", "QUEST_START_BLD_ID", StartCon);
						if (a_par1 == controlName)
						{
							RequestQuestStart(curQuestID);
							return true;
						}
					}
				}//if(null == pQuestIng)
			}//for (int i = 0, iMax = pClientQuestStartConList.Count; i < iMax; ++i)
		}//if (m_ClientQuestStartConList.ContainsKey(a_StartCondition_EventID))
		return false;
	}//public bool CheckClientQuestStart(long a_StartCondition_EventID, long a_par1, string a_strPar1)

	void RequestQuestStart(long a_questID)
	{
		// The quest ID is written as a variant into a buffer of the fixed 64 size, and only the
		// written length is sent.
		byte[] sendBuf = new byte[VarParser.PACKETSIZE_64];							// 패킷 버퍼 할당
		COutputBuffer pOutputBuffer = new COutputBuffer(sendBuf);
		pOutputBuffer.WriteVariant64(a_questID);
		CSGameConnector.Instance.SendSerialPacket((LanvoTra.PacketCommandID)DralaTec.CProtocol.GS_QUEST_CLIENT_REQ, pOutputBuffer.Length(), sendBuf);
	}

	//Quest와 관계없는 치트키 사용시 다이얼로그와 퀘스트 메세지 호출 프롭 취소를 하여줌.
	public void CancelAllDialog()
	{
		// Acts only while a dialog is flagged as showing and c7_1 is open. This method does not
		// clear the flag or the queued IDs.
		if (IsShowingDialog())
		{
			ClearDialogBoxAndMessageQueue();
			UIManager2 Quest1Dlg = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
			if (Quest1Dlg != null)
			{
				CSC7_1 pQuestView1 = (CSC7_1)Quest1Dlg;
				pQuestView1.OnCancelQuest();
			}	
		}
	}//public void CancelAllDialog()
}
