/*
 * The quantity picker behind the "AmountUI" prefab. OnMsg2 keeps its key name as the per-unit
 * amount and its key value as the maximum count, matching the two numbers the controller passes to
 * UIValOpen. The slider's 0..1 value maps onto a count from 1 up to that maximum, and the amount
 * label is refreshed on each change. Confirm reports unit × count to the controller's OnMessage,
 * close and cancel shut the prefab, and OnUpdateConfirm hands the count to OnUpdateUI for the
 * repeated call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSAmountUI : UIManager2 {
	UISlider m_Slider;

	/// <summary>
	/// m_AmountOne is the per-unit amount; m_AmountValue is the chosen count and keeps its initial
	/// value until the slider first changes.
	/// </summary>
	long m_AmountOne = CSReadOnly.DEF_INIT_VALUE;
	long m_AmountValue = CSReadOnly.DEF_INIT_VALUE;

	long m_AmountMin = 1;
	long m_AmountMax = 1;

	protected override void OnDestroy() {
		Release();
	}
	
	protected override void InitUIManager() {
		SpecialControlHandler.Add("AmountUI_2_2_Title", Onxxx_AmountUI_2_2_Title);
		SpecialControlHandler.Add("AmountUI_3_2_2_1_Desc", Onxxx_AmountUI_3_2_2_1_Desc);
		SpecialControlHandler.Add("AmountUI_3_2_2_2_Slider", Onxxx_AmountUI_3_2_2_2_Slider);
		SpecialControlHandler.Add("AmountUI_3_2_2_2_4_Amount", Onxxx_AmountUI_3_2_2_2_4_Amount);
		SpecialControlHandler.Add("AmountUI_4_1_1_Name", Onxxx_AmountUI_4_1_1_Name);
		SpecialControlHandler.Add("AmountUI_4_2_1_Name", Onxxx_AmountUI_4_2_1_Name);
		InitButtonHandler();
	}
	
	protected void InitButtonHandler() {
		EventButtonAdder("AmountUI_2_1_Btn", "OnClick_AmountUI_2_1_Btn");
		EventButtonAdder("AmountUI_4_1_Btn", "OnClick_AmountUI_4_1_Btn");
		EventButtonAdder("AmountUI_4_2_Btn", "OnClick_AmountUI_4_2_Btn");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par) {
		// The values are stored before the base call, so anything that call refreshes already
		// reads the new unit and maximum.
		m_AmountOne = a_KeyName;
		m_AmountMax = a_KeyValue;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	void OnClick_AmountUI_2_1_Btn() {
		TSingleton<CSAmountController>.Instance.OnCloseUI();
	}

	// 확인 버튼.
	void OnClick_AmountUI_4_1_Btn() {
		// Sends the total, for example 300 × 3 = 900. Only the consumption message follows, and
		// this handler does not close the UI.
		TSingleton<CSAmountController>.Instance.OnMessage(m_AmountOne * m_AmountValue);
	}

	// 취소 버튼.
	void OnClick_AmountUI_4_2_Btn() {
		TSingleton<CSAmountController>.Instance.OnCloseUI();
	}

	string Onxxx_AmountUI_2_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;
		
		return "수량";
	}

	string Onxxx_AmountUI_3_2_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return "수량";
	}

	string Onxxx_AmountUI_3_2_2_2_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		// The slider is cached and wired only on the first refresh. Later refreshes skip this
		// block, so OnUpdateAmount is never registered twice and the position is not reset again.
		if (m_Slider == null) {
			m_Slider = a_GO.GetComponent<UISlider>();
			if (m_Slider != null) {
				m_Slider.value = 0f;		// <!-- 처음 넘어갈 때는 최소로.
				EventDelegate.Add(m_Slider.onChange, OnUpdateAmount);
			}
		}

		return string.Empty;
	}

	string Onxxx_AmountUI_3_2_2_2_4_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		// N0 groups thousands, so 1234 shows as "1,234개".
		return string.Format("{0:N0}개", m_AmountValue);
	}

	string Onxxx_AmountUI_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return "확인";
	}

	string Onxxx_AmountUI_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;
		
		return "취소";
	}
	
	void OnUpdateAmount() {
		// The product is truncated, then raised to at least 1. With a maximum of 5, a value of 0.5
		// gives 2, 0 gives 1 and 1 gives 5. Only the amount label is then refreshed through
		// uimainroot.
		m_AmountValue = (long)(m_Slider.value * m_AmountMax);

		if (m_AmountValue < m_AmountMin) {
			m_AmountValue = m_AmountMin;
		}
		
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_AmountOne, m_AmountMax, "AmountUI_3_2_2_2_4_Amount");
	}

	public void OnUpdateConfirm() {
		TSingleton<CSAmountController>.Instance.OnUpdateUI(m_AmountValue);
	}
}
