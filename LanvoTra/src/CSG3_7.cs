/*
 * Drives a sliding side window with four tabs (SKILL, ABILITY, EQUIP and JEWEL info types) for one
 * selected UID, and opens and closes a different set of sub-panels through UIPrefabManager for
 * each tab. A tab click goes through OnClick_g3_7_1_2_1_Buttons, which closes the old tab's
 * panels, opens the new tab's panels, then stores the new tab and asks the button row to redraw.
 * The FG and Name handlers registered in InitUIManager draw that row from the stored tab and the
 * key value. m_InfoType must still hold the old tab while the new one opens, because a sub-panel
 * gets a full OnOpenUI only when the tab changes and otherwise just replays its slide-in. The
 * window slides between m_StartPos and m_EndedPos with LeanTween while input is blocked, and the
 * slide-out closes the sub-panels, updates g3_1 and finally closes this UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG3_7 : UIManager2
{
	/// <summary>
	/// Built elsewhere; the UI_RELEASE message clears and destroys it and drops the reference.
	/// </summary>
	NGUIGridBuilder m_GridBuilder = null;
	static System.Action vo;
	/// <summary>
	/// DEF_BASE_VALUE marks "no selection": OnOpenUI then skips every sub-panel and only slides
	/// this window in. OnMsg2 overwrites this with the key value of every message it receives.
	/// </summary>
	long m_SelectUID = CSReadOnly.DEF_BASE_VALUE;
	/// <summary>
	/// The tab whose sub-panels are open now. It is updated only in OnUpdateSelectUI, after the
	/// open has compared against it.
	/// </summary>
	CSEnum.COMMANDER.INFO_TYPE m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;
	/// <summary>
	/// Off-screen rest position. Reset puts the window here, and OnCloseAction slides it back here
	/// before closing the UI.
	/// </summary>
	Vector3 m_StartPos = new Vector3(-1000, -28, 0);
	/// <summary>
	/// On-screen position that OnOpenAction slides to. Both positions share y = -28, so the slide
	/// is purely horizontal, a 786-unit move in 0.3 s.
	/// </summary>
	Vector3 m_EndedPos = new Vector3(-214, -28, 0);
	
	protected override void OnDestroy() 
	{
		Release();
	}

	public override void Reset()
	{
		base.Reset();
		
		m_GridBuilder = null;
		m_SelectUID = CSReadOnly.DEF_BASE_VALUE;
		m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;
		// Parking the window at the start position means the next OnOpenAction sees it away from
		// m_EndedPos and animates it in, instead of returning early.
		Transform a_Window = GetUIGameObject("g3_7_0_Window");
		if(a_Window != null)
		{
			a_Window.localPosition = m_StartPos;
		}
	}

	protected override void InitUIManager() 
	{
		// Each tab has an FG control, which gets an image name, and a Name control, which gets a
		// localized label. Each per-tab handler forwards to a shared method with its fixed info
		// type.
		SpecialControlHandler.Add("g3_7_0_1_1_0_0_FG", Onxxx_g3_7_0_1_1_0_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_1_0_FG", Onxxx_g3_7_0_1_1_1_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_2_0_FG", Onxxx_g3_7_0_1_1_2_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_3_0_FG", Onxxx_g3_7_0_1_1_3_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_0_1_Name", Onxxx_g3_7_0_1_1_0_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_1_1_Name", Onxxx_g3_7_0_1_1_1_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_2_1_Name", Onxxx_g3_7_0_1_1_2_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_3_1_Name", Onxxx_g3_7_0_1_1_3_1_Name);
		InitButtonHandler();
	}

	public override void OnBackButton(){ OnCloseUI(); }

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{	
		switch (a_MessageID) 
		{
		case UIMessage.UI_RELEASE:
			if(m_GridBuilder != null)	
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
			break;
		}

		// Runs for every message type, UI_RELEASE included, so the selection always follows the
		// last message's key value.
		m_SelectUID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	#region Get/Set
	/// <summary> 선택된 UID </summary>
	public long SelectUID
	{
		get { return m_SelectUID; }
		set { m_SelectUID = value; }
	}
	#endregion
	#region Button Handler
	protected void InitButtonHandler()
	{
		// Buttons 0 to 3 pass the parameters 1 to 4. The click handler casts that int straight to
		// INFO_TYPE, so the parameters must match the enum's numeric values.
		EventButtonAdder("g3_7_0_1_0_ExitBtn", "OnBackButton");

		EventButtonAdder("g3_7_0_1_1_0_Button", "OnClick_g3_7_1_2_1_Buttons", 1);
		EventButtonAdder("g3_7_0_1_1_1_Button", "OnClick_g3_7_1_2_1_Buttons", 2);
		EventButtonAdder("g3_7_0_1_1_2_Button", "OnClick_g3_7_1_2_1_Buttons", 3);
		EventButtonAdder("g3_7_0_1_1_3_Button", "OnClick_g3_7_1_2_1_Buttons", 4);
	}

	void OnClick_g3_7_1_2_1_Buttons(int a_Param, GameObject a_GO)
	{
		// Clicking the tab that is already active does nothing.
		if((int)m_InfoType != a_Param)
		{
			if(a_Param == 3 || a_Param == 4)
			{
				// A commander of REINFORCE material type cannot open tabs 3 or 4. The message is
				// shown and the current tab stays open.
				if(CSCMDBasicInfo.Instance.GetCMDMaterialType(m_SelectUID) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
				{
					MsgSystem2.Instance.OnMessage("TEXTBOX_IMPOSSIBLE_EQUIPITEM");
					return;
				}
			}

			// Order matters: close the old tab's panels first, open the new ones while m_InfoType
			// still holds the old tab, then store the new tab and redraw the buttons.
			OnCloseUI(m_InfoType);
			OnOpenUI((CSEnum.COMMANDER.INFO_TYPE)a_Param, m_SelectUID);
			OnUpdateSelectUI((CSEnum.COMMANDER.INFO_TYPE)a_Param);
		}
	}
	/// <summary> A그룹에 정보를 출력한다. </summary>
	private string Onxxx_g3_7_0_1_1_0_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.SKILL, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_1_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.ABILITY, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_2_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.EQUIP, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_3_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.JEWEL, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	/// <summary>
	/// Gives the image only to the active tab. For example, with m_InfoType = ABILITY and a key
	/// value of 5, the ABILITY handler returns "CommanderSkill_1003" and the other three return an
	/// empty string. A key value of 0 or less blanks all four.
	/// </summary>
	private string Onxxx_g3_7_1_2_1_Group_FG(GameObject a_GO, CSEnum.COMMANDER.INFO_TYPE a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string a_Temp = string.Empty;

		if(a_KeyValue > 0 && m_InfoType == a_Type)
		{ a_Temp = "CommanderSkill_1003"; }
		return a_Temp;
	}

	/// <summary> A그룹에 이름출력 </summary>
	private string Onxxx_g3_7_0_1_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.SKILL, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.ABILITY, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.EQUIP, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	private string Onxxx_g3_7_0_1_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.JEWEL, a_KeyName, a_KeyValue, out a_ResultType, a_Par); }

	/// <summary>
	/// Unlike the FG image, the label is written for every tab whenever the key value is positive,
	/// and it is an empty string otherwise.
	/// </summary>
	private string Onxxx_g3_7_1_2_1_Group_Name(GameObject a_GO, CSEnum.COMMANDER.INFO_TYPE a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder a_Temp = new System.Text.StringBuilder();

		if(a_KeyValue > 0)
		{
			switch (a_Type) 
			{
			case CSEnum.COMMANDER.INFO_TYPE.SKILL:		a_Temp.Append(CSUtils.GetLocalString("CSG3_7__4"));	break;
			case CSEnum.COMMANDER.INFO_TYPE.ABILITY:		a_Temp.Append(CSUtils.GetLocalString("CSG3_7__5"));	break;
			case CSEnum.COMMANDER.INFO_TYPE.EQUIP:		a_Temp.Append(CSUtils.GetLocalString("CSG3_7__6"));	break;
			case CSEnum.COMMANDER.INFO_TYPE.JEWEL:		a_Temp.Append(CSUtils.GetLocalString("CSG3_7__15"));	break;
			}
			// Appends NGUI's [-] markup, which ends a colour tag the localized text may open. An
			// info type outside the four cases yields just "[-]".
			a_Temp.Append("[-]");
		}
		return a_Temp.ToString();
	}

	private string Onxxx_g3_7_0_1_1_3_Button(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{ a_ResultType = ScriptNameType.None; return null; }

	#endregion
	/// <summary> 정보 UI 본 그룹 열기 </summary>
	void OnOpenUI(CSEnum.COMMANDER.INFO_TYPE a_Type, long a_UID)
	{
		// With no selection, no sub-panel opens, but the window itself still slides in below.
		if(a_UID != CSReadOnly.DEF_BASE_VALUE)
		{
			switch (a_Type) 
			{
			case CSEnum.COMMANDER.INFO_TYPE.SKILL:
				UIManager2 a_G3_30_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_30",0, a_UID);
				if(a_G3_30_UI != null)
				{
					// A tab change gives the panel a full OnOpenUI. Reopening the same tab, for
					// instance through the public OnOpenUI with NONE, only replays its slide-in
					// through OnOpenAction.
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.SKILL)
						((CSG3_30)a_G3_30_UI).OnOpenUI();
					else
						((CSG3_30)a_G3_30_UI).OnOpenAction();
				}

				UIManager2 a_G3_8_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_8", 0, a_UID);
				if(a_G3_8_UI != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.SKILL)
						((CSG3_8)a_G3_8_UI).OnOpenUI();
					else
						((CSG3_8)a_G3_8_UI).OnOpenAction();
				}
				break;
			case CSEnum.COMMANDER.INFO_TYPE.ABILITY:
				UIManager2 a_G3_30_UI2 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_30",0, a_UID);
				if(a_G3_30_UI2 != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.ABILITY)
						((CSG3_30)a_G3_30_UI2).OnOpenUI();
					else
						((CSG3_30)a_G3_30_UI2).OnOpenAction();
				}

				UIManager2 a_G3_9_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_9", 0, a_UID);
				if(a_G3_9_UI != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.ABILITY)
						((CSG3_9)a_G3_9_UI).OnOpenUI();
					else
						((CSG3_9)a_G3_9_UI).OnOpenAction();
				}
				break;
			case CSEnum.COMMANDER.INFO_TYPE.EQUIP:
				// The panels g3_13, g3_14 and g3_15 are removed before g3_10 opens, so none of
				// them survives from an earlier equip view.
				TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");

				UIManager2 a_G3_10_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_10", 0, a_UID);
				if(a_G3_10_UI != null)
				{
					// Refreshes g3_10's grid with key value 0 right after the panel is obtained,
					// before it is opened or animated.
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid",0);

					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.EQUIP)
						((CSG3_10)a_G3_10_UI).OnOpenUI();
					else
						((CSG3_10)a_G3_10_UI).OnOpenAction();
				}

				UIManager2 a_G3_31_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_31", 0, a_UID);
				if(a_G3_31_UI != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.EQUIP)
						((CSG3_31)a_G3_31_UI).OnOpenUI();
					else
						((CSG3_31)a_G3_31_UI).OnOpenAction();
				}
				break;
			case CSEnum.COMMANDER.INFO_TYPE.JEWEL:
				// The panels g3_33, g3_34 and g3_35 are deleted, so the jewel view always starts
				// from g3_32 and g3_31 alone.
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");

				UIManager2 a_G3_32_UI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_32", 0, a_UID);
				if(a_G3_32_UI != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.JEWEL)
						((CSG3_32)a_G3_32_UI).OnOpenUI();
					else
						((CSG3_32)a_G3_32_UI).OnOpenAction();
				}

				UIManager2 a_G3_31_UI2 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_31", 0, a_UID);
				if(a_G3_31_UI2 != null)
				{
					if(m_InfoType != CSEnum.COMMANDER.INFO_TYPE.JEWEL)
						((CSG3_31)a_G3_31_UI2).OnOpenUI();
					else
						((CSG3_31)a_G3_31_UI2).OnOpenAction();
				}
				break;
			}
		}
		// Runs in every case, so the window slides in even when no sub-panel was opened.
		OnOpenAction();
	}
	/// <summary> 정보 UI 본 그룹 닫기 </summary>
	void OnCloseUI(CSEnum.COMMANDER.INFO_TYPE a_Type)
	{
		// Each case mirrors one tab of OnOpenUI and also clears the panels that tab may have
		// opened later, such as g3_13 to g3_15 for EQUIP. A type outside the four cases closes
		// nothing.
		switch (a_Type) 
		{
		case CSEnum.COMMANDER.INFO_TYPE.SKILL:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_30");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_8");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.ABILITY:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_30");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_9");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.EQUIP:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_31");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_10");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.JEWEL:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_34");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_35");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_33");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_32");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_31");
			break;
		}
	}
	/// <summary> 버튼선택 상태 및 정보UI 업데이트 </summary>
	void OnUpdateSelectUI(CSEnum.COMMANDER.INFO_TYPE a_Type)
	{
		m_InfoType = a_Type;
		// Sends UI_UPDATE_IN_CHILDRENS to this UI's own button container with the selected UID as
		// the key value. The FG and Name handlers read that value and draw nothing when it is 0 or
		// less.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g3_7_0_1_1_Buttons");
	}

	void OnOpenAction()
	{
		Transform a_Window = GetUIGameObject("g3_7_0_Window");
		if(a_Window == null)					return;
		// Unity's Vector3 == compares approximately, so a window already at the end position, or
		// within rounding of it, is not animated again.
		if(a_Window.localPosition == m_EndedPos)	return;

		// Input stays blocked for the 0.3 s linear tween and is released only in the completion
		// callback.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		float a_Durtion = 0.3f;
		float a_Delay = 0.0f;
		LeanTween.moveLocal(a_Window.gameObject, m_EndedPos, a_Durtion).setDelay(a_Delay).setEase(LeanTweenType.linear).setOnComplete(()=>
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		});
	}

	void OnCloseAction()
	{
		// This goes to g3_1 before the early returns, so the label update also happens when the
		// window is missing or already at its start position.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,0, 0, "g3_1_2_1_2_1_1_2_1_Label");
		Transform a_Window = GetUIGameObject("g3_7_0_Window");
		if(a_Window == null)					return;
		// A window already at its start position counts as closed, and nothing below runs.
		if(a_Window.localPosition == m_StartPos)	return;

		{
			// Every sub-panel that exists gets its own slide-out, whichever tab is active.
			UIManager2 a_G3_30_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_30");
			if(a_G3_30_UI != null)
			{
				((CSG3_30)a_G3_30_UI).OnCloseAction();
			}

			UIManager2 a_G3_8_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_8");
			if(a_G3_8_UI != null)
			{
				((CSG3_8)a_G3_8_UI).OnCloseAction();
			}

			UIManager2 a_G3_9_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_9");
			if(a_G3_9_UI != null)
			{
				((CSG3_9)a_G3_9_UI).OnCloseAction();
			}

			UIManager2 a_G3_10_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
			if(a_G3_10_UI != null)
			{
				((CSG3_10)a_G3_10_UI).OnCloseAction();
			}

			UIManager2 a_G3_31_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_31");
			if(a_G3_31_UI != null)
			{
				((CSG3_31)a_G3_31_UI).OnCloseAction();
			}

			UIManager2 a_G3_32_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
			if(a_G3_32_UI != null)
			{
				((CSG3_32)a_G3_32_UI).OnCloseAction();
			}

			// g3_1 is only updated while it is active, both here and in the completion callback.
			if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
			{
				UIManager2 a_G3_1_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if(a_G3_1_UI != null)
				{
					((CSG3_1)a_G3_1_UI).OnUpdateRightTopUI(true);
				}
			}

			// The auxiliary panels are closed or deleted at once, while this window's slide-out
			// only starts afterwards.
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_33");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");

			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			float a_Durtion = 0.3f;
			float a_Delay = 0.0f;
			LeanTween.moveLocal(a_Window.gameObject, m_StartPos, a_Durtion).setDelay(a_Delay).setEase(LeanTweenType.linear).setOnComplete(()=>
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
				{
					UIManager2 a_G3_1_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
					if(a_G3_1_UI != null)
					{
						((CSG3_1)a_G3_1_UI).OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
					}
				}

				// The selection is reset to 0, not to DEF_BASE_VALUE, so a later public OnOpenUI
				// without a new UID still passes the DEF_BASE_VALUE check in the private OnOpenUI.
				m_SelectUID = 0;
				// Closes this UI by its GameObject name only after the tween ends, so the
				// slide-out is visible.
				TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
			});
		}
	}
	#region Virtual		
	public void OnOpenUI(CSEnum.COMMANDER.INFO_TYPE a_InfoType = CSEnum.COMMANDER.INFO_TYPE.NONE)
	{
		// INFO_TYPE.NONE means reopen on the tab that is already stored. Because m_InfoType then
		// equals the requested tab, the sub-panels only replay their slide-in. As in the tab
		// buttons' handler, the new tab is stored only after the open has compared it.
		if(a_InfoType == CSEnum.COMMANDER.INFO_TYPE.NONE)	a_InfoType = m_InfoType;
		// Uses the stored m_SelectUID, so callers set SelectUID, or send a message carrying it,
		// before calling this.
		OnOpenUI(a_InfoType, m_SelectUID);
		OnUpdateSelectUI(a_InfoType);
	}

	/// <summary>
	/// Closing is only the slide-out. Its completion callback closes the UI itself, so the back
	/// button and the exit button both go through the animation.
	/// </summary>
	public void OnCloseUI()
	{ OnCloseAction(); }
	#endregion
}
