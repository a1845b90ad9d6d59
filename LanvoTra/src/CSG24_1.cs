/*
 * Builds a four-slot content panel: a title, an exit button, and slots 1 to 4, each with a
 * background, icon, title, two descriptions, a condition line, a mask, an alarm badge and an info
 * label. InitUIManager maps every control name to a handler. Each slot's handler only forwards its
 * slot index to a shared Group_ method, and those methods decide per index through
 * IsActiveContents, GetSpriteName and IsExistContents. Clicking a slot's background sends a
 * request or opens another screen. When a slot's count is used up, its info label starts a
 * once-a-second countdown coroutine. When the countdown ends, it messages the panel named g24_1 to
 * refresh that label, which runs the info handler again.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG24_1 : UIManager2
{
	/// <summary>
	/// Only Release runs on destruction; base.OnDestroy is not called from here.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Each control name maps to a content handler. Slot controls follow
	/// g24_1_2_1_&lt;slot&gt;_&lt;part&gt;, where slot is 1 to 4 and the part number picks BG (0),
	/// Icon (1), Title (2), Desc (4, 5), Condition (6), Mask (7), Alarm (8) or Info label (9_1).
	/// Adding a slot means a new entry in each group plus a new case in every Group_ switch and
	/// helper.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g24_1_1_1_Title", Onxxx_g24_1_1_1_Title);
		SpecialControlHandler.Add("g24_1_2_1_1_0_BG", Onxxx_g24_1_2_1_1_0_BG);
		SpecialControlHandler.Add("g24_1_2_1_2_0_BG", Onxxx_g24_1_2_1_2_0_BG);
		SpecialControlHandler.Add("g24_1_2_1_3_0_BG", Onxxx_g24_1_2_1_3_0_BG);
		SpecialControlHandler.Add("g24_1_2_1_4_0_BG", Onxxx_g24_1_2_1_4_0_BG);

		SpecialControlHandler.Add("g24_1_2_1_1_1_Icon", Onxxx_g24_1_2_1_1_1_Icon);
		SpecialControlHandler.Add("g24_1_2_1_2_1_Icon", Onxxx_g24_1_2_1_2_1_Icon);
		SpecialControlHandler.Add("g24_1_2_1_3_1_Icon", Onxxx_g24_1_2_1_3_1_Icon);
		SpecialControlHandler.Add("g24_1_2_1_4_1_Icon", Onxxx_g24_1_2_1_4_1_Icon);

		SpecialControlHandler.Add("g24_1_2_1_1_2_Title", Onxxx_g24_1_2_1_1_2_Title);
		SpecialControlHandler.Add("g24_1_2_1_2_2_Title", Onxxx_g24_1_2_1_2_2_Title);
		SpecialControlHandler.Add("g24_1_2_1_3_2_Title", Onxxx_g24_1_2_1_3_2_Title);
		SpecialControlHandler.Add("g24_1_2_1_4_2_Title", Onxxx_g24_1_2_1_4_2_Title);

		SpecialControlHandler.Add("g24_1_2_1_1_4_Desc", Onxxx_g24_1_2_1_1_4_Desc);
		SpecialControlHandler.Add("g24_1_2_1_2_4_Desc", Onxxx_g24_1_2_1_2_4_Desc);
		SpecialControlHandler.Add("g24_1_2_1_3_4_Desc", Onxxx_g24_1_2_1_3_4_Desc);
		SpecialControlHandler.Add("g24_1_2_1_4_4_Desc", Onxxx_g24_1_2_1_4_4_Desc);

		SpecialControlHandler.Add("g24_1_2_1_1_5_Desc", Onxxx_g24_1_2_1_1_5_Desc);
		SpecialControlHandler.Add("g24_1_2_1_2_5_Desc", Onxxx_g24_1_2_1_2_5_Desc);
		SpecialControlHandler.Add("g24_1_2_1_3_5_Desc", Onxxx_g24_1_2_1_3_5_Desc);
		SpecialControlHandler.Add("g24_1_2_1_4_5_Desc", Onxxx_g24_1_2_1_4_5_Desc);

		SpecialControlHandler.Add("g24_1_2_1_1_6_Condition", Onxxx_g24_1_2_1_1_6_Condition);
		SpecialControlHandler.Add("g24_1_2_1_2_6_Condition", Onxxx_g24_1_2_1_2_6_Condition);
		SpecialControlHandler.Add("g24_1_2_1_3_6_Condition", Onxxx_g24_1_2_1_3_6_Condition);
		SpecialControlHandler.Add("g24_1_2_1_4_6_Condition", Onxxx_g24_1_2_1_4_6_Condition);

		SpecialControlHandler.Add("g24_1_2_1_1_7_Mask", Onxxx_g24_1_2_1_1_7_Mask);
		SpecialControlHandler.Add("g24_1_2_1_2_7_Mask", Onxxx_g24_1_2_1_2_7_Mask);
		SpecialControlHandler.Add("g24_1_2_1_3_7_Mask", Onxxx_g24_1_2_1_3_7_Mask);
		SpecialControlHandler.Add("g24_1_2_1_4_7_Mask", Onxxx_g24_1_2_1_4_7_Mask);

		SpecialControlHandler.Add("g24_1_2_1_1_8_Alarm", Onxxx_g24_1_2_1_1_8_Alarm);
		SpecialControlHandler.Add("g24_1_2_1_2_8_Alarm", Onxxx_g24_1_2_1_2_8_Alarm);
		SpecialControlHandler.Add("g24_1_2_1_3_8_Alarm", Onxxx_g24_1_2_1_3_8_Alarm);
		SpecialControlHandler.Add("g24_1_2_1_4_8_Alarm", Onxxx_g24_1_2_1_4_8_Alarm);

		SpecialControlHandler.Add("g24_1_2_1_1_9_1_Label", Onxxx_g24_1_2_1_1_9_1_Label);
		SpecialControlHandler.Add("g24_1_2_1_2_9_1_Label", Onxxx_g24_1_2_1_2_9_1_Label);
		SpecialControlHandler.Add("g24_1_2_1_3_9_1_Label", Onxxx_g24_1_2_1_3_9_1_Label);
		SpecialControlHandler.Add("g24_1_2_1_4_9_1_Label", Onxxx_g24_1_2_1_4_9_1_Label);

		// The BG controls get both a content handler, which sets their collider state, and a click
		// handler registered here.
		InitButtonHandler();
	}

	/// <summary>
	/// Handlers are named by string, so each string must match its method name exactly; renaming a
	/// method without updating the string breaks the lookup.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g24_1_1_3_ExitBtn", "OnClick_g24_1_1_3_ExitBtn");
		EventButtonAdder("g24_1_2_1_1_0_BG", "OnClick_g24_1_2_1_1_0_BG");
		EventButtonAdder("g24_1_2_1_2_0_BG", "OnClick_g24_1_2_1_2_0_BG");
		EventButtonAdder("g24_1_2_1_3_0_BG", "OnClick_g24_1_2_1_3_0_BG");
		EventButtonAdder("g24_1_2_1_4_0_BG", "OnClick_g24_1_2_1_4_0_BG");
	}

	/// <summary>
	/// Closes this panel by asking the prefab manager to delete the UI registered under this
	/// object's name.
	/// </summary>
	void OnClick_g24_1_1_3_ExitBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// Slot 1 sends its request packet with no local check here and fires no quest event, unlike
	/// slots 2 to 4. The panel stays open.
	/// </summary>
	void OnClick_g24_1_2_1_1_0_BG()
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0();
	}

	/// <summary>
	/// Slot 2 proceeds only when the player owns at least one private dungeon id; with an empty
	/// list it shows the SYS_NOT_YET system message and sends nothing.
	/// </summary>
	void OnClick_g24_1_2_1_2_0_BG()
	{
		List<long> myPrivateDunList = DungeonManager.Instance.GetPDungeonList();
		if (myPrivateDunList.Count > 0)
		{
			DungeonManager.Instance.RequestPrivateDunAllInfoList();
			// The quest event carries the clicked control's name, so the tag has to follow any
			// rename of the control.
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0L, "g24_1_2_1_2_0_BG");
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0L, 0L, null, null, null);
		}
	}

	/// <summary>
	/// Slot 3 opens the g27_1 panel and casts the result directly to CSG27_1, so UIOpen must return
	/// that type for this name. The daily-dungeon init and quest event run only when a panel comes
	/// back.
	/// </summary>
	void OnClick_g24_1_2_1_3_0_BG()
	{
		CSG27_1 target = (CSG27_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g27_1", true, false);
		if (target != null)
		{
			target.InitDailyDungeon();
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0L, "g24_1_2_1_3_0_BG");
		}
	}

	/// <summary>
	/// Slot 4 sends its request and fires the quest event unconditionally, with no lock or count
	/// check.
	/// </summary>
	void OnClick_g24_1_2_1_4_0_BG()
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0L, "g24_1_2_1_4_0_BG");
	}

	/// <summary>
	/// Registers an alarm of type Normal keyed by this panel's name and the given control's name.
	/// It returns an empty string tagged None because nothing is applied to the control itself.
	/// </summary>
	string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
		return string.Empty;
	}

	/// <summary>
	/// Title
	/// </summary>
	string Onxxx_g24_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The panel title is returned as localized text tagged StringName.
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG24_1__1");
	}

	/// <summary>
	/// BG
	/// </summary>
	string Onxxx_g24_1_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Each of the four BG forwarders differs only in the slot index it passes; the same
		// pattern repeats for every control group below.
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Enables the background's box collider only when the slot is active, so a locked slot cannot
	/// be clicked. For example, at level 7 slot 1 (needs 10) is disabled and slot 3 (needs 5) is
	/// enabled. It returns an empty string tagged None because the work is done on the object
	/// directly.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, IsActiveContents(a_Index));
		
		return string.Empty;
	}

	/// <summary>
	/// Icon
	/// </summary>
	string Onxxx_g24_1_2_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the slot's icon sprite name tagged ImageName, and greys the icon when the slot is
	/// locked. The same IsActiveContents test drives the BG collider, so the icon greys in step
	/// with clickability.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string a_Sprite = string.Empty;

		a_Sprite = GetSpriteName(a_Index);

		if (IsActiveContents(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, true);
		}

		return a_Sprite;
	}

	/// <summary>
	/// Title
	/// </summary>
	string Onxxx_g24_1_2_1_1_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Sets the slot's title sprite directly from a fixed sprite key per slot instead of returning
	/// it. It returns null tagged None so nothing more is applied, and greys the title when the
	/// slot is locked.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string stringKey = string.Empty;

		switch (a_Index)
		{
			case 1:
				stringKey = "LOCALIZE_UI_1004";
				break;
			case 2:
				stringKey = "LOCALIZE_UI_1005";
				break;
			case 3:
				stringKey = "LOCALIZE_UI_1006";
				break;
			case 4:
				stringKey = "LOCALIZE_UI_1007";
				break;
		}

		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, stringKey);
		// MakePixelPerfect runs after the sprite is set because it resizes the widget to the
		// current sprite's native size. Calling it first would size it to the previous sprite.
		// Objects without a UISprite skip the resize.
		UISprite sprite = a_GO.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.MakePixelPerfect();
		}
		
		if (IsActiveContents(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, true);
		}

		return null;
	}

	/// <summary>
	/// Desc1
	/// </summary>
	string Onxxx_g24_1_2_1_1_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// First description line: localized text per slot. An index outside 1 to 4 returns an empty
	/// string.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Desc1(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string stringKey = string.Empty;

		switch (a_Index)
		{
			case 1:
				stringKey = CSUtils.GetLocalString("CSG24_1__6");
				break;
			case 2:
				stringKey = CSUtils.GetLocalString("CSG24_1__7");
				break;
			case 3:
				stringKey = CSUtils.GetLocalString("CSG24_1__8");
				break;
			case 4:
				stringKey = CSUtils.GetLocalString("CSG24_1__9");
				break;
		}

		return stringKey;
	}

	/// <summary>
	/// Desc2
	/// </summary>
	string Onxxx_g24_1_2_1_1_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Second description line, built the same way as the first but with its own set of localized
	/// keys.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Desc2(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string stringKey = string.Empty;

		switch (a_Index)
		{
			case 1:
				stringKey = CSUtils.GetLocalString("CSG24_1__10");
				break;
			case 2:
				stringKey = CSUtils.GetLocalString("CSG24_1__11");
				break;
			case 3:
				stringKey = CSUtils.GetLocalString("CSG24_1__12");
				break;
			case 4:
				stringKey = CSUtils.GetLocalString("CSG24_1__13");
				break;
		}

		return stringKey;
	}

	/// <summary>
	/// Condition
	/// </summary>
	string Onxxx_g24_1_2_1_1_6_Condition(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_6_Condition(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_6_Condition(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_6_Condition(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Builds a red requirement message only when the slot's requirement is unmet, otherwise an
	/// empty string that clears the label. The text starts with an NGUI-style colour tag "[" +
	/// colour + "]". For example, at level 7 slot 1 yields the red tag, then "10", then the
	/// CSG24_1__15 text; at level 10 or above it yields "". Slot 4 has no requirement and always
	/// yields "".
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Condition(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		System.Text.StringBuilder builder = new System.Text.StringBuilder();

		switch (a_Index)
		{
			case 1:
			{
				// This level 10 must stay equal to slot 1's requirement in IsActiveContents, or
				// the message and the lock state will disagree.
				long reqLevel = 10;
				long myLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_level);
				if (myLevel < reqLevel)
				{
					builder.Append("[");
					builder.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
					builder.Append("]");
					builder.Append(reqLevel);
					builder.Append(CSUtils.GetLocalString("CSG24_1__15"));
				}
			}
			break;
			case 2:
			{
				// Slot 2 looks up the required nation id in the Dungeon table row of the first
				// private dungeon. The message shows only when that nation exists and its variable
				// 303 is exactly 0. A zero tid, a zero required nation or a missing Nation object
				// all give an empty message. The lock state itself comes from a different test,
				// CheckUnlockDungeon, so the two can differ.
				long curTargetDungeonTID = CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID;
				if (curTargetDungeonTID > 0)
				{
					long reqNationID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_NAT_ID", curTargetDungeonTID);
					if (reqNationID > 0)
					{
						Nation reqNation = CSPlayer.Instance.myPlayerInfoManager.GetNation(reqNationID);
						if (reqNation != null)
						{
							long myAuthorityValue = reqNation.GetVarValue(303);
							if (myAuthorityValue == 0)
							{
								// The nation's display name comes from the Nation table column
								// shown here and precedes the localized suffix.
								string name = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", reqNationID);
								builder.Append("[");
								builder.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
								builder.Append("]");
								builder.Append(name);
								builder.Append(CSUtils.GetLocalString("CSG24_1__14"));
							}
						}
					}
				}
			}
			break;
			case 3:
			{
				// This level 5 must match slot 3's requirement in IsActiveContents.
				long reqLevel = 5;
				long myLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_level);
				if (myLevel < reqLevel)
				{
					builder.Append("[");
					builder.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
					builder.Append("]");
					builder.Append(reqLevel);
					builder.Append(CSUtils.GetLocalString("CSG24_1__15"));
				}
			}
			break;
			case 4:
			{

			}
			break;
		}

		return builder.ToString();
	}

	/// <summary>
	/// Mask
	/// </summary>
	string Onxxx_g24_1_2_1_1_7_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_7_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_7_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_7_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// IsExistContents is true for every index 1 to 4, so these slots get an empty image name. The
	/// mask sprite is returned only for an index outside that range.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Mask(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string a_Mask = string.Empty;

		if (IsExistContents(a_Index) == false)
		{
			a_Mask = CSReadOnly.DEF_NAME_UI_1279;
		}

		return a_Mask;
	}

	/// <summary>
	/// Alarm
	/// </summary>
	string Onxxx_g24_1_2_1_1_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Shows or hides the slot's alarm badge by toggling its UISprite, and returns an empty string
	/// tagged None. Slot 1 always asks the alarm manager. Slots 2 and 3 ask only when the level is
	/// strictly above 10, so a level-10 player sees no badge there. Slot 4 always stays hidden. The
	/// level here comes from CSUsersInfo, while the lock checks read it from CSPlayer.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Alarm(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;

		long level = CSUsersInfo.Instance.GetPlayerLevel(0);

		UISprite sprite = a_GO.GetComponent<UISprite>();
		if(sprite)
		{
			// Disabling first makes every path that does not set the flag, namely slot 4 and
			// levels of 10 or less for slots 2 and 3, end with the badge hidden.
			sprite.enabled = false;

			switch (a_Index)
			{
				case 1:
					sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_1_0_BG(string.Empty, string.Empty);
					break;
				case 2:
					if(level > 10)
					{
						sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_2_0_BG(string.Empty, string.Empty);
					}
					break;
				case 3:
					if (level > 10)
					{
						sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_3_0_BG(string.Empty, string.Empty);
					}
					break;
				case 4:
					break;
			}
		}

		return result;
	}

	/// <summary>
	/// Info
	/// </summary>
	string Onxxx_g24_1_2_1_1_9_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_2_9_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_3_9_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g24_1_2_1_4_9_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// While a slot still has uses left, this returns its count or status text tagged StringName.
	/// Once they run out, it tags None, returns empty and hands the label to a countdown coroutine
	/// that writes the label itself.
	/// </summary>
	string Onxxx_g24_1_2_1_Group_Info(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		switch (a_Index)
		{
			case 1:
			{
				// Slot 1 treats any positive value from GetMyManToManOrder as available and shows
				// the player's full order string.
				long myRemainTime = CSPlayer.Instance.GetMyManToManOrder();
				if (myRemainTime > 0)
				{
					result = CSPlayer.Instance.GetString_AllManToManOrder();
				}
				else
				{
					a_ResultType = ScriptNameType.None;

					// Coroutines started by name can be stopped by the same name. Stopping first
					// keeps repeated refreshes, including the one each countdown sends when it
					// ends, from stacking several coroutines on one label.
					StopCoroutine("OnUpdateManToManOrderTimeCoroutine");
					StartCoroutine("OnUpdateManToManOrderTimeCoroutine", a_GO);
				}
			}
			break;
			case 2:
			{
				long myCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)ePlayerState.PRIVATEDUNGEON_CHANCE);
				// The maximum of 3 is fixed here. For example, a count of 2 shows "2/3", and a
				// count of 0 switches to the midnight countdown.
				long maxCount = 3;

				if (myCount > 0)
				{
					result = myCount.ToString() + "/" + maxCount.ToString();
				}
				else
				{
					a_ResultType = ScriptNameType.None;

					StopCoroutine("OnUpdatePDunTimeCoroutine");
					StartCoroutine("OnUpdatePDunTimeCoroutine", a_GO);
				}
			}
			break;
			case 3:
			{
				// Slot 3 shows today's remaining daily-dungeon count against the same fixed
				// maximum of 3.
				long myCount = CSPlayer.Instance.GetTodayDDunRemainCount();
				long maxCount = 3;
				
				if(myCount > 0)
				{
					result = myCount.ToString() + "/" + maxCount.ToString();
				}
				else
				{
					a_ResultType = ScriptNameType.None;
					
					StopCoroutine("OnUpdateDDunTimeCoroutine");
					StartCoroutine("OnUpdateDDunTimeCoroutine", a_GO);
				}
			}
			break;
			case 4:
			{
				// Slot 4 reads a global data entry; only a value of exactly 1 shows the localized
				// status text. Any other value, including 0, starts the countdown to the next
				// start time.
				long myCount = 0;

				GlobalInfo.Instance.GetData(12011L, out myCount);

				if(myCount == 1)
				{
					result = CSUtils.GetLocalString("CSG24_1__16");
				}
				else
				{
					a_ResultType = ScriptNameType.None;
					
					StopCoroutine("OnUpdateFreewarimeCoroutine");
					StartCoroutine("OnUpdateFreewarimeCoroutine", a_GO);
				}
			}
			break;
		}

		return result;
	}

	/// <summary>
	/// Decides whether a slot is unlocked. Slot 1 needs level 10 or more, slot 2 defers to the
	/// dungeon manager's unlock check for the first private dungeon, slot 3 needs level 5 or more,
	/// and slot 4 is always active. Any other index is inactive. For example, at level 9 slot 1 is
	/// false and slot 3 is true.
	/// </summary>
	bool IsActiveContents(long a_Index)
	{
		bool isActive = false;

		switch (a_Index)
		{
			case 1:
			{
				long reqLevel = 10;
				long myLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_level);

				if(myLevel >= reqLevel)
				{
					isActive = true;
				}
			}
			break;
			case 2:
			{
				isActive = DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
			}
			break;
			case 3:
			{
				long reqLevel = 5;
				long myLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, VAR_NAME.VARNAME_level);

				if(myLevel >= reqLevel)
				{
					isActive = true;
				}
			}
			break;
			case 4:
			{
				isActive = true;
			}
			break;
		}

		return isActive;
	}

	/// <summary>
	/// Maps slots 1 to 4 to their icon sprite constants; any other index gives an empty name.
	/// </summary>
	string GetSpriteName(long a_Index)
	{
		string spriteName = string.Empty;

		switch (a_Index)
		{
			case 1:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_1;
				break;
			case 2:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_2;
				break;
			case 3:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_3;
				break;
			case 4:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_4;
				break;
		}

		return spriteName;
	}

	/// <summary>
	/// True for indexes 1 to 4 and false otherwise; the mask handler uses it.
	/// </summary>
	bool IsExistContents(long a_Index)
	{
		bool isExist = false;

		switch(a_Index)
		{
			case 1:
				isExist = true;
				break;
			case 2:
				isExist = true;
				break;
			case 3:
				isExist = true;
				break;
			case 4:
				isExist = true;
				break;
		}

		return isExist;
	}

	/// <summary>
	/// If the label and user command 91 exist, this writes the command's remaining time to the
	/// label every second until GetMyDuelOrder turns positive. It then refreshes slot 1's info
	/// label.
	/// </summary>
	IEnumerator OnUpdateDuelOrderTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				long userCommandUID = 91;
				UserCommand targetCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);

				if (targetCommand != null)
				{
					while (true)
					{
						long myOrder = CSPlayer.Instance.GetMyDuelOrder();

						if (myOrder > 0)
						{
							break;
						}
						else
						{
							label.text = targetCommand.GetRestTimeSTR();
						}

						yield return new WaitForSeconds(1);
					}
				}
			}
		}

		// This wait and refresh also run when the label or command is missing, so the slot's label
		// is still refreshed one second later.
		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_1_9_1_Label");
	}

	/// <summary>
	/// Same loop shape as the duel countdown, but it uses user command 181 and stops once
	/// IsMaxManToMaOrder reports true. Each tick's text goes through FirstNextSTR with ":" before
	/// it is shown.
	/// </summary>
	IEnumerator OnUpdateManToManOrderTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				long userCommandUID = 181;
				UserCommand targetCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);

				if (targetCommand != null)
				{
					while (true)
					{
						if (!CSPlayer.Instance.IsMaxManToMaOrder())
						{
							string value = targetCommand.GetRestTimeSTR();
							label.text = CSUtilManager.FirstNextSTR(value, ":");
						}
						else
						{
							break;
						}

						yield return new WaitForSeconds(1);
					}
				}
			}
		}

		yield return new WaitForSeconds(1);
		// The refresh names slot 1's info label, so Group_Info runs again and either shows the
		// order string or starts a new countdown.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_1_9_1_Label");
	}

	/// <summary>
	/// Counts down to the next midnight of the server-synced clock, then refreshes slot 2's label.
	/// For example, at 21:30:15 the target is 00:00 next day and the first text shows 2:29:45. The
	/// loop ends once the difference is zero or less.
	/// </summary>
	IEnumerator OnUpdatePDunTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				System.DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				// Building from year, month and day drops the time of day. AddDays then carries
				// over month and year ends, so 31 December rolls to 1 January.
				System.DateTime targetTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				targetTime = targetTime.AddDays(1);

				System.TimeSpan diff = targetTime - nowTime;

				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);
					
					yield return new WaitForSeconds(1);

					// The remaining time is recomputed from the synced clock each tick rather than
					// reduced by one second, so stalls or clock resyncs do not make the countdown
					// drift.
					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}

		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_2_9_1_Label");
	}

	/// <summary>
	/// Same midnight countdown as the private-dungeon one, but it ends by refreshing slot 3's
	/// label.
	/// </summary>
	IEnumerator OnUpdateDDunTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				System.DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				System.DateTime targetTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				targetTime = targetTime.AddDays(1);

				System.TimeSpan diff = targetTime - nowTime;

				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);
					
					yield return new WaitForSeconds(1);

					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}
		
		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_3_9_1_Label");
	}

	/// <summary>
	/// Counts down to the next start time among today's afternoon start, today's night start and
	/// tomorrow's afternoon start. Each is built as midnight plus a minute offset constant. When
	/// the countdown ends, it refreshes slot 4's label.
	/// </summary>
	IEnumerator OnUpdateFreewarimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				System.DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				System.DateTime afternoon = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				afternoon = afternoon.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_AFTERNOON_START_MIN);

				System.DateTime night = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				night = night.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_NIGHT_START_MIN);

				System.DateTime nextAfternoon = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				nextAfternoon = nextAfternoon.AddDays(1);
				nextAfternoon = nextAfternoon.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_AFTERNOON_START_MIN);

				// 끝 시간
				System.DateTime targetTime = nowTime;

				// 종료 조건
				System.TimeSpan span1 = afternoon - nowTime;
				// The first candidate still in the future wins, which relies on the afternoon
				// offset being earlier in the day than the night offset. For example, a time
				// between the two starts targets the night start, and a time after both targets
				// tomorrow's afternoon.
				if (span1.TotalMilliseconds > 0)
				{
					targetTime = afternoon;
				}
				else
				{
					System.TimeSpan span2 = night - nowTime;
					if (span2.TotalMilliseconds > 0)
					{
						targetTime = night;
					}
					else if ((nextAfternoon - nowTime).TotalMilliseconds > 0)
					{
						targetTime = nextAfternoon;
					}
				}

				System.TimeSpan diff = targetTime - nowTime;

				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);

					yield return new WaitForSeconds(1);

					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}

		yield return new WaitForSeconds(1);
		// Asks the g24_1 panel to recompute slot 4's info label, which checks the global entry
		// again.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_4_9_1_Label");
	}
}
