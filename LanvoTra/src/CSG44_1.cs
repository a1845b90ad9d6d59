/*
 * Fills a screen of three activity cards, one each for ADVLAND, PKLAND and GROWTHLAND.
 * InitUIManager maps control names to handler methods, and each per-card handler forwards to a
 * shared Group method with an index from 1 to 3 that picks the land. Each handler returns a string
 * together with a ScriptNameType that tells its caller to treat the string as text, as a sprite
 * name, or as nothing; some handlers change the GameObject directly instead. The Time handlers
 * start per-card coroutines that tick a countdown label once a second. When a countdown ends, the
 * coroutine sends an update message for that card's Time control. Clicking a card opens the g44_2
 * screen for that land.
 */
using LanvoTra.PlayerData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG44_1 : UIManager2
{
	/// <summary>
	/// Runs only Release(); base.OnDestroy is not called from here.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// The digit after g44_1_2_1_ picks the card: 0, 1 and 2 go to handlers that pass index 1, 2
	/// and 3, which mean ADVLAND, PKLAND and GROWTHLAND. A control must be listed here for its
	/// handler to run. The three event labels share one handler because their text is the same on
	/// every card.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g44_1_1_1_Title"					, Onxxx_g44_1_1_1_Title);
		SpecialControlHandler.Add("g44_1_2_1_0_0_0_Icon"			, Onxxx_g44_1_2_1_0_0_0_Icon);
		SpecialControlHandler.Add("g44_1_2_1_1_0_0_Icon"			, Onxxx_g44_1_2_1_1_0_0_Icon);
		SpecialControlHandler.Add("g44_1_2_1_2_0_0_Icon"			, Onxxx_g44_1_2_1_2_0_0_Icon);
		SpecialControlHandler.Add("g44_1_2_1_0_0_4_Title"			, Onxxx_g44_1_2_1_0_0_4_Title);
		SpecialControlHandler.Add("g44_1_2_1_1_0_4_Title"			, Onxxx_g44_1_2_1_1_0_4_Title);
		SpecialControlHandler.Add("g44_1_2_1_2_0_4_Title"			, Onxxx_g44_1_2_1_2_0_4_Title);
		SpecialControlHandler.Add("g44_1_2_1_0_0_5_Rank"			, Onxxx_g44_1_2_1_0_0_5_Rank);
		SpecialControlHandler.Add("g44_1_2_1_1_0_5_Rank"			, Onxxx_g44_1_2_1_1_0_5_Rank);
		SpecialControlHandler.Add("g44_1_2_1_2_0_5_Rank"			, Onxxx_g44_1_2_1_2_0_5_Rank);
		SpecialControlHandler.Add("g44_1_2_1_0_0_6_Point"			, Onxxx_g44_1_2_1_0_0_6_Point);
		SpecialControlHandler.Add("g44_1_2_1_1_0_6_Point"			, Onxxx_g44_1_2_1_1_0_6_Point);
		SpecialControlHandler.Add("g44_1_2_1_2_0_6_Point"			, Onxxx_g44_1_2_1_2_0_6_Point);
		SpecialControlHandler.Add("g44_1_2_1_0_0_7_Time"			, Onxxx_g44_1_2_1_0_0_7_Time);
		SpecialControlHandler.Add("g44_1_2_1_1_0_7_Time"			, Onxxx_g44_1_2_1_1_0_7_Time);
		SpecialControlHandler.Add("g44_1_2_1_2_0_7_Time"			, Onxxx_g44_1_2_1_2_0_7_Time);
		SpecialControlHandler.Add("g44_1_2_1_0_0_8_Progress"		, Onxxx_g44_1_2_1_0_0_8_Progress);
		SpecialControlHandler.Add("g44_1_2_1_1_0_8_Progress"		, Onxxx_g44_1_2_1_1_0_8_Progress);
		SpecialControlHandler.Add("g44_1_2_1_2_0_8_Progress"		, Onxxx_g44_1_2_1_2_0_8_Progress);
		SpecialControlHandler.Add("g44_1_2_1_0_0_8_3_Point"			, Onxxx_g44_1_2_1_0_0_8_3_Point);
		SpecialControlHandler.Add("g44_1_2_1_1_0_8_3_Point"			, Onxxx_g44_1_2_1_1_0_8_3_Point);
		SpecialControlHandler.Add("g44_1_2_1_2_0_8_3_Point"			, Onxxx_g44_1_2_1_2_0_8_3_Point);
		SpecialControlHandler.Add("g44_1_2_1_0_0_8_4_Highlight"		, Onxxx_g44_1_2_1_0_0_8_4_Highlight);
		SpecialControlHandler.Add("g44_1_2_1_1_0_8_4_Highlight"		, Onxxx_g44_1_2_1_1_0_8_4_Highlight);
		SpecialControlHandler.Add("g44_1_2_1_2_0_8_4_Highlight"		, Onxxx_g44_1_2_1_2_0_8_4_Highlight);
		// 이벤트 부분
		SpecialControlHandler.Add("g44_1_2_1_0_0_9_1_Label"			, Onxxx_g44_1_2_1_Group_EventLabel);
		SpecialControlHandler.Add("g44_1_2_1_1_0_9_1_Label"			, Onxxx_g44_1_2_1_Group_EventLabel);
		SpecialControlHandler.Add("g44_1_2_1_2_0_9_1_Label"			, Onxxx_g44_1_2_1_Group_EventLabel);
		SpecialControlHandler.Add("g44_1_2_1_0_0_9_Event"			, Onxxx_g44_1_2_1_0_0_9_Event);
		SpecialControlHandler.Add("g44_1_2_1_1_0_9_Event"			, Onxxx_g44_1_2_1_1_0_9_Event);
		SpecialControlHandler.Add("g44_1_2_1_2_0_9_Event"			, Onxxx_g44_1_2_1_2_0_9_Event);
	
		// Button bindings are set up after the display handlers, so both are in place once
		// InitUIManager returns.
		InitButtonHandler();
	}

	/// <summary>
	/// Handler methods are given by name as strings, so renaming an OnClick method means changing
	/// its string here as well.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g44_1_1_2_ExitBtn", "OnBackButton");
		EventButtonAdder("g44_1_2_1_0_0_BG", "OnClick_g44_1_2_1_0_0_BG");
		EventButtonAdder("g44_1_2_1_1_0_BG", "OnClick_g44_1_2_1_1_0_BG");
		EventButtonAdder("g44_1_2_1_2_0_BG", "OnClick_g44_1_2_1_2_0_BG");
	}

	/// <summary>
	/// Opens the detail screen and sets it up for ADVLAND. The `as` cast gives null if the opened
	/// object is not a CSG44_2, and InitUI would then throw a NullReferenceException.
	/// </summary>
	private void OnClick_g44_1_2_1_0_0_BG()
	{
		CSG44_2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2") as CSG44_2;
		ui.InitUI(LanvoTra.ActionPointType.ADVLAND);
	}

	/// <summary>
	/// Same as the first card, but sets up the detail screen for PKLAND.
	/// </summary>
	private void OnClick_g44_1_2_1_1_0_BG()
	{
		CSG44_2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2") as CSG44_2;
		ui.InitUI(LanvoTra.ActionPointType.PKLAND);
	}

	/// <summary>
	/// Same as the first card, but sets up the detail screen for GROWTHLAND.
	/// </summary>
	private void OnClick_g44_1_2_1_2_0_BG()
	{
		CSG44_2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2") as CSG44_2;
		ui.InitUI(LanvoTra.ActionPointType.GROWTHLAND);
	}

	/// <summary>
	/// Registers a Normal alarm with CSAlarmManager under this screen's GameObject name and the
	/// control's name. It returns an empty string with ScriptNameType.None, so the caller applies
	/// no text or image.
	/// </summary>
	string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(this.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
		return string.Empty;
	}

	/// <summary>
	/// The screen title is a fixed localized string, and StringName makes the caller show it as
	/// label text.
	/// </summary>
	string Onxxx_g44_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG44_1__1");
	}

	private string Onxxx_g44_1_2_1_0_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
		
	/// <summary>
	/// ImageName tells the caller to use the returned string as a sprite name. GetSpriteName gives
	/// an empty string for an index outside 1 to 3.
	/// </summary>
	private string Onxxx_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string spriteName = string.Empty;

		spriteName = GetSpriteName(a_Index);

		return spriteName;
	}

	private string Onxxx_g44_1_2_1_0_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Sets the sprite itself through CSUtilManager and then calls MakePixelPerfect, so the image
	/// takes its native size. The same key is also returned with StringName. An index outside 1 to
	/// 3 leaves s empty, and that empty key is passed to SetUISprite.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;
		switch (a_Index)
		{
			case 1:
				s = "LOCALIZE_UI_1011";
				break;
			case 2:
				s = "LOCALIZE_UI_1012";
				break;
			case 3:
				s = "LOCALIZE_UI_1013";
				break;
		}

		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, s);
		// The resize is skipped when the object has no UISprite.
		UISprite sprite = a_GO.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.MakePixelPerfect();
		}
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Rank(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Rank(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Rank(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Asks CSRankManager for the player's rank in the chosen land. A rank of 0 or less, including
	/// an index outside 1 to 3, shows the CSG44_1__7 text instead of a number. For example, a rank
	/// of 3 goes through the CSG44_1__5 format with 3 as its argument.
	/// </summary>
	private string Onxxx_Group_Rank(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;

		long rank = 0;
		switch(a_Index)
		{
			case 1:
				rank = CSRankManager.Instance.GetActMyRank(LanvoTra.ActionPointType.ADVLAND);
				break;
			case 2:
				rank = CSRankManager.Instance.GetActMyRank(LanvoTra.ActionPointType.PKLAND);
				break;
			case 3:
				rank = CSRankManager.Instance.GetActMyRank(LanvoTra.ActionPointType.GROWTHLAND);
				break;
		}
		if (rank > 0)
		{
			s = string.Format(CSUtils.GetLocalString("CSG44_1__5"), rank);	// {0}등
		}
		else
		{
			s = CSUtils.GetLocalString("CSG44_1__7");
		}

		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Point(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Point(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Point(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Reads the player's points for the land from player info slot 0 and formats them with
	/// CSG44_1__6. An index outside 1 to 3 formats 0.
	/// </summary>
	private string Onxxx_Group_Point(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;

		long point = 0;
		switch(a_Index)
		{
			case 1:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.ADVLANDPOINT);
				break;
			case 2:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.PKLANDPOINT);
				break;
			case 3:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.GROWTHLANDPOINT);
				break;
		}
		s = string.Format(CSUtils.GetLocalString("CSG44_1__6"), point);	// {0}pts
		
		return s;
	}

	private string Onxxx_g24_1_2_1_1_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Alarm(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Alarm(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Alarm(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Controls the card's alarm badge by turning its sprite on or off; it sets no text, which is
	/// why the result type is None. The sprite is turned off first, so an index outside 1 to 3
	/// leaves it hidden. An object without a UISprite is left as it is.
	/// </summary>
	string Onxxx_Group_Alarm(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		string s = string.Empty;

		UISprite sprite = a_GO.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.enabled = false;
			switch (a_Index)
			{
				case 1:
					sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_1_0_BG(string.Empty, string.Empty);
					break;
				case 2:
					sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_2_0_BG(string.Empty, string.Empty);
					break;
				case 3:
					sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_3_0_BG(string.Empty, string.Empty);
					break;
			}
		}
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Time(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Time(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Time(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Decides how the remaining time is shown. With no time left, it returns the localized
	/// CSG44_1__8 text. Otherwise it returns None and hands the label to a coroutine that updates
	/// it every second.
	/// </summary>
	private string Onxxx_Group_Time(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;

		switch (a_Index)
		{
			case 1:
				long remainTimeAdv = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.ADVLAND_ENDTIME);
				double advTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(remainTimeAdv);
				// Zero or negative remaining seconds both count as ended.
				if (advTotalSec <= 0)
				{
					s = CSUtils.GetLocalString("CSG44_1__8");
				}
				else
				{
					// None keeps the caller from overwriting the label that the coroutine is about
					// to fill.
					a_ResultType = ScriptNameType.None;
					// Stopping first keeps repeated refreshes from stacking several tickers on one
					// label. StopCoroutine with a string only stops coroutines started with a
					// string, so both calls must keep the string form.
					StopCoroutine("OnUpdateAdvTimeCoroutine");
					StartCoroutine("OnUpdateAdvTimeCoroutine", a_GO);
				}
				break;
			case 2:
				// Same flow as the ADVLAND case, using the PKLAND end time and coroutine.
				long remainTimePk = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.PKLAND_ENDTIME);
				double pkTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(remainTimePk);
				if (pkTotalSec <= 0)
				{
					s = CSUtils.GetLocalString("CSG44_1__8");
				}
				else
				{
					a_ResultType = ScriptNameType.None;
					StopCoroutine("OnUpdatePKTimeCoroutine");
					StartCoroutine("OnUpdatePKTimeCoroutine", a_GO);
				}
				break;
			case 3:
				// Same flow as the ADVLAND case, using the GROWTHLAND end time and coroutine.
				long remainTimeGrowth = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.GROWTHLAND_ENDTIME);
				double growthTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(remainTimeGrowth);
				if (growthTotalSec <= 0)
				{
					s = CSUtils.GetLocalString("CSG44_1__8");
				}
				else
				{
					a_ResultType = ScriptNameType.None;
					StopCoroutine("OnUpdateGrowthTimeCoroutine");
					StartCoroutine("OnUpdateGrowthTimeCoroutine", a_GO);
				}
				break;
			  
		}
		
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Progress(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Progress(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_Progress(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Splits the bar into four equal quarters, one per reward step. The value is the number of
	/// steps fully passed times 0.25, plus the fraction of the current step times 0.25. Without a
	/// UIProgressBar the method returns null; otherwise it returns an empty string with None,
	/// because it sets the bar directly.
	/// </summary>
	private string Onxxx_Group_Progress(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		string s = string.Empty;

		UIProgressBar progress = a_GO.GetComponent<UIProgressBar>();
		if (progress == null)
		{
			return null;
		}

		long currentPoint = 0;
		// This offset selects the table rows for each land: keys 1 to 4 for ADVLAND, 10001 to
		// 10004 for PKLAND and 20001 to 20004 for GROWTHLAND.
		long globalReqPoint = 0;
		switch (a_Index)
		{
			case 1:
				currentPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.ADVLANDPOINT);
				break;
			case 2:
				currentPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.PKLANDPOINT);
				globalReqPoint = 10000;
				break;
			case 3:
				currentPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.GROWTHLANDPOINT);
				globalReqPoint = 20000;
				break;
		}

		long maxReqPoint = 0;
		long firstReqPoint = 0;
		long prevReqPoint = 0;
		int remainCount = 0;

		// The cap is read at the same offset plus RewardStep.PHASE5.
		maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", globalReqPoint + (int)CSActivityManager.RewardStep.PHASE5);
		// Finds the first step i whose threshold is at least the current points; i minus 1 is then
		// the number of steps fully passed. On i equal to 1, prevReqPoint stays 0, so the first
		// step is measured from zero.
		for (int i = 1; i <= 4; i++)
		{
			if (i > 1)
			{
				prevReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", globalReqPoint + i - 1);
			}
			firstReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", globalReqPoint + i);
			if (currentPoint <= firstReqPoint)
			{
				remainCount = i - 1;
				break;
			}
		}
		// When the points pass all four steps the loop never breaks, and the bar is shown full,
		// as it is for points above the cap.
		if (currentPoint > maxReqPoint || currentPoint > firstReqPoint)
		{
			progress.value = 1.0f;
		}
		else
		{
			// For example, with thresholds 100, 300, 600 and 1000 and 400 points, the loop stops
			// at i = 3 with prev 300, first 600 and remainCount 2. The value is then 0.5 + (100 /
			// 300) * 0.25, about 0.583.
			long termRange = firstReqPoint - prevReqPoint;
			// Two equal thresholds give a zero range. That case sets the bar to 0 instead of
			// dividing by zero.
			if (termRange > 0)
			{
				progress.value = (float)(remainCount * 0.25f + (float)(currentPoint - prevReqPoint) / (float)termRange * 0.25f);
			}
			else
			{
				progress.value = 0;
			}
		}
		
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressPoint(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressPoint(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressPoint(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Gives the same points text as the Point handler, taken from the same player attribute and
	/// the same CSG44_1__6 format.
	/// </summary>
	private string Onxxx_Group_ProgressPoint(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;

		long point = 0;
		long maxReqPoint = 0;
		switch(a_Index)
		{
			case 1:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.ADVLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.PHASE5);
				break;
			case 2:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.PKLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.PKPHASE5);
				break;
			case 3:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.GROWTHLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.GROWTHPHASE5);
				break;
		}
		s = string.Format(CSUtils.GetLocalString("CSG44_1__6"), point);	// {0}pts
		
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressHighlight(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressHighlight(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_ProgressHighlight(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// The highlight image shows when the player's points reach the cap read from the table.
	/// </summary>
	private string Onxxx_Group_ProgressHighlight(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Each land has its own cap row: PHASE5, PKPHASE5 or GROWTHPHASE5. Below the cap the empty
		// string is returned with ImageName.
		a_ResultType = ScriptNameType.ImageName;

		string s = string.Empty;

		long point = 0;
		long maxReqPoint = 0;
		switch(a_Index)
		{
			case 1:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.ADVLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.PHASE5);
				break;
			case 2:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.PKLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.PKPHASE5);
				break;
			case 3:
				point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.GROWTHLANDPOINT);
				maxReqPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", (long)CSActivityManager.RewardStep.GROWTHPHASE5);
				break;
		}
		// Points equal to the cap count as reached. For example, with a cap of 1000, both 1000 and
		// 1200 show UI_1335.
		if (point >= maxReqPoint)
		{
			s = "UI_1335";
		}
		
		return s;
	}

	/// <summary>
	/// Shared by all three cards; it returns the same localized event text each time.
	/// </summary>
	private string Onxxx_g44_1_2_1_Group_EventLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string s = string.Empty;

		s = CSUtils.GetLocalString("CSG47_1__8");	// 이벤트
		return s;
	}

	private string Onxxx_g44_1_2_1_0_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g44_1_2_1_Group_Event(a_GO, (int)CSActivityManager.ActivityEventType.REWARD_ADVLAND, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g44_1_2_1_Group_Event(a_GO, (int)CSActivityManager.ActivityEventType.REWARD_PKLAND, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g44_1_2_1_Group_Event(a_GO, (int)CSActivityManager.ActivityEventType.REWARD_GROWTHLAND, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Here the index is an ActivityEventType value cast to an integer, not 1 to 3. The object is
	/// shown or hidden by whether the player has that activity event on. None is returned because
	/// visibility is the only effect.
	/// </summary>
	private string Onxxx_g44_1_2_1_Group_Event(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		string s = string.Empty;

		bool b = false;

		b = CSPlayer.Instance.IsActivityEvent((int)a_Index);
		a_GO.SetActive(b);
		
		return s;
	}

	/// <summary>
	/// Index 1 needs a player level of at least 10 and index 3 a level of at least 5. Index 2
	/// depends on the first private dungeon being unlocked. Index 4 gives true, and any other index
	/// gives false.
	/// </summary>
	private bool IsActiveContents(long a_Index)
	{
		bool ret = false;
		switch(a_Index)
		{
			case 1:
				long remainPayTime = 10;
				long userHeroLv = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.LEVEL);
				if (userHeroLv >=  remainPayTime)
				{
					ret = true;
				}
				break;
			case 2:
				ret = DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
				break;
			case 3:
				long remainPayTimePk = 5;
				long userHeroLvPk = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, (long)PlayerAttributes.LEVEL);
				if (userHeroLvPk >=  remainPayTimePk)
				{
					ret = true;
				}
				break;
			case 4:
				ret = true;
				break;
		}
		return ret;
	}

	/// <summary>
	/// Maps card index 1 to 3 to its gate sprite; any other index gives an empty string.
	/// </summary>
	private string GetSpriteName(long a_Index)
	{
		string s = string.Empty;

		switch(a_Index)
		{
			case 1:
				s = "ActivityGate_1015";
				break;
			case 2:
				s = "ActivityGate_1016";
				break;
			case 3:
				s = "ActivityGate_1017";
				break;
		}
		return s;
	}

	/// <summary>
	/// Indexes 1 to 4 give true, and any other index gives false.
	/// </summary>
	private bool IsExistContents(long a_Index)
	{
		bool ret = false;
		switch(a_Index)
		{
			case 1:
				ret = true;
				break;
			case 2:
				ret = true;
				break;
			case 3:
				ret = true;
				break;
			case 4:
				ret = true;
				break;
		}
		return ret;
	}

	/// <summary>
	/// The end time is read once, and the remaining seconds are worked out again from it on every
	/// tick. This keeps the countdown correct even when a tick is late.
	/// </summary>
	IEnumerator OnUpdateAdvTimeCoroutine(GameObject a_GO)
    {
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long time = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.ADVLAND_ENDTIME);
				double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
				System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);
				while (totalSec > 0)
				{
					// The gradient is switched on once, when less than a day is left, and stays on
					// until the loop ends.
					if (!a_Label.applyGradient && remainTime.TotalDays < 1)
					{
						a_Label.applyGradient = true;
					}
					a_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime);
					// WaitForSeconds runs on scaled time, so the label stops ticking while the
					// time scale is 0.
					yield return new WaitForSeconds(1f);
					totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
					remainTime = System.TimeSpan.FromSeconds(totalSec);
				}
				// The gradient is switched off once the time has run out.
				a_Label.applyGradient = false;
			}
		}
		// The update message is sent one frame after the loop ends. It is also sent when a_GO is
		// null or has no UILabel, in which case it goes out one frame after the coroutine starts.
		yield return null;
		// The message names this card's Time control, so the update is aimed at that control.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_0_0_7_Time");
    }

	/// <summary>
	/// Same countdown as the ADVLAND coroutine, but reads PKLAND_ENDTIME and names the second
	/// card's Time control.
	/// </summary>
	IEnumerator OnUpdatePKTimeCoroutine(GameObject a_GO)
    {
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long time = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.PKLAND_ENDTIME);
				double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
				System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);
				while (totalSec > 0)
				{
					if (!a_Label.applyGradient && remainTime.TotalDays < 1)
					{
						a_Label.applyGradient = true;
					}
					a_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime);
					yield return new WaitForSeconds(1f);
					totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
					remainTime = System.TimeSpan.FromSeconds(totalSec);
				}
				a_Label.applyGradient = false;
			}
		}
		yield return null;
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_1_0_7_Time");
    }

	/// <summary>
	/// Same countdown as the ADVLAND coroutine, but reads GROWTHLAND_ENDTIME and names the third
	/// card's Time control.
	/// </summary>
	IEnumerator OnUpdateGrowthTimeCoroutine(GameObject a_GO)
    {
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long time = CSPlayer.Instance.GetPlayerData(0L, (long)PlayerAttributes.GROWTHLAND_ENDTIME);
				double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
				System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);
				while (totalSec > 0)
				{
					if (!a_Label.applyGradient && remainTime.TotalDays < 1)
					{
						a_Label.applyGradient = true;
					}
					a_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime);
					yield return new WaitForSeconds(1f);
					totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
					remainTime = System.TimeSpan.FromSeconds(totalSec);
				}
				a_Label.applyGradient = false;
			}
		}
		yield return null;
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_2_0_7_Time");
    }
}
