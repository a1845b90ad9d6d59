/*
 * A chat channel picker popup. The three group buttons carry WHISPER, GUILD or NORMAL as an int
 * parameter. A tap switches the chat input type and closes the popup when the chat manager allows
 * output of that type; otherwise it goes to OnUpdateOutputConditionUI. The whisper button posts a
 * local string to ALL output, prefills the s1_1 input with another local string and closes. A
 * background tap just closes. The label handlers fill in the names, and the whisper label shows
 * the current whisper target when there is one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS1_9 : UIManager2 {
	protected override void OnDestroy() {
		Release();
	}
	
	protected override void InitUIManager() {
		SpecialControlHandler.Add("s1_9_1_1_0_TypeBtn", s1_9_1_1_0_TypeBtn);
		SpecialControlHandler.Add("s1_9_1_1_0_0_Label", s1_9_1_1_0_0_Label);
		SpecialControlHandler.Add("s1_9_1_1_1_0_Label", s1_9_1_1_1_0_Label);
		SpecialControlHandler.Add("s1_9_1_1_2_0_Label", s1_9_1_1_2_0_Label);
		SpecialControlHandler.Add("s1_9_1_1_3_0_Label", s1_9_1_1_3_0_Label);
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par) {
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	protected void InitButtonHandler() {
		EventButtonAdder("s1_9_0_BG", "OnClick_s1_9_0_BG");
		// The parameter is cast to OUTPUT_TYPE for the check and to INPUT_TYPE for the switch.
		// Both enums are therefore read by the same number.
		EventButtonAdder("s1_9_1_1_0_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.INPUT_TYPE.WHISPER);
		EventButtonAdder("s1_9_1_1_2_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.INPUT_TYPE.GUILD);
		EventButtonAdder("s1_9_1_1_3_TypeBtn", "OnClick_s1_9_1_1_GroupBtn", (int)CSEnum.CHAT.INPUT_TYPE.NORMAL);
		EventButtonAdder("s1_9_1_1_1_TypeBtn", "OnClick_WhisperBtn");
	}

	void OnClick_s1_9_0_BG(GameObject a_GO) {
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	// 그룹 버튼
	void OnClick_s1_9_1_1_GroupBtn(int a_Param, GameObject a_GO) {
		// Only an allowed type changes the input and closes the popup. A refused type leaves the
		// popup open.
		if (CSChatManager.Instance.IsUpdateChattingOutputUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param)) {
			CSChatManager.Instance.OnUpdateInputUI((CSEnum.CHAT.INPUT_TYPE)a_Param);
			TSingleton<UIPrefabManager>.Instance.UIDelete(name);
		} else {
			OnUpdateOutputConditionUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param);
		}
	}

	void OnClick_WhisperBtn() {
		string sMessage = CSUtils.GetLocalString("CSS1_9__2");

		CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.ALL, sMessage, LanvoTra.AccountUserGrade.Com_None, false, true);

		// An explicit cast throws InvalidCastException if the manager registered as s1_1 is not a
		// CSS1_1. A missing manager yields null and skips the prefill.
		CSS1_1 aS1_1 = (CSS1_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_1");
		if (aS1_1 != null) {
			UIInput uiInput = aS1_1.GetInput();
			if (uiInput) {
				uiInput.value = CSUtils.GetLocalString("CSS1_9__3");
				uiInput.isSelected = true;
				uiInput.cursorPosition = uiInput.value.Length;
				uiInput.selectionEnd = uiInput.value.Length;
				uiInput.selectionStart = uiInput.value.Length;
				// The selection collapses onto the end of the text, so nothing is selected and
				// typing continues after the prefilled string.
				uiInput.selectionStart = uiInput.selectionEnd;
				uiInput.cursorPosition = uiInput.selectionEnd;
			}
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	/// <summary>
	/// The button is set with 1f and true when the key value is WHISPER or a whisper target name
	/// exists, otherwise with 0f and false.
	/// </summary>
	string s1_9_1_1_0_TypeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		if ((CSEnum.CHAT.INPUT_TYPE)a_KeyValue == CSEnum.CHAT.INPUT_TYPE.WHISPER) {
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
		} else if (!string.IsNullOrEmpty(CSChatManager.Instance.WhisperUserName)) {
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
		} else {
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
		}

		return string.Empty;
	}

	string s1_9_1_1_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// Both of the first two branches show the target name. The input-type name is used only
		// when no target is set.
		if ((CSEnum.CHAT.INPUT_TYPE)a_KeyValue == CSEnum.CHAT.INPUT_TYPE.WHISPER) {
			sResult = CSChatManager.Instance.WhisperUserName;
		} else if (!string.IsNullOrEmpty(CSChatManager.Instance.WhisperUserName)) {
			sResult = CSChatManager.Instance.WhisperUserName;
		} else {
			sResult = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.WHISPER);
		}
		
		return sResult;
	}

	string s1_9_1_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;
		string sResult = string.Empty;
		sResult = CSUtils.GetLocalString("CSS1_9__1");

		return sResult;
	}

	/// <summary>
	/// A guild ID above zero passes true with sprite Chatting_1008, otherwise false with the same
	/// sprite.
	/// </summary>
	string s1_9_1_1_2_TypeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		long dwGuildID = CSPlayer.Instance.Get_GuildID_Me();
		if (dwGuildID > 0) {
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Chatting_1008", true);
		} else {
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Chatting_1008", false);
		}
		
		return string.Empty;
	}

	string s1_9_1_1_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.GUILD);
	}

	string s1_9_1_1_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE.NORMAL);
	}

	/// <summary>
	/// Only GUILD raises GSYS_CHAT_ERROR. DEFAULT and every other refused type return silently.
	/// </summary>
	void OnUpdateOutputConditionUI(CSEnum.CHAT.OUTPUT_TYPE a_Type) {
		switch (a_Type) {
		case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
			break;
		case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
			MsgSystem2.Instance.OnMessage("GSYS_CHAT_ERROR", 0, 0, null, null, null);
			break;
		default:
			break;
		}
	}
}
