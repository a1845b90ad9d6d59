//
// 인벤토리 판매 창 
//
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인벤토리 판매 창 
/// </summary>
public class CSG4_12 : UIManager2
{
	#region function
	/// <summary>
	/// Delegates teardown to Release when Unity destroys this object.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Registers a text callback for each named control, then wires the two buttons. Each callback
	/// reads g4_1's mode only when it is called, so the text follows whatever mode that window
	/// holds at that moment.
	/// </summary>
	protected override void InitUIManager()
	{
		// Special Control
		SpecialControlHandler.Add("g4_12_1_1_1_Title", Onxxx_g4_12_1_1_1_Title);
		SpecialControlHandler.Add("g4_12_2_1_1_Confirm", Onxxx_g4_12_2_1_1_Confirm);
		SpecialControlHandler.Add("g4_12_2_1_2_Desc", Onxxx_g4_12_2_1_2_Desc);
		SpecialControlHandler.Add("g4_12_3_1_1_Name", Onxxx_g4_12_3_1_1_Name);
		SpecialControlHandler.Add("g4_12_3_2_1_Name", Onxxx_g4_12_3_2_1_Name);

		InitButtonHandler();
	}
	protected void InitButtonHandler()
	{
		// The second argument matches a handler method name in this class, so keep the two in step
		// when renaming either handler.
		EventButtonAdder_ParamGameObject("g4_12_3_1_RegisterBtn", "OnClick_g4_12_3_1_RegisterBtn");
		EventButtonAdder_ParamGameObject("g4_12_3_2_CancelBtn", "OnClick_g4_12_3_2_CancelBtn");
	}

	#region Sell Confirm Event
	/// <summary>
	/// Forwards the confirmation to the window that matches the current inventory mode, then closes
	/// this popup.
	/// </summary>
	void OnClick_g4_12_3_1_RegisterBtn(GameObject a_GO)
	{
		UIManager2 prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
		if(null != prefabUIManager)
		{
			// Casts g4_1's manager to CSG4_1. The mode it holds picks whether g4_7, g4_8 or g4_19
			// receives OnSendPacketConfirm.
			CSEnum.INVENTORY.WINDOW_TYPE type = ((CSG4_1)prefabUIManager).InventoryType;
			switch (type)
			{
			case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
				UIManager2 g4_7_prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_7");
				if (null != g4_7_prefabUIManager)
				{
					((CSG4_7)g4_7_prefabUIManager).OnSendPacketConfirm();
				}
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
				UIManager2 g4_8_prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_8");
				if (null != g4_8_prefabUIManager)
				{
					((CSG4_8)g4_8_prefabUIManager).OnSendPacketConfirm();
				}
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
				UIManager2 g4_19_prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_19");
				if (null != g4_19_prefabUIManager)
				{
					((CSG4_19)g4_19_prefabUIManager).OnSendPacketConfirm();
				}
				break;
			}
		}

		// This runs even if no confirm was sent. If g4_1 is absent, the mode matches no case, or
		// the target window is not found, the popup still closes and nothing is sent.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// Cancel only closes the popup and forwards nothing.
	/// </summary>
	void OnClick_g4_12_3_2_CancelBtn(GameObject a_GO)
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
	#endregion
	#region special control
	/// <summary>
	/// Picks the title text from g4_1's mode. ANALYZE and JEWEL_DECOMP share the same string key.
	/// </summary>
	string Onxxx_g4_12_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName ;
		string strMessage = string.Empty;

		UIManager2 prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
		if(null != prefabUIManager)
		{
			CSEnum.INVENTORY.WINDOW_TYPE type = ((CSG4_1)prefabUIManager).InventoryType;
			switch (type)
			{
			case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
				strMessage = CSUtils.GetLocalString("CSG4_12__1");
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
				strMessage = CSUtils.GetLocalString("CSG4_12__2");
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
				strMessage = CSUtils.GetLocalString("CSG4_12__2");
				break;
			}
		}
		// Returns an empty string when g4_1 is not found or its mode matches no case.
		return strMessage ;
	}

	/// <summary>
	/// Uses the same mode lookup as the title to choose the confirm text. ANALYZE and JEWEL_DECOMP
	/// again share one key, and the result is empty if g4_1 is missing.
	/// </summary>
	string Onxxx_g4_12_2_1_1_Confirm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strMessage = string.Empty;

		UIManager2 prefabUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
		if(null != prefabUIManager)
		{
			CSEnum.INVENTORY.WINDOW_TYPE type = ((CSG4_1)prefabUIManager).InventoryType;
			switch (type)
			{
			case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
				strMessage = CSUtils.GetLocalString("CSG4_12__3");
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
				strMessage = CSUtils.GetLocalString("CSG4_12__4");
				break;

			case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
				strMessage = CSUtils.GetLocalString("CSG4_12__4");
				break;
			}
		}
		return strMessage;
	}

	/// <summary>
	/// Returns fixed description text, the same in every mode.
	/// </summary>
	string Onxxx_g4_12_2_1_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_12__5");
	}

	/// <summary>
	/// Returns fixed text for this name control, independent of g4_1's mode.
	/// </summary>
	string Onxxx_g4_12_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_12__6");
	}

	/// <summary>
	/// Returns fixed text for the second name control, also independent of mode.
	/// </summary>
	string Onxxx_g4_12_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName ;
		return CSUtils.GetLocalString("CSG4_12__7");
	}
	#endregion//special control

	#endregion//function
}
