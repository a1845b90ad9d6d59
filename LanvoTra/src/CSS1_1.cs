/*
 * Runs a chat window: Awake caches the scroll view, the text input and an optional chat
 * controller, and InitUIManager registers label text providers and button handlers by control
 * name. Tab clicks go to the CSChatManager singleton first and fall back to a local warning when
 * that manager refuses the change. The current input type and output type live in two fields that
 * change only through the private updaters, and a new input type makes the name label re-render
 * through a UIPrefabManager message. Update_Text hands new text to the controller and then adjusts
 * the scroll bar. Disabling the window or pausing the app moves the three shared UI roots and this
 * window back to their local origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS1_1 : UIManager2
{
	private UIScrollView m_ScrollView;
	private UIInput m_Input_01;

	/// <summary>
	/// May stay null when no CSChatController is under this object; Update_Text checks for that.
	/// GetComponentInChildren with true also searches inactive children.
	/// </summary>
	private CSChatController m_ChatController;

	/// <summary>
	/// Both type fields start at their enum's default value and change only in OnUpdateInputUI and
	/// OnUpdateOutputTabUI.
	/// </summary>
	private CSEnum.CHAT.INPUT_TYPE m_InputType;
	private CSEnum.CHAT.OUTPUT_TYPE m_OutputType;

	private void Awake()
	{
		// Paths must match the prefab hierarchy: if Find returns null, GetComponent throws here
		// and the window never gets its references.
		m_ScrollView = transform.Find("s1_1_1_Output/s1_1_1_1_ScrollView").GetComponent<UIScrollView>();
		m_Input_01 = transform.Find("s1_1_2_Input/s1_1_2_2_Group").GetComponent<UIInput>();
		m_ChatController = transform.GetComponentInChildren<CSChatController>(true);
	}

	/// <summary>
	/// Releases this window's resources first and then also tells the chat manager singleton to
	/// release.
	/// </summary>
	protected override void OnDestroy()
	{
		// UI 프리팹 풀 속성때문에 해제되지 않음.
		Release();

		CSChatManager.Instance.Release();
	}

	/// <summary>
	/// Each tab has two labels, under its "_1" base object and its "_2" foreground, and both map to
	/// the same provider, so the text stays the same whichever one is visible.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("s1_1_4_1_Label", Onxxx_TitleLabel);

		SpecialControlHandler.Add("s1_1_2_3_1_Name", Onxxx_s1_1_2_3_1_Name);

		SpecialControlHandler.Add("s1_1_3_1_1_1_Label", Onxxx_AllTabLabel);
		SpecialControlHandler.Add("s1_1_3_1_2_1_Label", Onxxx_AllTabLabel);
		SpecialControlHandler.Add("s1_1_3_2_1_1_Label", Onxxx_GuildTabLabel);
		SpecialControlHandler.Add("s1_1_3_2_2_1_Label", Onxxx_GuildTabLabel);
		SpecialControlHandler.Add("s1_1_3_3_1_1_Label", Onxxx_NormalTabLabel);
		SpecialControlHandler.Add("s1_1_3_3_2_1_Label", Onxxx_NormalTabLabel);
		SpecialControlHandler.Add("s1_1_3_4_1_1_Label", Onxxx_SystemTabLabel);
		SpecialControlHandler.Add("s1_1_3_4_2_1_Label", Onxxx_SystemTabLabel);
		SpecialControlHandler.Add("s1_1_3_5_1_1_Label", Onxxx_BattleTabLabel);
		SpecialControlHandler.Add("s1_1_3_5_2_1_Label", Onxxx_BattleTabLabel);

		InitButtonHandler();
	}

	/// <summary>
	/// Handlers are given as method-name strings, so renaming a handler method means changing the
	/// matching string here.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("s1_1_0_BG", "OnClick_BG");
		EventButtonAdder("s1_1_1_0_BG", "OnClick_BG");

		// The third argument reaches OnClick_s1_1_3_Group_BG as a_Param and is cast to OUTPUT_TYPE
		// there, so each number must match its tab's enum value.
		EventButtonAdder("s1_1_3_1_1_BG", "OnClick_s1_1_3_Group_BG", 7);
		EventButtonAdder("s1_1_3_2_1_BG", "OnClick_s1_1_3_Group_BG", 2);
		EventButtonAdder("s1_1_3_3_1_BG", "OnClick_s1_1_3_Group_BG", 1);
		EventButtonAdder("s1_1_3_4_1_BG", "OnClick_s1_1_3_Group_BG", 4);
		EventButtonAdder("s1_1_3_5_1_BG", "OnClick_s1_1_3_Group_BG", 6);

		EventButtonAdder("s1_1_2_3_TypeBtn", "OnClick_s1_1_2_3_TypeBtn");
		// The input's send: what it holds goes to the chat (an empty one sends nothing).
		EventButtonAdder("s1_1_2_4_SendBtn", "Request_Chat");

		EventButtonAdder("s1_1_4_0_ExitBtn", "OnClick_s1_1_4_0_ExitBtn");
	}

	/// <summary>
	/// Unlike OnBackButton, which closes through UIPrefabManager by object name, this goes through
	/// Set_Active, which also releases the UI depth and deletes the s1_9 popup.
	/// </summary>
	public void OnClick_s1_1_4_0_ExitBtn()
	{
		Set_Active(false);
	}

	private void OnClick_BG()
	{
		// 배경 영역 로그용 버튼.
		if (CSUtils.IsDebug()) Debug.Log("BG Touch");
	}

	public override void OnBackButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIClose(name);
	}

	/// <summary>
	/// Passes the current input type as an int, so the popup can mark it. Set_Active(false) deletes
	/// this same s1_9 popup when the window hides.
	/// </summary>
	private void OnClick_s1_1_2_3_TypeBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_9", 0, (int)m_InputType); // 팝업의 자식UI에서 OnSceneOpen으로 index를 받아서 클릭 설정.
	}

	private void OnClick_s1_1_3_Group_BG(int a_Param)
	{
		if (CSChatManager.Instance.IsUpdateChattingOutputUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param)) // 업데이트 가능할 경우 채팅 관리자에서 처리.
		{
			CSChatManager.Instance.OnUpdateChattingOutputTypeUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param);
		}
		else
		{
			OnUpdateOutputConditionUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param); // 위험하면 여기서 처리.
		}
	}

	/// <summary>
	/// Every label provider sets resultType to StringName and returns the text to show; the object,
	/// key and list parameters are not read in this file.
	/// </summary>
	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__1");
	}

	/// <summary>
	/// Runs again when OnUpdateInputUI sends UI_UPDATE_IN_CHILDRENS for this label. Whisper mode
	/// shows the chat manager's whisper target name instead of a type name.
	/// </summary>
	private string Onxxx_s1_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (m_InputType == CSEnum.CHAT.INPUT_TYPE.WHISPER)
		{
			str = CSChatManager.Instance.WhisperUserName;
		}
		else
		{
			str = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(m_InputType);
		}

		return str;
	}

	private string Onxxx_AllTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__2");
	}

	private string Onxxx_GuildTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__3");
	}

	private string Onxxx_NormalTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__4");
	}

	private string Onxxx_SystemTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__5");
	}

	private string Onxxx_BattleTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSS1_1__12");
	}

	/// <summary>
	/// Resets to NORMAL input and ALL output by going through the chat manager singleton, not by
	/// calling the private updaters directly.
	/// </summary>
	public void OnInitialize()
	{
		CSChatManager.Instance.OnUpdateChattingInputTypeUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
		CSChatManager.Instance.OnUpdateChattingOutputTypeUI(CSEnum.CHAT.OUTPUT_TYPE.ALL);
	}

	public CSEnum.CHAT.OUTPUT_TYPE GetCurrentOutputType()
	{
		return m_OutputType;
	}

	public void OnUpdateChattingInputTypeUI(CSEnum.CHAT.INPUT_TYPE a_Type)
	{
		OnUpdateInputUI(a_Type);
	}

	public void OnUpdateChattingOutputTypeUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		OnUpdateOutputUI(a_Type);
	}

	/// <summary>
	/// The field is set before the refresh message goes out, because the name provider reads
	/// m_InputType when the label re-renders.
	/// </summary>
	private void OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
	{
		m_InputType = a_Type;
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "s1_1_2_3_1_Name"); // 이름 다시 설정.
	}

	private void OnUpdateOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		OnUpdateOutputTabUI(a_Type); // 탭형식으로 업데이트.
	}

	/// <summary>
	/// Example: going from GUILD to SYSTEM sets s1_1_3_2_2_FG to alpha 0 and s1_1_3_4_2_FG to alpha
	/// 1, then stores SYSTEM. DEFAULT, WHISPER, GM and ALL share one foreground, so going from ALL
	/// to WHISPER sets that object to 0 and then back to 1. A request equal to the current type
	/// changes nothing.
	/// </summary>
	private void OnUpdateOutputTabUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		if (m_OutputType != a_Type)
		{
			GameObject preOutputTab = GetOutputTabGO(m_OutputType); // 이전 출력 탭 알파 끔.

			if (preOutputTab != null)
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(preOutputTab, 0.0f);
			}

			GameObject currentOutputTab = GetOutputTabGO(a_Type); // 현재 출력 탭 알파 킴.

			if (currentOutputTab != null)
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(currentOutputTab, 1.0f);
			}

			m_OutputType = a_Type;
		}
	}

	/// <summary>
	/// Only GUILD shows a message, so a refused change to any other type gives no visible feedback.
	/// </summary>
	private void OnUpdateOutputConditionUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		// 조건 안맞을 경우 여기서 처리.

		switch (a_Type)
		{
			case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
			{
				// 길드 탭일 때
				MsgSystem2.Instance.OnMessage("GSYS_CHAT_ERROR"); // "길드에 가입되어 있어야 채팅 가능합니다."
			}
			break;
		}
	}

	/// <summary>
	/// Returns null for a type outside the switch, and both callers in OnUpdateOutputTabUI skip
	/// null.
	/// </summary>
	private GameObject GetOutputTabGO(CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		GameObject result = null;

		switch (a_Type)
		{
			case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
			result = GetGameObject("s1_1_3_1_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
			result = GetGameObject("s1_1_3_3_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
			result = GetGameObject("s1_1_3_2_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
			result = GetGameObject("s1_1_3_1_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
			result = GetGameObject("s1_1_3_4_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.GM:
		    result = GetGameObject("s1_1_3_1_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
			result = GetGameObject("s1_1_3_5_2_FG");
			break;
			case CSEnum.CHAT.OUTPUT_TYPE.ALL:
			result = GetGameObject("s1_1_3_1_2_FG");
			break;
		}

		return result;
	}

	/// <summary>
	/// Sends the text exactly as typed, then clears the field and drops its focus, so the next
	/// message starts from an empty, unselected input.
	/// </summary>
	public void Request_Chat()
	{
		if (!string.IsNullOrEmpty(m_Input_01.value))
		{
			CSChatManager.Instance.Request_Chat(m_Input_01.value);
			m_Input_01.value = string.Empty;
			m_Input_01.isSelected = false;
		}
	}

	/// <summary>
	/// Acts only when the state really changes, so calling it twice with the same flag does not
	/// register the UI depth twice or clear the input again. The input is cleared both when showing
	/// and when hiding.
	/// </summary>
	public void Set_Active(bool flag)
	{
		if (gameObject.activeSelf != flag)
		{
			gameObject.SetActive(flag);

			if (flag)
			{
				TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(gameObject);
			}
			else
			{
				TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(gameObject);
				TSingleton<UIPrefabManager>.Instance.UIDelete("s1_9");
			}

			m_Input_01.value = string.Empty; // 이전 입력값 초기화.
		}
	}

	public UIInput GetInput()
	{
		return m_Input_01;
	}

	/// <summary>
	/// Text that arrives while the window is hidden is not passed to the controller and never gets
	/// shown here.
	/// </summary>
	public void Update_Text(string text)
	{
		if (!gameObject.activeSelf) return;

		if (m_ChatController != null)
		{
			m_ChatController.Update_Text(text);
		}

		m_ScrollView.UpdatePosition();

		// Both casts assume the prefab's vertical bar is a UIScrollBar with a UISprite foreground;
		// any other type throws InvalidCastException.
		UIScrollBar sb = (UIScrollBar)m_ScrollView.verticalScrollBar;
		bool move = m_ScrollView.shouldMoveVertically;

		// When the content does not need vertical movement, the bar is disabled and given the
		// UI_1251 sprite. Otherwise it is enabled, redrawn and given UI_1038.
		if (move == false)
		{
			m_ScrollView.ResetPosition(); // 움직이지 않을 수 있는 상황이면 원래 위치로 돌림.
			sb.enabled = false;

			UISprite fore = (UISprite)sb.foregroundWidget;
			fore.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas("UI_1251");
			fore.spriteName = "UI_1251";
		}
		else
		{
			sb.enabled = true;
			sb.ForceUpdate(); // 수동으로 Draw 강제로 그리기.

			UISprite fore = (UISprite)sb.foregroundWidget;
			fore.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas("UI_1038");
			fore.spriteName = "UI_1038";
		}
	}

	private bool isSlide = false;

	private bool isHUDSlide = false;

	private void LateUpdate()
	{
	}

	/// <summary>
	/// Pausing does the same position reset as OnDisable, while resuming does nothing here.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		// UI 앱이 강제종료됐을 경우에 Off되고 다시 언어 세팅 이후 켜지는 것 같은 현상발생 방지용.
		if (CSUtils.IsDebug()) Debug.Log("ApplicationPause " + pause);

		Transform baseRoot = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
		Transform secondRoot = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
		Transform assistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot.transform;

		if (pause) // 최소화 진입시.
		{
			baseRoot.localPosition = Vector3.zero;
			secondRoot.localPosition = Vector3.zero;
			assistRoot.localPosition = Vector3.zero;
			transform.localPosition = Vector3.zero;

			isSlide = false;
			isHUDSlide = false;
		}
	}

	public void OnApplicationFocus(bool focusStatus)
	{
		if (CSUtils.IsDebug()) Debug.Log("ApplicationFocus " + focusStatus);

		if (focusStatus == true) // 재진입 시.
		{
		}
	}

	public void OnEnable()
	{
		// 1) 게임 시작.
		// 2) 다른 UI에서 활성화.
	}

	/// <summary>
	/// Also runs when Set_Active(false) hides the window, so every close puts the three roots and
	/// this window back to their local origin.
	/// </summary>
	public void OnDisable()
	{
		// 1) 다른 UI에서 비활성화.

		Transform baseRoot = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
		Transform secondRoot = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
		Transform assistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot.transform;

		baseRoot.localPosition = Vector3.zero;
		secondRoot.localPosition = Vector3.zero;
		assistRoot.localPosition = Vector3.zero;
		transform.localPosition = Vector3.zero;

		isSlide = false;
		isHUDSlide = false;
	}
}
