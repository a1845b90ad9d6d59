/*
 * Tracks a show flag for each pair of UI and key, and routes each notice message according to that
 * flag. OnMessage asks IsNotice. When the notice is shown, it passes the message to MsgSystem2,
 * and OnEventAdd hooks the popup's button so that a click calls OnAdd with false, which suppresses
 * that notice from then on. When the notice is suppressed, OnEventClick reports the popup's button
 * as touched to MsgSystem2 without showing anything. The flags persist across scenes on this
 * singleton until ResetData clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSNoticeWrapper : TSingleton<CSNoticeWrapper>
{
	/// <summary>
	/// Maps a UI name to a table of key to show flag. A missing UI or key counts as shown.
	/// </summary>
	private Dictionary<string, Dictionary<string, bool>> m_DicData = new Dictionary<string, Dictionary<string, bool>>();

	protected override void Awake()
	{
		if (FindObjectsOfType<CSNoticeWrapper>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Reset Data
	/// </summary>
	public void ResetData()
	{
		// After clearing, IsNotice returns true for every pair, so all notices appear again.
		m_DicData.Clear();
	}

	/// <summary>
	/// 알림창 이벤트
	/// </summary>
	/// <param name="a_UI">UI</param>
	/// <param name="a_Key">키</param>
	/// <param name="a_ID">번호</param>
	/// <param name="a_KeyVar">Key[N/A,NET,ITEM,TASK]</param>
	/// <param name="a_KeyValue">키 변수값</param>
	/// <param name="a_TitleList">제목문자열인수</param>
	/// <param name="a_ContentList">내용문자열인수</param>
	/// <param name="a_ControlList">[N/A,OK,NET,ITEM,MESG]</param>
	public void OnMessage(string a_UI, string a_Key, string a_ID, long a_KeyVar, long a_KeyValue, List<long> a_TitleList = null, List<long> a_ContentList = null, List<long> a_ControlList = null)
	{
		if (IsNotice(a_UI, a_Key))
		{
			MsgSystem2.Instance.OnMessage(a_ID, a_KeyVar, a_KeyValue, a_TitleList, a_ContentList, a_ControlList);
			OnEventAdd(a_ID, a_UI, a_Key);
		}
		else
		{
			OnEventClick(a_ID);
		}
	}

	/// <summary>
	/// 알림 여부
	/// </summary>
	/// <param name="a_UI">UI</param>
	/// <param name="a_Key">Key</param>
	public bool IsNotice(string a_UI, string a_Key)
	{
		// Defaults to true, so a notice is shown until OnAdd has stored false for its pair.
		bool l_Value = true;
		if (m_DicData.ContainsKey(a_UI) && m_DicData[a_UI].ContainsKey(a_Key))
		{
			l_Value = m_DicData[a_UI][a_Key];
		}
		return l_Value;
	}

	/// <param name="a_UI">UI</param>
	/// <param name="a_Control">항목</param>
	public void OnAdd(string a_UI, string a_Control, bool a_State)
	{
		// Inserts or overwrites the flag for the pair. EventDelegate in OnEventAdd binds to this
		// method by the name "OnAdd" and passes three parameters in order, so renaming it or
		// changing its signature breaks that hook.
		if (m_DicData.ContainsKey(a_UI))
		{
			if (m_DicData[a_UI].ContainsKey(a_Control))
			{
				m_DicData[a_UI][a_Control] = a_State;
			}
			else
			{
				m_DicData[a_UI].Add(a_Control, a_State);
			}
		}
		else
		{
			Dictionary<string, bool> l_DicData = new Dictionary<string, bool>();
			l_DicData.Add(a_Control, a_State);
			m_DicData.Add(a_UI, l_DicData);
		}
	}

	/// <summary>
	/// 이벤트 셋팅
	/// </summary>
	private void OnEventAdd(string a_ID, string a_UI, string a_Key)
	{
		// Looks up the popup prefab name in the MessageSystem CSV table by ID and loads its UI
		// manager from the Internal/UI/2D/ folder.
		string l_Prefab = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_PREFAB_NAME", a_ID);
		string l_string = "Internal/UI/2D/" + l_Prefab;
		Transform l_Button = null;
		UIManager2 l_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(l_string);
		if (l_UIManager != null)
		{
			// Only these four popup prefabs have a known button name. For any other prefab no
			// click hook is added, so the notice keeps showing.
			if (l_Prefab.Equals("9999_1_popup"))
			{
				l_UIManager.GetUIGameObject("9999_1_1_4_Btn", out l_Button);
			}
			else if (l_Prefab.Equals("9999_2_popup"))
			{
				l_UIManager.GetUIGameObject("9999_2_1_4_Btn", out l_Button);
			}
			else if (l_Prefab.Equals("9999_3_popup"))
			{
				l_UIManager.GetUIGameObject("9999_3_1_4_Btn", out l_Button);
			}
			else if (l_Prefab.Equals("9999_4_popup"))
			{
				l_UIManager.GetUIGameObject("9999_4_1_4_Btn", out l_Button);
			}
		}
		if (l_Button != null)
		{
			// The parameter slots must follow OnAdd's order: UI, key, then false as the state to
			// store.
			EventDelegate l_EventDelegate = new EventDelegate(this, "OnAdd");
			l_EventDelegate.parameters[0] = new EventDelegate.Parameter();	// 0번째는 UI
			l_EventDelegate.parameters[0].value = a_UI;
			l_EventDelegate.parameters[1] = new EventDelegate.Parameter();	// 1번째는 Key
			l_EventDelegate.parameters[1].value = a_Key;
			l_EventDelegate.parameters[2] = new EventDelegate.Parameter();	// 2번째는 값
			l_EventDelegate.parameters[2].value = false;
			EventDelegate.Add(l_Button.GetComponent<UIButton>().onClick, l_EventDelegate);
		}
	}

	/// <summary>
	/// 이벤트 클릭
	/// </summary>
	private void OnEventClick(string a_ID)
	{
		string l_Prefab = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_PREFAB_NAME", a_ID);
		// With no prefab name for the ID, nothing is reported.
		if (!string.IsNullOrEmpty(l_Prefab))
		{
			string l_Control = string.Empty;
			if (l_Prefab.Equals("9999_1_popup"))
			{
				l_Control = "9999_1_1_4_Btn";
			}
			else if (l_Prefab.Equals("9999_2_popup"))
			{
				l_Control = "9999_2_1_4_Btn";
			}
			else if (l_Prefab.Equals("9999_3_popup"))
			{
				l_Control = "9999_3_1_4_Btn";
			}
			else if (l_Prefab.Equals("9999_4_popup"))
			{
				l_Control = "9999_4_1_4_Btn";
			}
			if (!string.IsNullOrEmpty(l_Control))
			{
				// The table index comes from the MESGS_NUMBER column of the same CSV row.
				long l_TBLIndex = CSVDataParser.Instance.GetCSVIntData("MessageSystem", "MESGS_NUMBER", a_ID);
				MsgSystem2.Instance.OnButtonTouched(l_TBLIndex, l_Control);
			}
		}
	}
}
