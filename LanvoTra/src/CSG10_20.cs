/*
 * Shows up to two stages that follow a given nation and lets the player pick one. InitUI stores
 * the current nation TID and a mode type, then asks UIPrefabManager to update the g10_20_2_2_Grid
 * grid. UpdateGridControls handles that grid: it takes the next-nation list, moves the entry whose
 * NET_REQ_RECOMMEND equals mNationTID to the front, and adds at most two rows keyed by nation TID.
 * The handlers registered in InitUIManager read keyValue as a nation TID and compare its recommend
 * value with mNationTID to choose text, sprites and visibility. A row's button either selects a
 * troop and moves to the lobby (type 1) or messages g10_1 and closes this screen (type 2).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LanvoTra;

public class CSG10_20 : UIManager2
{
    /// <summary>
    /// Set only by InitUI; the row handlers compare each row's NET_REQ_RECOMMEND value against it,
    /// and a match marks that row as the recommended one.
    /// </summary>
    private long mNationTID;
    /// <summary>
    /// Stays 0 until InitUI runs, and InitUI defaults it to 1; the click handler acts only on 1 or
    /// 2, so any other value makes row clicks do nothing.
    /// </summary>
    private long mType = 0;

	public CSG10_20(){}
	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}
	protected override void InitUIManager()
	{
		base.InitUIManager();
		// Handlers are found by control name, not by method name, and several keys point to
		// methods with different numbering (for example the 0_3_1_Icon control uses the 0_1_Icon
		// method). Renaming a control therefore means changing the key string here.
		SpecialControlHandler.Add("g10_20_1_1_Title", Onxxx_g10_20_1_1_Title);
        SpecialControlHandler.Add("g10_20_2_2_0_1_Title", Onxxx_g10_20_2_2_0_1_Title);
        SpecialControlHandler.Add("g10_20_2_2_0_2_Label", Onxxx_g10_20_2_2_0_2_Label);
        SpecialControlHandler.Add("g10_20_2_2_0_3_1_Icon", Onxxx_g10_20_2_2_0_1_Icon);        
        SpecialControlHandler.Add("g10_20_2_2_0_4_Recommend", Onxxx_g10_20_2_2_0_7_Recommend);
        SpecialControlHandler.Add("g10_20_2_2_0_4_1_Label", Onxxx_g10_20_2_2_0_7_1_Label);
        SpecialControlHandler.Add("g10_20_2_2_0_5_0_DifficultyIcon", Onxxx_g10_20_2_2_0_5_0_DifficultyIcon);
        SpecialControlHandler.Add("g10_20_2_2_0_5_1_Label", Onxxx_g10_20_2_2_0_5_1_Label);
        SpecialControlHandler.Add("g10_20_2_2_0_6_0_Label", Onxxx_g10_20_2_2_0_6_0_Label);
        SpecialControlHandler.Add("g10_20_2_2_0_7_0_Label", Onxxx_g10_20_2_2_0_7_0_Label);
        SpecialControlHandler.Add("g10_20_2_2_0_7_3_Label", Onxxx_g10_20_2_2_0_7_3_Label);

        InitButtonHandler();
        InitToggleHandler();

    }
    protected void InitButtonHandler()
    {
        EventButtonAdder("g10_20_1_2_ExitBtn", "OnBackButton");
        // The button passes its own GameObject, and the click handler reads a UIContents component
        // from it to get the row's nation TID. Without that component the click is ignored.
        EventButtonAdder_ParamGameObject("g10_20_2_2_0_6_Btn", "OnClick_g10_20_2_2_0_0_BG");

    }
    protected void InitToggleHandler()
    {

    }

    /// <summary>
    /// The grid name is checked first, so a call for any other grid does nothing here.
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
    {
        if (uigo.name == "g10_20_2_2_Grid")
        {
            gridBuilder.InitDataWithoutDelete(this);
       
            // The list is used without a null check, so GetNextNationList must return a list, even
            // if it is empty.
            List<long> nationTIDList = TSingleton<CSUtilManager>.Instance.GetNextNationList(mNationTID);

            // 추천 스테이지 첫번째로 보여줌
            long nationTID = 0;
            // Linear search for the first next nation whose NET_REQ_RECOMMEND equals the current
            // nation; break keeps only the first match.
            for (int i = 0; i < nationTIDList.Count; i++)
            {
                long recommendTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", nationTIDList[i]);
                if (mNationTID == recommendTID)
                {
                    nationTID = nationTIDList[i];
                    break;
                }
            }
            // Example: list [101, 102, 103] with mNationTID 100, where 103 has NET_REQ_RECOMMEND
            // 100, becomes [103, 101, 102]. With no match nationTID stays 0 and the order is left
            // as returned.
            if (nationTID > 0)
            {
                nationTIDList.Remove(nationTID);
                nationTIDList.Insert(0, nationTID);
            }

            // Caps the rows at two. After the reorder above, rows 103 and 101 are added; a
            // one-item list gives one row and an empty list gives none.
            int count = Mathf.Min(nationTIDList.Count, 2);
            for (int i = 0; i < count; i++)
            {
                LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                data.KeyValue = nationTIDList[i];

                // The loop index is passed as the row's position, so the recommended nation, when
                // found, takes position 0.
                gridBuilder.AddData(i, data);
            }

            // repositionNow asks NGUI's UIGrid to lay out its children again, so the rows are
            // arranged after the table is built.
            gridBuilder.AddMakeTable(this, false);
            UIGrid gridComponent = gridBuilder.GetComponent<UIGrid>();
            if (gridComponent != null)
            {
                gridComponent.repositionNow = true;
            }
        }
    }

    /// <summary>
    /// Returns the group's nations whose NAT_MODE_CLASS is 0, in lookup order. A GID of zero or
    /// less, or a null lookup, gives an empty list, never null.
    /// </summary>
    private List<long> GetNationTIDList(long a_NationGID)
    {
        List<long> nationTIDList = new List<long>();

        if (a_NationGID > 0)
        {
            List<long> list = TSingleton<CSDicDataManager>.Instance.GetNationTIDListByGID(a_NationGID);
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    long nationTID = list[i];

                    long NAT_MODE_CLASS = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationTID);
                    if (NAT_MODE_CLASS == 0)
                    {
                        nationTIDList.Add(nationTID);
                    }
                }
            }
        }

        return nationTIDList;
    }
    
    
    /// <summary>
    /// The row's nation TID comes from UIContents on the clicked button, and mType decides the
    /// action.
    /// </summary>
    void OnClick_g10_20_2_2_0_0_BG(GameObject a_GO)
	{
        UIContents contents = a_GO.GetComponent<UIContents>();
		if (contents != null)
		{
            long nationTID = contents.GetKeyValue();

            if(mType == 1)
            {
                // Uses the troops of player info 0 for that nation. With a null or empty list
                // nothing happens and the screen stays open.
                List<long> troopsTIDList = CSPlayer.Instance.GetPlayerInfo(0).GetTrooposList(nationTID);
                if (troopsTIDList != null && troopsTIDList.Count > 0)
                {
                    // The flag and the first troop's TID are both set on CSUtilManager before
                    // ChangeScene is called.
                    TSingleton<CSUtilManager>.Instance.IsSelectNextTroop = true;
                    TSingleton<CSUtilManager>.Instance.SelectedNextTroopTID = troopsTIDList[0];                    
                    TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
                }
            }
            else if(mType == 2)
            {
                // Sends the chosen nation TID to the g10_1 UI as an update message, then deletes
                // this UI by its GameObject name.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, nationTID, "g10_1");
                TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
            }            
		}
	}

    string Onxxx_g10_20_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_20__5");
	}
    /// <summary>
    /// Image name is the nation's NAT_MAP_BG value with "_A" appended, e.g. "Map01" becomes
    /// "Map01_A"; a key of zero or less gives an empty name.
    /// </summary>
    string Onxxx_g10_20_2_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if(keyValue > 0)
        {
           result = CSVDataParser.Instance.GetCSVData("Nation", "NAT_MAP_BG", keyValue);
            result = result + "_A";
       }

        return result;
    }

	/// <summary>
	/// The map number is read from the Nation row at NAT_INDEX + 1, not at keyValue; e.g. NAT_INDEX
	/// 4 reads row 5. A map number of zero or less leaves the text empty.
	/// </summary>
	string Onxxx_g10_20_2_2_0_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (keyValue > 0)
		{
			long NAT_INDEX = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
			long NATG_NUM = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", NAT_INDEX + 1);

			if (NATG_NUM > 0)
			{
				result = NATG_NUM.ToString() + CSUtils.GetLocalString("CSG10_3__4");
			}
		}

		return result;
	}

	/// <summary>
	/// Puts each character of the parts string on its own line with no trailing newline, so "ABC"
	/// becomes "A\nB\nC". A key of zero or less gives an empty string.
	/// </summary>
	string Onxxx_g10_20_2_2_0_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        if (keyValue > 0)
		{
			string parts = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);
			char[] charArray = parts.ToCharArray();

			for (int i = 0; i < charArray.Length; ++i)
			{
                result.Append(charArray[i]);
				if (charArray.Length != i + 1)
				{
                    result.Append("\n");
				}
			}
		}

		return result.ToString();
	}

	/// <summary>
	/// Image DEF_NAME_UI_1204 is the default; DEF_NAME_UI_1201 is used only when the player's
	/// nation exists and its variable 303 equals 1.
	/// </summary>
	string Onxxx_g10_20_2_2_0_5_0_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string result = CSReadOnly.DEF_NAME_UI_1204;

		if (keyValue > 0)
		{
			LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if (nation != null)
			{
				long var = nation.GetVarValue(303);
				if (var == 1)
				{
					result = CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Same check as the 5_0 star, but the nation key is offset by Con_N_DefaultStartID before the
	/// lookup.
	/// </summary>
	string Onxxx_g10_20_2_2_0_5_1_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string result = CSReadOnly.DEF_NAME_UI_1204;

		if (keyValue > 0)
		{
			keyValue += CSReadOnly.Con_N_DefaultStartID;

			LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if (nation != null)
			{
				long var = nation.GetVarValue(303);
				if (var == 1)
				{
					result = CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Same check again, with the key offset by Con_H_DefaultStartID instead.
	/// </summary>
	string Onxxx_g10_20_2_2_0_5_2_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string result = CSReadOnly.DEF_NAME_UI_1204;

		if (keyValue > 0)
		{
			keyValue += CSReadOnly.Con_H_DefaultStartID;

			LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if (nation != null)
			{
				long var = nation.GetVarValue(303);
				if (var == 1)
				{
					result = CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Builds "&lt;group&gt;&lt;suffix&gt; [&lt;mode&gt;]", where mode text comes from
	/// NAT_MODE_CLASS 0, 1 or 2. Any other class leaves the brackets empty, and a group number of
	/// zero or less gives an empty result.
	/// </summary>
	string Onxxx_g10_20_2_2_0_6_Act(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0)
		{
			long NAT_INDEX = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
			long NATG_NUM = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", NAT_INDEX);

			if (NATG_NUM > 0)
			{
				string NATG_NUM_Name = NATG_NUM.ToString() + CSUtils.GetLocalString("CSG10_3__2");
				string NAT_MODE_CLASS = string.Empty;
				long NAT_MODE_CLASSTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
				if (NAT_MODE_CLASSTID == 0)
				{
					NAT_MODE_CLASS = CSUtils.GetLocalString("CSG10_20__1");
				}
				else if (NAT_MODE_CLASSTID == 1)
				{
					NAT_MODE_CLASS = CSUtils.GetLocalString("CSG10_20__2");
				}
				else if (NAT_MODE_CLASSTID == 2)
				{
					NAT_MODE_CLASS = CSUtils.GetLocalString("CSG10_20__3");
				}

				result = "{0} [{1}]";
				result = string.Format(result, NATG_NUM_Name, NAT_MODE_CLASS);
			}
		}
		return result;
	}

    /// <summary>
    /// Returns no text (type None). It shows the control at alpha 1 on the recommended row and
    /// hides it at alpha 0 on the others; a key of zero or less leaves the alpha unchanged.
    /// </summary>
    string Onxxx_g10_20_2_2_0_7_Recommend(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string result = string.Empty;

        if (keyValue > 0)
        {
            long cmpTID = mNationTID;
            long recTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
            if (cmpTID == recTID)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
            }
        }

        return result;
    }
    string Onxxx_g10_20_2_2_0_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG10_20__4");
        return result;
    }

    /// <summary>
    /// Returns no text. It sets the child sprites instead: the recommended row fills 2 children
    /// with UI_2030, other rows fill 3 with UI_2029, and the rest get UI_2032. Example: 5 children
    /// on a non-recommended row gives UI_2029 on children 0 to 2 and UI_2032 on 3 and 4.
    /// </summary>
    string Onxxx_g10_20_2_2_0_5_0_DifficultyIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string result = string.Empty;

        if(keyValue > 0)
        {
            long cmpTID = mNationTID;
            long recTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);

            long spriteCnt = 0;
            string Spritename = string.Empty;
            if (cmpTID == recTID)
            {
                spriteCnt = 2;
                Spritename = "UI_2030";
            }
            else
            {
                spriteCnt = 3;
                Spritename = "UI_2029";
            }

            int maxChild = cgo.transform.childCount;
            // If the control has fewer children than spriteCnt, no sprite is changed at all.
            if(spriteCnt <= maxChild)
            {
                for (int i = 0; i < maxChild; i++)
                {
                    Transform tr = cgo.transform.GetChild(i);
                    if (i < spriteCnt)
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(tr.gameObject, Spritename);
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(tr.gameObject, "UI_2032");
                    }

                }
            }
        }

        return result;
    }
    /// <summary>
    /// Picks one of two localized strings depending on whether this row is the recommended one; a
    /// key of zero or less stays empty.
    /// </summary>
    string Onxxx_g10_20_2_2_0_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (keyValue > 0)
        {
            long cmpTID = mNationTID;
            long recTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
            if (cmpTID == recTID)
            {
                result = CSUtils.GetLocalString("CSG10_20__8");
            }
            else
            {
                result = CSUtils.GetLocalString("CSG10_20__9");
            }
        }

        return result;
    }

    string Onxxx_g10_20_2_2_0_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG10_20__10");
        return result;
    }
    string Onxxx_g10_20_2_2_0_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG10_20__11");
        return result;
    }
    /// <summary>
    /// Same recommended/other choice as the 5_1 label, with a different pair of strings.
    /// </summary>
    string Onxxx_g10_20_2_2_0_7_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if(keyValue > 0)
        {
            long cmpTID = mNationTID;
            long recTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
            if(cmpTID == recTID)
            {
                result = CSUtils.GetLocalString("CSG10_20__12");
            }
            else
            {
                result = CSUtils.GetLocalString("CSG10_20__13");
            }
        }

        return result;
    }

    /// <summary>
    /// Joins up to three parts: "&lt;group&gt; [&lt;mode&gt;]", then " &lt;map
    /// number&gt;&lt;suffix&gt;", then " &lt;parts&gt;". Each part is skipped when its value is
    /// missing, so a missing group number makes the text start with a space. Example: group 3,
    /// class 0, map 2 and parts "X" give "3&lt;g&gt; [&lt;mode0&gt;] 2&lt;s&gt; X".
    /// </summary>
    string Onxxx_g10_20_2_2_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            long NAT_INDEX = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
            long NATG_NUM = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", NAT_INDEX);

            if (NATG_NUM > 0)
            {
                string nationGroup = NATG_NUM.ToString() + CSUtils.GetLocalString("CSG10_3__2");
                string mode = string.Empty;
                long NAT_MODE_CLASSTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
                if (NAT_MODE_CLASSTID == 0)
                {
                    mode = CSUtils.GetLocalString("CSG10_20__1");
                }
                else if (NAT_MODE_CLASSTID == 1)
                {
                    mode = CSUtils.GetLocalString("CSG10_20__2");
                }
                else if (NAT_MODE_CLASSTID == 2)
                {
                    mode = CSUtils.GetLocalString("CSG10_20__3");
                }

                result.Append(string.Format("{0} [{1}]", nationGroup, mode));
            }

            long NationGroup = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", keyValue);
            if (NationGroup > 0)
            {
                result.Append(" ");
                result.Append(NationGroup);
                result.Append(CSUtils.GetLocalString("CSG10_3__4"));
            }

            string parts = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);
            if(!string.IsNullOrEmpty(parts))
            {
                result.Append(" ");
                result.Append(parts);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// On the recommended row, CSG10_20__6 is used as a format string with the group and mode as
    /// its {0} and {1}. Other rows show CSG10_20__7. A recommended row whose group number is zero
    /// or less stays empty.
    /// </summary>
    string Onxxx_g10_20_2_2_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            long cmpTID = mNationTID;
            long recTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
            if(cmpTID == recTID)
            {
                long NAT_INDEX = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
                long NATG_NUM = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", NAT_INDEX);

                if (NATG_NUM > 0)
                {
                    string nationGroup = NATG_NUM.ToString() + CSUtils.GetLocalString("CSG10_3__2");
                    string mode = string.Empty;
                    long NAT_MODE_CLASSTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
                    if (NAT_MODE_CLASSTID == 0)
                    {
                        mode = CSUtils.GetLocalString("CSG10_20__1");
                    }
                    else if (NAT_MODE_CLASSTID == 1)
                    {
                        mode = CSUtils.GetLocalString("CSG10_20__2");
                    }
                    else if (NAT_MODE_CLASSTID == 2)
                    {
                        mode = CSUtils.GetLocalString("CSG10_20__3");
                    }

                    result = string.Format(CSUtils.GetLocalString("CSG10_20__6"), nationGroup, mode);
                }
            }
            else
            {
                result = CSUtils.GetLocalString("CSG10_20__7");
            }
        }
        return result;
    }

    /// <summary>
    /// Map number followed by its suffix, or empty when the number is zero or less.
    /// </summary>
    string Onxxx_g10_20_2_2_0_9_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            long NAT_MAP_NUM = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", keyValue);
            if(NAT_MAP_NUM > 0)
            {
                result = NAT_MAP_NUM.ToString() + CSUtils.GetLocalString("CSG10_3__4");
            }
        }

        return result;
    }

    /// <summary>
    /// Both fields are assigned before the grid update is requested, because the grid builder and
    /// every row handler read them. type defaults to 1, the troop-selection mode.
    /// </summary>
    public void InitUI(long nationTID, long type = 1)
    {
        mNationTID = nationTID;
        mType = type;

        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_20", "g10_20_2_2_Grid", 0);
    }
}
