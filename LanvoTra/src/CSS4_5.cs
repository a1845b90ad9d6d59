/*
 * Fills an item detail popup and sizes it to fit its description. InitUIManager binds each named
 * control to a handler that uses a_KeyValue as the item's id and returns a name, icon, rarity,
 * ability line or bonus-effect text, tagged by a_ResultType. Keys of zero or less give empty
 * results. The four bonus-effect rows share one name helper and one value helper, told apart by an
 * index from 1 to 4. After every message, OnUpdateWindowPosition grows the background to fit the
 * description and repositions the popup.
 */
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;

public class CSS4_5 : UIManager2
{
	/// <summary>
	/// This is the background height with no description; OnUpdateWindowPosition adds the
	/// description's measured height to it.
	/// </summary>
	private int m_SpriteH = 280;

	protected override void OnDestroy()
	{
		// 컨트롤에서 제어할 팝업들을 관찰대상에서 제외시킨다.
		Release();
	}

	protected override void InitUIManager()
	{
		// Seventeen controls are bound in total. The eight bonus-effect controls map to four name
		// wrappers and four value wrappers.
		SpecialControlHandler.Add("s4_5_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_s4_5_1_1_1_Name));

		SpecialControlHandler.Add("s4_5_1_2_1_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_1_1_Icon));
		SpecialControlHandler.Add("s4_5_1_2_1_1_1_Rarity", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_1_1_1_Rarity));
		SpecialControlHandler.Add("s4_5_1_2_1_2_Grid", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_1_2_Grid));
		SpecialControlHandler.Add("s4_5_1_2_2_1_Type", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_2_1_Type));
		SpecialControlHandler.Add("s4_5_1_2_2_2_Rarity", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_2_2_Rarity));
		SpecialControlHandler.Add("s4_5_1_2_3_1_Ability", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_3_1_Ability));
		SpecialControlHandler.Add("s4_5_1_2_3_2_Ability", new ProcessSpecialControlFn(Onxxx_s4_5_1_2_3_2_Ability));

		SpecialControlHandler.Add("s4_5_1_3_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_1_1_Name));
		SpecialControlHandler.Add("s4_5_1_3_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_2_1_Name));
		SpecialControlHandler.Add("s4_5_1_3_1_3_1_Name", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_3_1_Name));
		SpecialControlHandler.Add("s4_5_1_3_1_4_1_Name", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_4_1_Name));
		SpecialControlHandler.Add("s4_5_1_3_1_1_2_Value", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_1_2_Value));
		SpecialControlHandler.Add("s4_5_1_3_1_2_2_Value", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_2_2_Value));
		SpecialControlHandler.Add("s4_5_1_3_1_3_2_Value", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_3_2_Value));
		SpecialControlHandler.Add("s4_5_1_3_1_4_2_Value", new ProcessSpecialControlFn(Onxxx_s4_5_1_3_1_4_2_Value));

		SpecialControlHandler.Add("s4_5_1_4_Desc", new ProcessSpecialControlFn(Onxxx_s4_5_1_4_Desc));

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("s4_5_0_BG", "OnClick_s4_5_0_BG");
	}

	void OnClick_s4_5_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// The resize runs after the base handling on every message, because the background height
		// is taken from the description's bounds at that moment.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		// 팝업 사이즈 조정.
		OnUpdateWindowPosition();
	}

	//////////////////////////////////////////////////////////////////////////
	// Controller
	//
	/// s4_5_1_1_1_Name
	private string Onxxx_s4_5_1_1_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string strLocalName = string.Empty;

		if (a_KeyValue > 0)
		{
			strLocalName = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);
		}

		return strLocalName;
	}

	/// s4_5_1_2_1_1_Icon
	private string Onxxx_s4_5_1_2_1_1_Icon(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;

		string strFileName = string.Empty;

		if (a_KeyValue > 0)
		{
			strFileName = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
		}

		return strFileName;
	}

	/// s4_5_1_2_1_1_1_Rarity
	private string Onxxx_s4_5_1_2_1_1_1_Rarity(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;

		string strFileName = string.Empty;

		if (a_KeyValue > 0)
		{
			strFileName = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
		}

		return strFileName;
	}

	/// s4_5_1_2_1_2_Grid
	private string Onxxx_s4_5_1_2_1_2_Grid(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			// This is the same rebuild as the commander grade row, but with 12-wide cells and
			// 16x16 sprites. The grade comes from GetItemCurrGrade and is passed twice along with
			// the item's awakening.
			UIGrid objGrid = a_GO.GetComponent<UIGrid>();
			if (objGrid != null)
			{
				// Old grade sprites are cleared first so that a refresh replaces them instead of
				// adding to them.
				TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

				long lGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_KeyValue);
				long lAwakening = CSItemBasicInfo.Instance.GetItemAwakening(a_KeyValue);

				objGrid.cellWidth = 12f;

				TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, lGrade, lGrade, lAwakening,
					new UnityEngine.Vector2(16f, 16f), 12, -1f);
				objGrid.repositionNow = true;
			}
		}

		return string.Empty;
	}

	/// s4_5_1_2_2_1_Type
	private string Onxxx_s4_5_1_2_2_1_Type(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strName = string.Empty;

		if (a_KeyValue > 0)
		{
			strName = CSItemBasicInfo.Instance.GetItemStrTypeNameUID(a_KeyValue);
		}

		return strName;
	}

	/// s4_5_1_2_2_2_Rarity
	private string Onxxx_s4_5_1_2_2_2_Rarity(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strRarity = string.Empty;
		if (a_KeyValue > 0)
		{
			strRarity = CSItemBasicInfo.Instance.GetItemStrRarityStringUID(a_KeyValue);
		}

		return strRarity;
	}

	/// s4_5_1_2_3_1_Ability
	private string Onxxx_s4_5_1_2_3_1_Ability(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strLocalName = string.Empty;

		if (a_KeyValue > 0)
		{
			string strKorName;
			string strLocalName2;
			// Both ability rows fetch the same name and value pairs. This row uses the first out
			// values (strKorName, strKorValue), while s4_5_1_2_3_2 uses the second ones
			// (strLocalName2, strLocalValue).
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out strKorName, out strLocalName2);
			string strKorValue;
			string strLocalValue;
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, 0, out strKorValue, out strLocalValue);

			// Text is built only when the name is non-empty; for example, name "ATK" with value
			// "120" gives "ATK : 120". An empty name leaves the row blank even if a value exists.
			if (!string.IsNullOrEmpty(strKorName))
			{
				strLocalName = strKorName + " : " + strKorValue;
			}
		}

		return strLocalName;
	}

	/// s4_5_1_2_3_2_Ability
	private string Onxxx_s4_5_1_2_3_2_Ability(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strLocalName = string.Empty;

		if (a_KeyValue > 0)
		{
			string strKorName;
			string strLocalName2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out strKorName, out strLocalName2);
			string strKorValue;
			string strLocalValue;
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, 0, out strKorValue, out strLocalValue);

			// The check is on strLocalName2, not strKorName, so this row can be blank while the
			// other ability row shows text, or the reverse.
			if (!string.IsNullOrEmpty(strLocalName2))
			{
				strLocalName = strLocalName2 + " : " + strLocalValue;
			}
		}

		return strLocalName;
	}

	/// s4_5_1_3_1_1_1_Name
	private string Onxxx_s4_5_1_3_1_1_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Index 1 selects the first bonus effect; the other three wrappers pass 2, 3 and 4.
		return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_2_1_Name
	private string Onxxx_s4_5_1_3_1_2_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_3_1_Name
	private string Onxxx_s4_5_1_3_1_3_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_4_1_Name
	private string Onxxx_s4_5_1_3_1_4_1_Name(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Name(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_x_Name group
	private string Onxxx_s4_5_1_3_1_Group_Name(UnityEngine.GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strLocalName = string.Empty;

		if (a_KeyValue > 0)
		{
			// If no item is found for this id, the name stays empty.
			ItemComponent objITEM = CSPlayer.Instance.GetItemByUID(a_KeyValue);

			if (objITEM != null)
			{
				// A row whose index has no bonus effect stays blank. A found name gets " :"
				// appended, so "Attack" becomes "Attack :", while an empty name gets no colon.
				if (CSItemBasicInfo.Instance.IsItemPlusEffect(objITEM, a_Index) == true)
				{
					strLocalName = CSItemBasicInfo.Instance.GetItemPlusEffectName(objITEM, a_Index);
					if (string.IsNullOrEmpty(strLocalName) == false)
						strLocalName += " :";
				}
			}
		}

		return strLocalName;
	}

	/// s4_5_1_3_1_1_2_Value
	private string Onxxx_s4_5_1_3_1_1_2_Value(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The index here must match the one used by the corresponding name row, so that the name
		// and the value describe the same effect.
		return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_2_2_Value
	private string Onxxx_s4_5_1_3_1_2_2_Value(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_3_2_Value
	private string Onxxx_s4_5_1_3_1_3_2_Value(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_4_2_Value
	private string Onxxx_s4_5_1_3_1_4_2_Value(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_s4_5_1_3_1_Group_Value(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// s4_5_1_3_1_x_Value group
	private string Onxxx_s4_5_1_3_1_Group_Value(UnityEngine.GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;

		string strLocalName = string.Empty;

		if (a_KeyValue > 0)
		{
			ItemComponent objITEM = CSPlayer.Instance.GetItemByUID(a_KeyValue);

			if (objITEM != null)
			{
				if (CSItemBasicInfo.Instance.IsItemPlusEffect(objITEM, a_Index) == true)
				{
					long lPlus;
					// lPlus is read from the item with GetData and passed to the amount lookup
					// together with the row index.
					objITEM.GetData(6, out lPlus);
					float fValue = (float)CSItemBasicInfo.Instance.GetItemPlusEffectAmount(objITEM, lPlus, a_Index);
					// An amount of zero or less leaves the row blank, so a value row can be empty
					// while its name row still shows text.
					if (fValue > 0f)
					{
						string variableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(objITEM, a_Index);
						// The raw amount is converted through GetItemAbilityValue using the
						// effect's variable name; the same name decides whether a percent sign is
						// added below.
						fValue = CSItemBasicInfo.Instance.GetItemAbilityValue(variableName, fValue);

						// The "#,0.0" format gives one decimal with digit grouping. For example,
						// 1234.56 becomes "1,234.6" under a culture that groups with commas, and 5
						// becomes "5.0".
						strLocalName = fValue.ToString("#,0.0");
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(variableName))
						{
							strLocalName += "%";
						}
					}
				}
			}
		}

		return strLocalName;
	}

	/// s4_5_1_4_Desc
	private string Onxxx_s4_5_1_4_Desc(UnityEngine.GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			// Unlike the other handlers, this one writes the label itself and returns None with an
			// empty string. A longer description makes the bounds measured in
			// OnUpdateWindowPosition larger.
			UILabel objLabel = a_GO.GetComponent<UILabel>();
			if (objLabel != null)
			{
				objLabel.text = CSItemBasicInfo.Instance.GetItemDesc(a_KeyValue);
			}
		}

		return string.Empty;
	}
	//////////////////////////////////////////////////////////////////////////	

	/// <summary>
	/// 팝업 배경 스프라이트, Pos등을 조정한다.
	/// </summary>
	private void OnUpdateWindowPosition()
	{
		// Each lookup is null-checked. A missing background, sprite or description object skips
		// the resize, but the popup is still positioned below.
		UnityEngine.Transform objBG = GetUIGameObject("s4_5_1_0_BG");
		if (objBG != null)
		{
			UISprite sprite = objBG.GetComponent<UISprite>();
			if (sprite != null)
			{
				UnityEngine.Transform objDesc = GetUIGameObject("s4_5_1_4_Desc");
				if (objDesc != null)
				{
					// CalculateRelativeWidgetBounds measures the widgets under objDesc relative to
					// objDesc itself; false leaves inactive children out.
					UnityEngine.Bounds descBounds = NGUIMath.CalculateRelativeWidgetBounds(objDesc, false);

					// The new height is the base plus the description height, truncated to int.
					// With m_SpriteH at 280 and a description 64.7 tall, the sprite becomes 344.
					sprite.height = m_SpriteH + (int)descBounds.size.y;
				}
			}
		}

		// Tooltip positioning uses s4_5_1_UI and runs even when the resize above was skipped.
		UnityEngine.Transform objUI = GetUIGameObject("s4_5_1_UI");
		if (objUI != null)
		{
			TSingleton<CSUtilManager>.Instance.SetTooltipPosition(objUI);
		}
	}
}
