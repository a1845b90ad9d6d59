/*
 * Fills a small popup for one commander record. InitUIManager binds each named control to a
 * handler, and most handlers use a_KeyValue as the commander's key into the "CommanderTID" CSV
 * data to return a name, portrait, stat text or grade row. Each returned string is tagged by
 * a_ResultType as an image name, text or nothing. Each handler that reads table data returns an
 * empty string when the key is zero or less. Clicking the background closes the popup, and
 * enabling it positions the window.
 */
using System.Collections.Generic;

using DralaTec;
using SGDefine;

public class CSS4_4 : UIManager2
{
	protected override void OnDestroy()
	{
		// 컨트롤에서 제어할 팝업들을 관찰대상에서 제외시킨다.
		Release();
	}

	protected override void InitUIManager()
	{
		// Twelve controls are bound here. The three stat Name labels return fixed localized
		// strings, and the Window handler returns nothing. The rest read per-commander data.
		SpecialControlHandler.Add("s4_4_1_Window", new ProcessSpecialControlFn(Onxxx_s4_4_1_Window));
		SpecialControlHandler.Add("s4_4_1_0_BG", new ProcessSpecialControlFn(Onxxx_s4_4_1_0_BG));
		SpecialControlHandler.Add("s4_4_1_1_Name", new ProcessSpecialControlFn(Onxxx_s4_4_1_1_Name));
		SpecialControlHandler.Add("s4_4_1_2_Icon", new ProcessSpecialControlFn(Onxxx_s4_4_1_2_Icon));
		SpecialControlHandler.Add("s4_4_1_3_Mos", new ProcessSpecialControlFn(Onxxx_s4_4_1_3_Mos));
		SpecialControlHandler.Add("s4_4_1_4_1_1_Name", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_1_1_Name));
		SpecialControlHandler.Add("s4_4_1_4_1_2_Value", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_1_2_Value));
		SpecialControlHandler.Add("s4_4_1_4_2_1_Name", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_2_1_Name));
		SpecialControlHandler.Add("s4_4_1_4_2_2_Value", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_2_2_Value));
		SpecialControlHandler.Add("s4_4_1_4_3_1_Name", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_3_1_Name));
		SpecialControlHandler.Add("s4_4_1_4_3_2_Value", new ProcessSpecialControlFn(Onxxx_s4_4_1_4_3_2_Value));
		SpecialControlHandler.Add("s4_4_1_5_Grade", new ProcessSpecialControlFn(Onxxx_s4_4_1_5_Grade));

		InitButtonHandler();
	}

	/// <summary>
	/// Only forwards to the base class; unlike CSS4_5, no window resize follows each message.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	void InitButtonHandler()
	{
		// The second argument matches the name of OnClick_s4_4_0_BG below, so the two must be kept
		// in step when either is renamed.
		EventButtonAdder("s4_4_0_BG", "OnClick_s4_4_0_BG");
	}

	void OnClick_s4_4_0_BG()
	{
		// Closes this popup by passing its own GameObject name to the prefab manager.
		TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
	}

	//////////////////////////////////////////////////////////////////////////
	// Controller
	//
	/// s4_4_1_Window
	private string Onxxx_s4_4_1_Window(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The window control takes no data and always returns None with an empty string.
		a_ResultType = ScriptNameType.None;
		return string.Empty;
	}

	/// s4_4_1_0_BG
	private string Onxxx_s4_4_1_0_BG(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;

		string strFileName = string.Empty;

		// A key of zero or less leaves strFileName empty. Otherwise the commander's CMD_GRADE is
		// compared with GetCMDHighGrade: a grade strictly below it picks DEF_NAME_UI_1354, and an
		// equal or higher grade picks DEF_NAME_UI_1355. For example, with a high grade of 5, grade
		// 4 gets 1354 and grade 5 gets 1355.
		if (a_KeyValue > 0)
		{
			long lGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);

			if (lGrade < CSCMDBasicInfo.Instance.GetCMDHighGrade())
			{
				strFileName = CSReadOnly.DEF_NAME_UI_1354;
			}
			else
			{
				strFileName = CSReadOnly.DEF_NAME_UI_1355;
			}
		}

		return strFileName;
	}

	/// s4_4_1_1_Name
	private string Onxxx_s4_4_1_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strName = string.Empty;

		if (a_KeyValue > 0)
		{
			strName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_KeyValue);
		}

		return strName;
	}

	/// s4_4_1_2_Icon
	private string Onxxx_s4_4_1_2_Icon(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;

		string strFileName = string.Empty;

		if (a_KeyValue > 0)
		{
			// The portrait file name is taken straight from the CMD_PORTRAIT_FR column.
			strFileName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", a_KeyValue);
		}

		return strFileName;
	}

	/// s4_4_1_3_Mos
	private string Onxxx_s4_4_1_3_Mos(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;

		string strFileName = string.Empty;

		if (a_KeyValue > 0)
		{
			// This is a two-step lookup: CMD_CUR_TMOS is an id into the "Mos" table, whose
			// MOS_ICON column gives the image. An id of zero or less means no icon and an empty
			// name.
			long lMos = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", a_KeyValue);

			if (lMos > 0)
			{
				strFileName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", lMos);
			}
		}

		return strFileName;
	}

	/// s4_4_1_4_1_1_Name
	private string Onxxx_s4_4_1_4_1_1_Name(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		// This is a fixed label for the first stat row. The key is ignored, so it shows text even
		// when no commander is set.
		return CSUtils.GetLocalString("CSS4_4__1");
	}

	/// s4_4_1_4_2_1_Name
	private string Onxxx_s4_4_1_4_2_1_Name(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSS4_4__2");
	}

	/// s4_4_1_4_3_1_Name
	private string Onxxx_s4_4_1_4_3_1_Name(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSS4_4__3");
	}

	/// s4_4_1_4_1_2_Value
	private string Onxxx_s4_4_1_4_1_2_Value(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strValue = string.Empty;

		if (a_KeyValue > 0)
		{
			// The value is returned as raw CSV text with no number formatting; the CMD_INT and
			// CMD_WIL rows below follow the same pattern.
			strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_STR", a_KeyValue);
		}

		return strValue;
	}

	/// s4_4_1_4_2_2_Value
	private string Onxxx_s4_4_1_4_2_2_Value(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strValue = string.Empty;

		if (a_KeyValue > 0)
		{
			strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_INT", a_KeyValue);
		}

		return strValue;
	}

	/// s4_4_1_4_3_2_Value
	private string Onxxx_s4_4_1_4_3_2_Value(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strValue = string.Empty;

		if (a_KeyValue > 0)
		{
			strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_WIL", a_KeyValue);
		}

		return strValue;
	}

	/// s4_4_1_5_Grade
	private string Onxxx_s4_4_1_5_Grade(UnityEngine.GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			// The handler only acts on a GameObject that carries a UIGrid; without one, nothing
			// changes.
			UIGrid objGrid = a_GO.GetComponent<UIGrid>();
			if (objGrid != null)
			{
				// Existing grade sprites are removed first so that repeated refreshes don't pile
				// new sprites onto old ones.
				TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

				// lGrade is passed twice to SetGradeSprite, together with the commander's current
				// awakening.
				long lGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
				long lAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);

				// cellWidth is set before the sprites are added. repositionNow then makes the grid
				// lay them out again with that spacing.
				objGrid.cellWidth = 16f;

				TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, lGrade, lGrade, lAwakening,
					new UnityEngine.Vector2(20f, 20f), 12, -1f);
				objGrid.repositionNow = true;
			}
		}

		return string.Empty;
	}

	public void OnEnable()
	{
		// FindChild with a plain name searches only direct children, so s4_4_1_Window must sit
		// directly under this object. If it is missing, no positioning happens.
		UnityEngine.Transform trUI = gameObject.transform.FindChild("s4_4_1_Window");
		if (trUI != null)
		{
			TSingleton<CSUtilManager>.Instance.SetTooltipPosition(trUI);
		}
	}
}
