/*
 * Builds the ranking list for the latest shared free war and formats each of its cells.
 * UpdateScrollList reads up to 100 user IDs from CSRankManager and adds one grid row per positive
 * ID, with the row index as key name and the user ID as key value. It also stores the war record
 * in mShareFreewarInfo. The handlers registered in InitUIManager by control name turn those keys
 * into text or sprite names: header handlers return fixed localized captions, while row handlers
 * look the user up in mShareFreewarInfo. Row text is coloured and outlined by whether the user is
 * the player, a guild member or anyone else, and most text handlers return null until
 * UpdateScrollList has found a war record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvoTra;

public class CSG23_6 : UIManager2
{
	/// <summary>
	/// User IDs from the latest shared war, replaced on each UpdateScrollList; rows are added in
	/// this order, with non-positive IDs skipped.
	/// </summary>
	List<long> mShareFreewarList;
	/// <summary>
	/// Assigned only when a latest war record is found; when none is found, it keeps whatever value
	/// it had before.
	/// </summary>
	CSRankManager.FreeWarBasicInfo mShareFreewarInfo;

	public CSG23_6()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Header captions: each handler ignores its keys and returns a localized string.
		SpecialControlHandler.Add("g23_6_2_1_1_0_Rank", Onxxx_g23_6_2_1_1_0_Rank);
		SpecialControlHandler.Add("g23_6_2_1_1_1_ServerName", Onxxx_g23_6_2_1_1_1_ServerName);
		SpecialControlHandler.Add("g23_6_2_1_1_2_Name", Onxxx_g23_6_2_1_1_2_Name);
		SpecialControlHandler.Add("g23_6_2_1_1_3_Win", Onxxx_g23_6_2_1_1_3_Win);
		SpecialControlHandler.Add("g23_6_2_1_1_4_Lose", Onxxx_g23_6_2_1_1_4_Lose);
		SpecialControlHandler.Add("g23_6_2_1_1_5_Point", Onxxx_g23_6_2_1_1_5_Point);
		SpecialControlHandler.Add("g23_6_2_1_1_6_Info", Onxxx_g23_6_2_1_1_6_Info);

		// Row cells: a_KeyName is the row index and a_KeyValue the user ID set by
		// UpdateScrollList.
		SpecialControlHandler.Add("g23_6_2_2_0_0_0_BG", Onxxx_g23_6_2_2_0_0_0_BG);
		SpecialControlHandler.Add("g23_6_2_2_0_0_1_Rank", Onxxx_g23_6_2_2_0_0_1_Rank);
		SpecialControlHandler.Add("g23_6_2_2_0_0_2_Server", Onxxx_g23_6_2_2_0_0_2_Server);
		SpecialControlHandler.Add("g23_6_2_2_0_0_3_Name", Onxxx_g23_6_2_2_0_0_3_Name);
		SpecialControlHandler.Add("g23_6_2_2_0_0_4_Win", Onxxx_g23_6_2_2_0_0_4_Win);
		SpecialControlHandler.Add("g23_6_2_2_0_0_5_Lose", Onxxx_g23_6_2_2_0_0_5_Lose);
		SpecialControlHandler.Add("g23_6_2_2_0_0_6_Point", Onxxx_g23_6_2_2_0_0_6_Point);
		SpecialControlHandler.Add("g23_6_2_2_0_0_8_PowerIcon", Onxxx_g23_6_2_2_0_0_8_PowerIcon);
		SpecialControlHandler.Add("g23_6_2_2_0_0_9_InfoBtn", Onxxx_g23_6_2_2_0_0_9_InfoBtn);

		InitButtonHandler();
	}

	public override void OnBackButton()
	{
		// Removes this screen and three other g23 screens by prefab name.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_6");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
	}

	protected void InitButtonHandler()
	{
		// The button passes its own GameObject, so the click handler can read the row's user ID
		// from that object's UIContents.
		EventButtonAdder_ParamGameObject("g23_6_2_2_0_0_9_InfoBtn", "OnClick_UserInfoBtn");
	}

	void OnClick_UserInfoBtn(GameObject a_GO)
	{
		UIContents a_Contents = a_GO.GetComponent<UIContents>();
		if (a_Contents != null)
		{
			// The key value is the user ID written by the InfoBtn row, and no request is sent for
			// zero or negative IDs.
			long userID = a_Contents.GetKeyValue();
			if (userID > 0)
			{
				CSGameConnector.Instance.RequestScoutUserInfo(userID);
			}
		}
	}

	public void UpdateScrollList()
	{
		GameObject gridObject = GetGameObject("g23_6_2_2_0_Grid");

		if (gridObject == null)
		{
			return;
		}

		UIReuseGrid reuseGrid = gridObject.GetComponent<UIReuseGrid>();

		if (reuseGrid == null)
		{
			return;
		}

		// The grid is initialised once, on first use, before items are cleared or added.
		if (!reuseGrid.IsInit())
		{
			reuseGrid.InitData(null);
		}

		// 순위 리셋
		reuseGrid.ClearItem(false);

		long latestNumber = CSRankManager.Instance.GetLatestShareFreeWarBasicNumber();
		CSRankManager.FreeWarBasicInfo latestWarInfo = CSRankManager.Instance.GetShareFreeWarBasicInfo(latestNumber);

		if(latestWarInfo != null)
		{
			// Requests at most 100 user IDs for the ranking.
			mShareFreewarList = latestWarInfo.GetFreeWarOneUserAIDList(100);
			mShareFreewarInfo = latestWarInfo;
		}
		else
		{
			// With no war record, the empty list leaves the grid with no rows after the clear
			// above.
			mShareFreewarList = new List<long>();
		}

		// index counts only the rows that are added, so row indices stay contiguous when an ID is
		// skipped; for example, IDs [5, 0, 9] give row 0 → 5 and row 1 → 9.
		int index = 0;
		for (int i = 0; i < mShareFreewarList.Count; i++)
		{
			long AID = mShareFreewarList[i];

			if (AID > 0)
			{
				UIReuseContentsData reuseScrollData = new UIReuseContentsData();
				reuseScrollData.SetKeyName(index);
				reuseScrollData.SetKeyValue(AID);

				// Items are added with false, and all cells are refreshed once afterwards by
				// UpdateAllCellData.
				reuseGrid.AddItem(reuseScrollData, false);
				index++;
			}
		}

		reuseGrid.UpdateAllCellData();

		var resuseIsScroll = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if (resuseIsScroll)
		{
			// Returns the scroll view to its starting position after the refill.
			resuseIsScroll.ResetPosition();
		}
	}

	string Onxxx_g23_6_2_1_1_0_Rank(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__1");
	}

	string Onxxx_g23_6_2_1_1_1_ServerName(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__2");
	}

	string Onxxx_g23_6_2_1_1_2_Name(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__3");
	}

	string Onxxx_g23_6_2_1_1_3_Win(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__4");
	}

	string Onxxx_g23_6_2_1_1_4_Lose(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__5");
	}

	string Onxxx_g23_6_2_1_1_5_Point(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__6");
	}

	string Onxxx_g23_6_2_1_1_6_Info(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__7");
	}

	string Onxxx_g23_6_2_2_0_0_0_BG(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		// The row index is shifted by one, so row 0 becomes 1 (odd, empty image) and row 1 becomes
		// 2 (even, background image); every second row gets the background.
		a_KeyName++;

		if (a_KeyName > 0 && (a_KeyName) % 2 == 0)
		{
			result = "Freewar_1063";
		}

		return result;
	}

	string Onxxx_g23_6_2_2_0_0_1_Rank(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		// Returns null rather than an empty string when no war record has been loaded yet.
		if(mShareFreewarInfo == null)
		{
			return null;
		}

		if(a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);

			if(userInfo != null)
			{
				// The rank number is followed by a localized suffix, then coloured by
				// GetColorLabelString.
				result = userInfo.order.ToString() + CSUtils.GetLocalString("CSG20_1__18");
				
				result = GetColorLabelString(a_KeyValue, result);

				SetLabelEffect(a_GO, a_KeyValue);
			}
		}

		return result;
	}

	string Onxxx_g23_6_2_2_0_0_2_Server(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (mShareFreewarInfo == null)
		{
			return null;
		}

		if (a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);

			if (userInfo != null)
			{
				Int64 serverID = userInfo.serverID;
				// The server name comes from the global server list by the user's server ID; the
				// result stays empty if that server is unknown.
				var bossServerData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(serverID);

				if (bossServerData != null)
				{
					result = bossServerData.ServerName;
					result = GetColorLabelString(a_KeyValue, result);
					SetLabelEffect(a_GO, a_KeyValue);
				}
			}
		}

		return result;
	}

	string Onxxx_g23_6_2_2_0_0_3_Name(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (mShareFreewarInfo == null)
		{
			return null;
		}

		if (a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);

			if (userInfo != null)
			{
				result = userInfo.name;

				// Keeps only the text between the first and second ")": "(A)Hero" becomes "Hero"
				// and "a)b)c" becomes "b"; a name without ")" stays whole.
				string[] str = new string[] { ")" };
				string[] subName = result.Split(str, StringSplitOptions.None);

				if(subName.Length > 1)
				{
					result = subName[1];
				}

				result = GetColorLabelString(a_KeyValue, result);
				SetLabelEffect(a_GO, a_KeyValue);
			}
		}

		return result;

	}

	string Onxxx_g23_6_2_2_0_0_4_Win(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder result = new StringBuilder();

		if (mShareFreewarInfo == null)
		{
			return null;
		}

		if (a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);

			if (userInfo != null)
			{
				// Wins use a fixed colour tag instead of GetColorLabelString, so no own or guild
				// colouring or outline is applied; N0 adds group separators, e.g. 12345 → "12,345"
				// under a comma culture.
				result.Append("[14DD22FF]");
				result.Append(string.Format("{0:N0}", userInfo.wincount));
				result.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}

		return result.ToString();
	}

	string Onxxx_g23_6_2_2_0_0_5_Lose(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder result = new StringBuilder();

		if (mShareFreewarInfo == null)
		{
			return null;
		}

		if (a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);

			if (userInfo != null)
			{
				// Losses use a fixed white tag and the same N0 formatting as wins.
				result.Append("[FFFFFFFF]");
				result.Append(string.Format("{0:N0}", userInfo.losecount));
				result.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}

		return result.ToString();
	}

	string Onxxx_g23_6_2_2_0_0_6_Point(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if (mShareFreewarInfo == null)
		{
			return null;
		}

		if (a_KeyValue > 0)
		{
			var userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			// Points are formatted by GetString_Currency, then coloured and outlined like the
			// rank, server and name cells.
			result = CSUtils.Instance.GetString_Currency(userInfo.gainpoint);
			result = GetColorLabelString(a_KeyValue, result);
			SetLabelEffect(a_GO, a_KeyValue);
		}

		return result;
	}

	string Onxxx_g23_6_2_2_0_0_8_PowerIcon(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			// Unlike the text cells, this does not read mShareFreewarInfo; the sprite name comes
			// from the user's last max power.
			var power = CSPlayer.Instance.GetLastMaxPower(a_KeyValue);
			result = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(power);

			UISpriteAnimation spAnimation = a_GO.GetComponent<UISpriteAnimation>();

			if (spAnimation)
			{
				// Animation frames are looked up by the sprite name plus "_" as prefix and played
				// at 5 frames per second.
				spAnimation.namePrefix = result + "_";
				spAnimation.framesPerSecond = 5;
				spAnimation.Play();
			}
		}

		return result;
	}

	string Onxxx_g23_6_2_2_0_0_9_InfoBtn(GameObject a_GO,
		Int64 a_KeyName,
		Int64 a_KeyValue,
		out ScriptNameType a_ResultType,
		List<long> a_Par)
	{
		// Returns no text or image; this handler only changes the button's visibility.
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			long AID = a_KeyValue;

			// The player's own row hides its info button with alpha 0, and every other row sets
			// alpha 1, so a value set for an earlier row never remains.
			if (AID == CSPlayer.Instance.GetMyAID())
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
			}
		}

		return result;
	}


	/// <summary>
	/// Wraps a_Data in a colour tag: green for the player, blue for a member of the player's guild,
	/// black otherwise. The tag is always closed with LBL_COLOR_HEX_QUIT.
	/// </summary>
	string GetColorLabelString(long a_AID, string a_Data)
	{
		StringBuilder makeString = new StringBuilder();

		if (a_AID == CSPlayer.Instance.GetMyAID())
		{
			makeString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
		}
		else
		{
			long guildKey = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			var member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildKey, a_AID);

			if (member != null)
			{
				makeString.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLUE);
			}
			else
			{
				// 검은색
				makeString.Append("[" + CSReadOnly.COLOR_HEX_BLACK + "]");
			}
		}

		makeString.Append(a_Data);
		makeString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

		return makeString.ToString();
	}

	/// <summary>
	/// Uses the same player-or-guild-member test as GetColorLabelString: those labels get an
	/// outline and all others get none. Objects without a UILabel are left unchanged.
	/// </summary>
	void SetLabelEffect(GameObject labelObj, long a_AID)
	{
		bool isMy = false;

		long guildKey;
		LanvoTra.PlayerData.GuildMember member;

		if (a_AID == CSPlayer.Instance.GetMyAID())
		{
			isMy = true;
		}
		else
		{
			guildKey = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildKey, a_AID);

			if (member != null)
			{
				isMy = true;
			}
		}

		UILabel label = labelObj.GetComponent<UILabel>();

		if (label)
		{
			if (isMy)
			{
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}

	/// <summary>
	/// Removes two other g23 screens, then this one by its own GameObject name.
	/// </summary>
	void OnCloseUI()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// Reads the latest free war ranking through the non-shared CSRankManager getters, up to 100
	/// IDs, and returns an empty list when no record exists.
	/// </summary>
	List<long> GetUserAIDList()
	{
		List<long> userAIDList = new List<long>();

		// 순위 리스트 정보를 구한다
		long latestNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		CSRankManager.FreeWarBasicInfo latestWarInfo = CSRankManager.Instance.GetFreeWarBasicInfo(latestNumber);

		if(latestWarInfo != null)
		{
			userAIDList = latestWarInfo.GetFreeWarOneUserAIDList(100);
		}
		

		return userAIDList;
	}
}
