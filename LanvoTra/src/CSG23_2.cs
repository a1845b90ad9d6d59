/*
 * Shows a ranking table for the latest free-war record inside a reusable scrolling grid. Cell
 * contents come from callbacks registered by control name, each returning a string and a
 * ScriptNameType that says whether the string is text or an image name. UpdateScrollList adds one
 * grid entry per player AID, with the row index as key value and the AID as parameter 0. The row
 * callbacks read that AID back from a_Par[0] and look up rank, name, level and score. Rows for the
 * local player or members of their guild are colored and outlined, and the info button is hidden
 * on the player's own row.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG23_2 : UIManager2
{
    //----------------------------------------------------//
    // Constant                                           //
    //----------------------------------------------------//
    private enum RESULT_STATE
	{
        NONE,
        WIN,
        LOSE
    };

	//-------------------------------------------------------//
	//  Variables                                            //
	//-------------------------------------------------------//
	NGUIGridBuilder m_GridBuilder;

    //----------------------------------------------------//
    // MonoBehaviour                                      //
    //----------------------------------------------------//
    protected override void OnDestroy()
	{
		Release();
	}

	//----------------------------------------------------//
	// Init                                               //
	//----------------------------------------------------//
	protected override void InitUIManager()
	{
		// Column-header handlers: each returns fixed localized text and ignores the row data
		// passed to it.
		SpecialControlHandler.Add("g23_2_2_1_1_1_Rank"				, Onxxx_g23_2_2_1_1_1_Rank);
        SpecialControlHandler.Add("g23_2_2_1_1_2_Name"				, Onxxx_g23_2_2_1_1_2_Name);
        SpecialControlHandler.Add("g23_2_2_1_1_3_Level"				, Onxxx_g23_2_2_1_1_3_Level);
        SpecialControlHandler.Add("g23_2_2_1_1_4_Win"				, Onxxx_g23_2_2_1_1_4_Win);
        SpecialControlHandler.Add("g23_2_2_1_1_5_Lose"				, Onxxx_g23_2_2_1_1_5_Lose);
		SpecialControlHandler.Add("g23_2_2_1_1_6_Point"				, Onxxx_g23_2_2_1_1_6_Point);
		SpecialControlHandler.Add("g23_2_2_1_1_7_Info"				, Onxxx_g23_2_2_1_1_7_Info);

		// Row-cell handlers: each receives the row index in a_KeyValue and expects the row's AID
		// in a_Par[0], as stored by UpdateScrollList.
		SpecialControlHandler.Add("g23_2_2_2_1_1_0_BG"				, Onxxx_g23_2_2_2_1_1_0_BG);
		SpecialControlHandler.Add("g23_2_2_2_1_1_1_Rank"			, Onxxx_g23_2_2_2_1_1_1_Rank);
		SpecialControlHandler.Add("g23_2_2_2_1_1_2_Name"			, Onxxx_g23_2_2_2_1_1_2_Name);
        SpecialControlHandler.Add("g23_2_2_2_1_1_3_Level"		    , Onxxx_g23_2_2_2_1_1_3_Level);
		SpecialControlHandler.Add("g23_2_2_2_1_1_4_Win"				, Onxxx_g23_2_2_2_1_1_4_Win);
		SpecialControlHandler.Add("g23_2_2_2_1_1_5_Lose"			, Onxxx_g23_2_2_2_1_1_5_Lose);
		SpecialControlHandler.Add("g23_2_2_2_1_1_6_Point"			, Onxxx_g23_2_2_2_1_1_6_Point);
		SpecialControlHandler.Add("g23_2_2_2_1_1_7_InfoBtn"			, Onxxx_g23_2_2_2_1_1_7_InfoBtn);

		// Click wiring runs after the content handlers are registered, so the info button already
		// has both its content callback and its click handler.
		InitButtonHandler();
	}

	//----------------------------------------------------//
	// UI Event                                           //
	//----------------------------------------------------//
	public override void OnBackButton()
	{
		// Back removes the g23_6, g23_3, g23_2 and g23_1 prefabs, in that order.
		UIPrefabManager.Instance.UIDelete("g23_6");
        UIPrefabManager.Instance.UIDelete("g23_3");
        UIPrefabManager.Instance.UIDelete("g23_2");
		UIPrefabManager.Instance.UIDelete("g23_1");
	}

	//----------------------------------------------------//
	// Message                                            //
	//----------------------------------------------------//
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	//----------------------------------------------------//
	// Call-back Event                                    //
	//----------------------------------------------------//
	// Toggle 이벤트의 Grid 선택부분 처리.
	protected override void ToggleEventHandlerOnlyGrid( int a_Param, GameObject a_GO )
	{
		// The base handling runs first, and the checks below let objects without a toggle, or with
		// a toggle that is off, fall through.
		base.ToggleEventHandlerOnlyGrid( a_Param, a_GO );

		if( a_GO != null )
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();

			if( t != null )
			{
				if( t.value == true )
				{
					UIContents contents = a_GO.GetComponent<UIContents>();
					long pickItemNumber = contents.GetKeyValue();
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the list from GetUserAIDList. For AIDs [501, 77, 902], it adds three items with key
	/// values 0, 1, 2 and parameters 501, 77, 902. The missing-object and missing-grid checks make
	/// the call a no-op until the grid exists.
	/// </summary>
	public void UpdateScrollList()
	{
		GameObject scrollGO = GetGameObject("g23_2_2_2_1_Grid");
		if (scrollGO == null)
			return;

		UIReuseGrid grid = scrollGO.GetComponent<UIReuseGrid>();
		if (grid == null)
			return;

		// Grid 초기화. 한번만 호출됨.
		if (grid.IsInit() == false)
		{
			// InitData runs only on the first refresh, and later calls reuse the grid that is
			// already set up.
			grid.InitData(null);
		}

		// 다시 컨텐츠를 초기화해준다.
		grid.ClearItem(false);

		List<long> listAID = GetUserAIDList();

		for(int i=0; i<listAID.Count; i++)
		{
			UIReuseContentsData data = new UIReuseContentsData();
			data.SetKeyValue( i );
			data.SetParam( listAID[i], 0 );
			grid.AddItem( data, false );
		}

		// Items are added with false above, and the cell data is pushed once here after all rows
		// are in place.
		grid.UpdateAllCellData();

		UIReuseScrollView sv = grid.GetComponentInParent<UIReuseScrollView>();
		if( sv )
		{
			// Returns the scroll view to its start position so a refreshed list does not keep the
			// old scroll offset.
			sv.ResetPosition();
		}
	}

	protected void InitButtonHandler()
	{
		// The handler is given by method name as a string, so renaming
		// OnClick_g23_2_2_2_1_1_7_InfoBtn requires changing this string too.
		EventButtonAdder_ParamGameObject("g23_2_2_2_1_1_7_InfoBtn"		, "OnClick_g23_2_2_2_1_1_7_InfoBtn");
	}

	private void OnClick_g23_2_2_2_1_1_7_InfoBtn( GameObject a_GO )
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		if( contents != null )
		{
			// Parameter 0 holds the AID stored by UpdateScrollList, and a zero or negative value
			// sends no request.
			long userAID = contents.GetParam(0);
			if( userAID > 0 )
			{
				CSGameConnector.Instance.RequestScoutUserInfo(userAID);
			}
		}
	}

	//---------------------------------------------------------//
	// User Function                                           //
	//---------------------------------------------------------//
    private string Onxxx_g23_2_2_1_1_1_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // StringName tells the caller that the returned value is display text and not an image
        // name.
        a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__1"); //"순위";
    }

    private string Onxxx_g23_2_2_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__2"); //"이름";
    }

    private string Onxxx_g23_2_2_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__3"); //"레벨";
    }

    private string Onxxx_g23_2_2_1_1_4_Win(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__4"); //"승";
    }

    private string Onxxx_g23_2_2_1_1_5_Lose(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__5"); //"패";
    }

    private string Onxxx_g23_2_2_1_1_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__6"); //"획득 점수";
    }

    private string Onxxx_g23_2_2_1_1_7_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG23_2__7"); //"상세정보";
    }

    //---------------------------------------

	private string Onxxx_g23_2_2_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Chooses the row background from the zero-based key value. Key 0 gives row 1, which is
        // odd, so it gets "Freewar_1063". Key 1 gives row 2, which is even, so it gets an empty
        // name, and the rows alternate.
        a_ResultType = ScriptNameType.ImageName;
        string s = string.Empty;
		long row = a_KeyValue + 1;
		if( (row % 2) == 0 )
		{
			s = "";
		}
		else
		{
			s = "Freewar_1063";
		}

        return s;
    }

	private string Onxxx_g23_2_2_2_1_1_1_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s = string.Empty;

		// With a null or empty a_Par, or an AID of 0 or less, the cell gets an empty string and
		// its label effect is left unchanged.
		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				// Looks up the row by the latest free-war number and the AID; when no info is
				// found the cell stays empty.
				long freeWarKey = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo userInfo = CSRankManager.Instance.GetFreeWarOneUserInfo( freeWarKey, userAID );
				if( userInfo != null )
				{
					// Rank text is the order number followed by a localized suffix; for example,
					// order 3 gives "3" plus that suffix.
					string data = userInfo.order.ToString() + CSUtils.GetLocalString("CSG23_2__8"); //"위";

					// The color markup and the outline effect use the same self/guild rule, so
					// text color and outline stay consistent.
					s = GetColorLabelString( userAID, data );
					SetLabelEffect( a_GO, userAID );
				}
			}
		}
		
		return s;
	}

	private string Onxxx_g23_2_2_2_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s = string.Empty;

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				// Name cells do not depend on free-war data, so they fill whenever the AID is
				// positive.
				string data = CSUsersInfo.Instance.GetPlayerName( userAID );

				s = GetColorLabelString( userAID, data );
				SetLabelEffect( a_GO, userAID );
			}
		}
		return s;
	}

	private string Onxxx_g23_2_2_2_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s = string.Empty;

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				// Level is formatted as a plain number, with no digit grouping.
				long level = CSUsersInfo.Instance.GetPlayerLevel( userAID );
				string data = level.ToString();

				s = GetColorLabelString( userAID, data );
				SetLabelEffect( a_GO, userAID );
			}
		}

		return s;
	}

	private string Onxxx_g23_2_2_2_1_1_4_Win(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				long freeWarKey = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo userInfo = CSRankManager.Instance.GetFreeWarOneUserInfo( freeWarKey, userAID );
                
				if( userInfo != null )
				{
                    // Win counts use a fixed color tag and not GetColorLabelString, so they ignore
                    // self/guild highlighting and leave the label effect unchanged.
                    sb.Append("[14DD22FF]");
					// N0 formats the count with group separators and no decimals; for example,
					// 1234 becomes "1,234" under a culture that uses commas.
					sb.Append( string.Format("{0:N0}", userInfo.wincount ) );
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}

        return sb.ToString();
	}

	private string Onxxx_g23_2_2_2_1_1_5_Lose(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				long freeWarKey = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo userInfo = CSRankManager.Instance.GetFreeWarOneUserInfo( freeWarKey, userAID );

				if( userInfo != null )
				{
                    // Lose counts use the same fixed-color pattern as win counts, with a white
                    // tag.
                    sb.Append("[FFFFFFFF]");
                    sb.Append(string.Format("{0:N0}", userInfo.losecount));
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}

        return sb.ToString();
	}

	private string Onxxx_g23_2_2_2_1_1_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s = string.Empty;

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				long freeWarKey = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo userInfo = CSRankManager.Instance.GetFreeWarOneUserInfo( freeWarKey, userAID );

				if( userInfo != null )
				{
					// The gained score uses N0 grouping and then the self/guild color and outline
					// rule.
					long point = userInfo.gainpoint;
					string data = string.Format("{0:N0}", point );

					s = GetColorLabelString( userAID, data );
					SetLabelEffect( a_GO, userAID );
				}

			}
		}

		return s;
	}

	private string Onxxx_g23_2_2_2_1_1_7_InfoBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Returns no content; its only effect is the alpha change below. It uses
		// ScriptNameType.None and an empty string.
		a_ResultType = ScriptNameType.None;
		string s = string.Empty;

		if( a_Par != null && a_Par.Count > 0 )
		{
			long userAID = a_Par[0];
			if( userAID > 0 )
			{
				// Alpha 0 hides the info button on the player's own row. Setting alpha back to 1
				// on every other row restores a cell that last showed the player's row.
				if( userAID == CSPlayer.Instance.GetMyAID() )
				{
					CSUtilManager.Instance.SetWidgetAlpha( a_GO, 0f ); // UIButton을 꺼버리자.
				}
				else
				{
					CSUtilManager.Instance.SetWidgetAlpha( a_GO, 1f );
				}
			}
		}

		return s;
	}

	/// <summary>
	/// Wraps a_Data in a color tag: green for the local player, blue for a member of the player's
	/// guild, black otherwise. For example, a guildmate's "12" becomes the blue tag, then "12",
	/// then the closing tag.
	/// </summary>
	private string GetColorLabelString( long a_AID, string a_Data )
	{
		StringBuilder sb = new StringBuilder();

		if( a_AID == CSPlayer.Instance.GetMyAID() )
		{
			// 내 AID랑 일치
			sb.Append( CSReadOnly.LBL_COLOR_HEX_BASE_GREEN );
		}
		else
		{
			// Guild membership is checked only against the local player's own guild ID.
			long guildID = GuildManager.Instance.GetMyGuildID();
			GuildMember gm = GuildManager.Instance.Find_GuildMember( guildID, a_AID );
			if( gm != null )
			{
				sb.Append( CSReadOnly.LBL_COLOR_HEX_BASE_BLUE );
			}
			else
			{
				// The black tag is built by wrapping a hex constant in brackets, while the green
				// and blue constants are appended as they are.
				sb.Append("[" + CSReadOnly.COLOR_HEX_BLACK + "]");
			}
		}

		sb.Append( a_Data );
		sb.Append( CSReadOnly.LBL_COLOR_HEX_QUIT );

		return sb.ToString();
	}

	/// <summary>
	/// Uses the same self-or-guild test as GetColorLabelString and sets an outline when it matches.
	/// It sets None explicitly otherwise, so a label that was outlined for an earlier row is reset.
	/// </summary>
	private void SetLabelEffect( GameObject labelObj, long a_AID )
	{
		bool effectFlag = false;

		if( a_AID == CSPlayer.Instance.GetMyAID() )
		{
			// 내 AID랑 일치
			effectFlag = true;
		}
		else
		{
			long guildID = GuildManager.Instance.GetMyGuildID();
			GuildMember gm = GuildManager.Instance.Find_GuildMember( guildID, a_AID );
			if( gm != null )
			{
				effectFlag = true;
			}
		}

		// Objects without a UILabel are left as they are.
		UILabel label = labelObj.GetComponent<UILabel>();
		if( label )
		{
			if( effectFlag )
			{
				label.effectStyle = UILabel.Effect.Outline;

			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}

	//---------------------------------------------------------//
	// UI Event Function                                       //
	//---------------------------------------------------------//
	private void OnCloseUI()
	{
		// Closing removes g23_3 and g23_1 first, then this screen by its own object name. It
		// leaves g23_6 in place, unlike OnBackButton.
		UIPrefabManager.Instance.UIDelete("g23_3");
		UIPrefabManager.Instance.UIDelete("g23_1");
		UIPrefabManager.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// Returns an empty list when the latest free-war number has no basic info, so UpdateScrollList
	/// then shows an empty grid.
	/// </summary>
	private List<long> GetUserAIDList()
	{
		List<long> listAID = new List<long>();

		long recordKey = CSRankManager.Instance.GetLatestFreeWarBasicNumber();

		CSRankManager.FreeWarBasicInfo basicInfo = CSRankManager.Instance.GetFreeWarBasicInfo( recordKey );

		if( basicInfo != null )
		{
			listAID = basicInfo.GetFreeWarOneUserAIDList( 100 ); // 현재는 시즌의 랭킹의 상세가 100등 정도만 보여지기 때문에 100명만 보여준다.
		}

		return listAID;
	}
}
