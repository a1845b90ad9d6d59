/*
 * Drives a screen of three activity tiles plus an exit button, filling its controls through
 * name-keyed handlers and sending taps to ranking views. InitUIManager registers each control name
 * with a handler in SpecialControlHandler, then wires the buttons. Each handler receives the
 * control's GameObject and returns a string, with a ScriptNameType that marks it as localized
 * text, a sprite name, or None. The per-tile handlers differ only in the index from 1 to 3 that
 * they pass to shared helpers, which map that index to a sprite, a title image or a localized
 * label. Countdown coroutines read a stored time from player data, refresh a label every second
 * until the time runs out, then tell the g44_1 screen to refresh one named child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSG47_1 : UIManager2
{
	public CSG47_1()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		#region 특수기능 처리 함수 등록
		// The screen title is returned as a localized string, marked StringName so the caller
		// treats it as text.
		SpecialControlHandler.Add("g47_1_1_1_Title", Onxxx_g47_1_1_1_Title);

		// The key is the control name the layout uses, and the handler's trailing tile number
		// picks the index (1, 2 or 3) passed on, so these g47 keys reach g44-named methods.
		SpecialControlHandler.Add("g47_1_2_1_0_0_0_Icon", Onxxx_g44_1_2_1_0_0_0_Icon);
		SpecialControlHandler.Add("g47_1_2_1_1_0_0_Icon", Onxxx_g44_1_2_1_1_0_0_Icon);
		SpecialControlHandler.Add("g47_1_2_1_2_0_0_Icon", Onxxx_g44_1_2_1_2_0_0_Icon);

		// Controls keyed ..._2_Title go to the title handlers, which set their sprite themselves
		// instead of returning text.
		SpecialControlHandler.Add("g47_1_2_1_0_0_2_Title", Onxxx_g44_1_2_1_0_0_4_Title);
		SpecialControlHandler.Add("g47_1_2_1_1_0_2_Title", Onxxx_g44_1_2_1_1_0_4_Title);
		SpecialControlHandler.Add("g47_1_2_1_2_0_2_Title", Onxxx_g44_1_2_1_2_0_4_Title);
		
		SpecialControlHandler.Add("g47_1_2_1_0_0_3_Label", Onxxx_g47_1_2_1_0_0_3_Label);
		SpecialControlHandler.Add("g47_1_2_1_1_0_3_Label", Onxxx_g47_1_2_1_1_0_3_Label);
		SpecialControlHandler.Add("g47_1_2_1_2_0_3_Label", Onxxx_g47_1_2_1_2_0_3_Label);

		// Only tile 0 has an event-period caption and an event badge.
		SpecialControlHandler.Add("g47_1_2_1_0_0_4_1_Label", Onxxx_g24_1_2_1_Group_EventLabel);
		SpecialControlHandler.Add("g47_1_2_1_0_0_4_Event", Onxxx_g47_1_2_1_0_0_4_Event);
		#endregion

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// Handlers are given as strings that match the private OnClick methods below, so renaming
		// one of those methods means changing its string here too.
		EventButtonAdder("g47_1_1_2_ExitBtn", "OnBackButton");

		EventButtonAdder("g47_1_2_1_0_0_BG", "OnClick_g44_1_2_1_0_0_BG");
		EventButtonAdder("g47_1_2_1_1_0_BG", "OnClick_g44_1_2_1_1_0_BG");
		EventButtonAdder("g47_1_2_1_2_0_BG", "OnClick_g44_1_2_1_2_0_BG");
	}

	private void OnClick_g44_1_2_1_0_0_BG() {
		// A tap on tile 1 only sends a rank request to the server, so any view that follows
		// depends on the reply.
		TSingleton<CSGamePacket>.Instance.RequestActivityRank();
	}

	private void OnClick_g44_1_2_1_1_0_BG() {
		// A tap on tile 2 opens g23_1 and, if that succeeds, casts it to CSG23_1 to pick the
		// share-ranking view. The cast throws if g23_1 is served by a different manager type.
		UIManager2 l_UI = TSingleton<UIPrefabManager>.Instance.UIOpen("g23_1", true, false);
		if (l_UI != null) {
			((CSG23_1)l_UI).OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE.SHARERANKING);
		}
	}

	private void OnClick_g44_1_2_1_2_0_BG() {
	}

	#region 이벤트 처리함수
	private string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) {
		resultType = ScriptNameType.None;

		// Registers the control under this screen's object name and returns empty text with None.
		TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
		return string.Empty;
	}

	private string Onxxx_g47_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG47_1__1");		//서버협동 제지
	}

	private string Onxxx_g44_1_2_1_0_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the tile's sprite name, marked ImageName. An index outside 1 to 3 gives an empty
	/// string.
	/// </summary>
	private string Onxxx_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.ImageName;

		string l_SpriteName = string.Empty;
		l_SpriteName = GetSpriteName(a_Index);

		return l_SpriteName;
	}

	private string Onxxx_g44_1_2_1_0_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_1_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g44_1_2_1_2_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns None because the sprite is applied here rather than by the caller. The returned
	/// image name is only informational.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		string l_ImageName = string.Empty;

		if (a_Index == 1) {
			l_ImageName = "LOCALIZE_UI_1008";
		} else if (a_Index == 2) {
			l_ImageName = "LOCALIZE_UI_1009";
		} else if (a_Index == 3) {
			l_ImageName = "LOCALIZE_UI_1010";
		}

		// An index outside 1 to 3 passes an empty name. If the object has a UISprite,
		// MakePixelPerfect then resizes it to the new sprite's native size.
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, l_ImageName);

		UISprite l_Sprite = a_GO.GetComponent<UISprite>();
		if (l_Sprite) {
			l_Sprite.MakePixelPerfect();
		}

		return l_ImageName;
	}

	private string Onxxx_g47_1_2_1_0_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Label(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g47_1_2_1_1_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Label(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g47_1_2_1_2_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Label(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Maps tile index 1, 2 or 3 to its localized caption, marked StringName. Any other index
	/// returns an empty string.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Label(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		string l_Title = string.Empty;

		if (a_Index == 1) {
			l_Title = CSUtils.GetLocalString("CSG47_1__5");		//월드 토너먼트
		} else if (a_Index == 2) {
			l_Title = CSUtils.GetLocalString("CSG47_1__6");		//공방전
		} else if (a_Index == 3) {
			l_Title = CSUtils.GetLocalString("CSG47_1__7");		//나의 성장
		}

		return l_Title;
	}

	//행사기간 표시
	private string Onxxx_g24_1_2_1_Group_EventLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		string l_Title = string.Empty;
		l_Title = CSUtils.GetLocalString("CSG47_1__8");		//행사기간

		return l_Title;
	}

	private string Onxxx_g47_1_2_1_0_0_4_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		return Onxxx_g24_1_2_1_Group_Event(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Shows or hides the badge itself and returns an empty string with None. Only index 0 checks
	/// events; any other index leaves isActiveContent false and hides the object.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Event(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.None;

		string l_Title = string.Empty;
		bool isActiveContent = false;

		//이벤트 중
		if (a_Index == 0) {
			// Stops at the first running event among indices 0 to 2. If event 0 is off and event 1
			// is on, the loop ends at i=1 and the badge is shown.
			for (int i=0; i<3; i++) {
				isActiveContent = CSPlayer.Instance.IsActivityEvent(i);
				if (isActiveContent)
					break;
			}
		}

		a_GO.SetActive(isActiveContent);

		return l_Title;
	}

	/// <summary>
	/// Unlock check per content index. Index 1 needs player level 10 or more, 2 needs the first
	/// private dungeon unlocked, 3 needs level 5 or more, 4 is always open, and others are closed.
	/// At level 7, index 1 is false and index 3 is true.
	/// </summary>
	private bool IsActiveContents(long a_Index) {
		bool l_bActiveContent = false;

		if (a_Index == 1) {
			long l_LimitLevel = 10L;
			long l_nLevel = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (int)PLAYER_INT.LEVEL);

			if (l_nLevel >= l_LimitLevel) {
				l_bActiveContent = true;
			}
		}  else if (a_Index == 2) {
			l_bActiveContent = DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
		}  else if (a_Index == 3) {
			long l_LimitLevel = 5L;
			long l_nLevel = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (int)PLAYER_INT.LEVEL);

			if (l_nLevel >= l_LimitLevel) {
				l_bActiveContent = true;
			}
		}  else if (a_Index == 4) {
			l_bActiveContent = true;
		} 

		return l_bActiveContent;
	}

	private string GetSpriteName(long a_Index) {
		string l_SpriteName = string.Empty;

		if (a_Index == 1) {
			l_SpriteName = "ServerCombine_1005";
		} else if (a_Index == 2) {
			l_SpriteName = "ServerCombine_1006";
		} else if (a_Index == 3) {
			l_SpriteName = "ServerCombine_1007";
		} 

		return l_SpriteName;
	}

	/// <summary>
	/// Indices 1 to 4 exist; any other index, including 0, returns false.
	/// </summary>
	private bool IsExistContents(long a_Index) {
		bool l_bExistContent = false;

		if (a_Index == 1) {
			l_bExistContent = true;
		}  else if (a_Index == 2) {
			l_bExistContent = true;
		}  else if (a_Index == 3) {
			l_bExistContent = true;
		}  else if (a_Index == 4) {
			l_bExistContent = true;
		}

		return l_bExistContent;
	}

	/// <summary>
	/// Counts down to the stored world-battle apply time on the object's UILabel. If the object or
	/// label is missing, or the time has already run out, it skips straight to the closing message.
	/// </summary>
	private IEnumerator OnUpdateAdvTimeCoroutine(GameObject a_GO) {
		if (a_GO != null) {
			UILabel l_Label = a_GO.GetComponent<UILabel>();
			if (l_Label != null) {
				long l_Time = CSPlayer.Instance.GetPlayerData(0, (int)PLAYER_DATA.CONTRIBUTOR_WORLD_BATTLE_EVENT_APPLY_DATE_TIME);
				double l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
				TimeSpan l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);

				while (l_TotalSec > 0) {
					// The gradient is switched on once, when under a day remains. For example,
					// 90000 seconds is about 1.04 days, so the gradient starts roughly an hour
					// later, when the value drops below 86400.
					if (!l_Label.applyGradient && l_RemainTime.TotalDays < 1) {
						l_Label.applyGradient = true;
					}

					l_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(l_RemainTime, true);

					yield return new WaitForSeconds(1.0f);

					// Remaining time is fetched again after each wait rather than decremented, so
					// frame hitches or pauses don't make the display drift from the clock.
					l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
					l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);
				}

				// Once time runs out the gradient is cleared, so a reused label starts plain.
				l_Label.applyGradient = false;
			}
		}

		// Waits one frame before telling g44_1 to refresh the child named in the last argument.
		yield return null;

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_0_0_7_Time");
	}

	/// <summary>
	/// Same countdown as the coroutine above, but driven by the guild attack timer and refreshing
	/// the tile 1 time child on g44_1.
	/// </summary>
	private IEnumerator OnUpdatePKTimeCoroutine(GameObject a_GO) {
		if (a_GO != null) {
			UILabel l_Label = a_GO.GetComponent<UILabel>();
			if (l_Label != null) {
				long l_Time = CSPlayer.Instance.GetPlayerData(0, (int)PLAYER_DATA.CONTRIBUTOR_WORLD_BATTLE_ATTACK_GUILD_TIMER);
				double l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
				TimeSpan l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);

				while (l_TotalSec > 0) {
					if (!l_Label.applyGradient && l_RemainTime.TotalDays < 1) {
						l_Label.applyGradient = true;
					}

					l_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(l_RemainTime, true);

					yield return new WaitForSeconds(1.0f);

					l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
					l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);
				}

				l_Label.applyGradient = false;
			}
		}

		yield return null;

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_1_0_7_Time");
	}

	/// <summary>
	/// Same countdown, driven by the growth event's remaining time and refreshing the tile 2 time
	/// child on g44_1.
	/// </summary>
	private IEnumerator OnUpdateGrowthTimeCoroutine(GameObject a_GO) {
		if (a_GO != null) {
			UILabel l_Label = a_GO.GetComponent<UILabel>();
			if (l_Label != null) {
				long l_Time = CSPlayer.Instance.GetPlayerData(0, (int)PLAYER_DATA.CONTRIBUTOR_WORLD_GROWTH_EVENT_REMAIN_DATE_TIME);
				double l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
				TimeSpan l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);

				while (l_TotalSec > 0) {
					if (!l_Label.applyGradient && l_RemainTime.TotalDays < 1) {
						l_Label.applyGradient = true;
					}

					l_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(l_RemainTime, true);

					yield return new WaitForSeconds(1.0f);

					l_TotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(l_Time);
					l_RemainTime = System.TimeSpan.FromSeconds(l_TotalSec);
				}

				l_Label.applyGradient = false;
			}
		}

		yield return null;

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_2_0_7_Time");
	}
	#endregion
}
