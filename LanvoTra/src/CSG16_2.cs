/*
 * Shows an info popup listing each distinct slot probability from the LuckyTempleSlot table. There
 * is one grid row per ratio, ordered from smallest to largest. Each row gets a rank icon and the
 * ratio formatted as a percentage. The window is closed through the exit button or the background.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public class CSG16_2 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g16_2_1_1_Title", Onxxx_g16_2_1_1_Title);
		SpecialControlHandler.Add("g16_2_1_3_0_0_Icon", Onxxx_g16_2_1_3_0_0_Icon);
		SpecialControlHandler.Add("g16_2_1_3_0_1_Label", Onxxx_g16_2_1_3_0_1_Label);
		InitButtonHandler();
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		// Adds one row per distinct ratio, with KeyValue i + 1. The icon and label handlers map
		// that back to index keyValue - 1 in the same sorted list.
		if (a_GridBuilder != null && a_GridBuilder.name == "g16_2_1_3_List")
		{
			a_GridBuilder.InitDataWithoutDelete(this);
			List<long> probabilityList = GetProbabilityList();
			for (int i = 0; i < probabilityList.Count; i++)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.KeyValue = i + 1;
				a_GridBuilder.AddData((long)i, sortingData);
			}
			a_GridBuilder.AddMakeTable(this);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g16_2_1_2_ExitBtn", "OnBackButton");
		// The background is wired to the same close action, so a click outside the panel also
		// closes it.
		EventButtonAdder("g16_2_0_BG", "OnBackButton");
	}

	private string Onxxx_g16_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG16_2__1");
		return result;
	}

	private string Onxxx_g16_2_1_3_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			result = GetProbabilityIcon(index);
		}
		return result;
	}

	private string Onxxx_g16_2_1_3_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0)
		{
			int index = (int)(keyValue - 1);
			List<long> probabilityList = GetProbabilityList();
			if (probabilityList.Count > index)
			{
				long num = probabilityList[index];
				// Divides the stored ratio by 100 and prints it with two decimals. For example,
				// 250 becomes "2.50" inside the localized text.
				float num2 = (float)num / 100f;
				result = CSUtils.GetLocalString("CSG16_2__2");
				result = string.Format(result, num2.ToString("0.00"));
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the same sorted distinct-ratio list as the wheel screen. Row index 0 is therefore the
	/// rarest ratio.
	/// </summary>
	private List<long> GetProbabilityList()
	{
		List<long> list = new List<long>();
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
		for (int i = 0; i < columnKeyList.Count; i++)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", columnKeyList[i]);
			if (!list.Contains(cSVIntData))
			{
				list.Add(cSVIntData);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// Maps the first four rows to fixed rank sprites. Index 4 or higher gets an empty sprite name.
	/// </summary>
	private string GetProbabilityIcon(int index)
	{
		string result = string.Empty;
		if (index == 0)
		{
			result = "Roulette_1018";
		}
		else if (index == 1)
		{
			result = "Roulette_1019";
		}
		else if (index == 2)
		{
			result = "Roulette_1020";
		}
		else if (index == 3)
		{
			result = "Roulette_1021";
		}
		return result;
	}

	public void InitUI()
	{
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g16_2", "g16_2_1_3_List");
	}
}
