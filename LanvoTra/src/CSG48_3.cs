/*
 * Runs a guild league matchup screen. InitUI starts a coroutine that polls GuildManager every 0.2
 * s, and whenever it holds war-state entries it reads the head entry into gwarStateInfo and plays
 * the animation for that state. The text and image callbacks registered in InitUIManager read the
 * same gwarStateInfo to fill the title, description, guild icons and guild names, and return empty
 * strings until a state has been read. VS animations slide guild panels in and scale the VS logos
 * up, then schedule the reverse animation to end just before the remaining time runs out. A
 * separate coroutine counts the seconds down on a label, and the ONGOING and FINISHED states
 * delete the screen.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LanvoTra.PlayerData;
using LanvoTra;

public class CSG48_3 : UIManager2 {
	bool isPlaying;
	/// <summary>
	/// Assigned only in OnActState; every callback checks it for null, so nothing is shown before
	/// the first state arrives.
	/// </summary>
	GuildManager.GWarStateInfo gwarStateInfo;

	/// <summary>
	/// Panels move along the x axis between ±600 (start) and ±200 (end), and VS logos scale between
	/// 0 and 1.
	/// </summary>
	Vector3 leftStartPos = new Vector3(-600f, 0f, 0f);
	Vector3 leftEndPos = new Vector3(-200f, 0f, 0f);
	Vector3 rightStartPos = new Vector3(600f, 0f, 0f);
	Vector3 rightEndPos = new Vector3(200f, 0f, 0f);
	Vector3 vsStartScale = new Vector3(0f, 0f, 0f);
	Vector3 vsEndScale = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Length of every tween in seconds. It is also subtracted from the remaining time so that the
	/// closing tweens and the fade finish before the deadline.
	/// </summary>
	float fadeTime = 0.5f;

	//==============================================================================
	// Release
	//==============================================================================
	protected override void OnDestroy() {
		Release();
	}

	//==============================================================================
	// OnBackButton
	//==============================================================================
	public override void OnBackButton() {
	}

	//==============================================================================
	// Init
	//==============================================================================
	protected override void InitUIManager() {
		base.InitUIManager();

		// Each key is a control name, and its handler returns the string or image name for that
		// control. The eight slot handlers forward to two shared helpers, passing an index into
		// GWarInfoList.
		SpecialControlHandler.Add("g48_3_0_1_Title", Onxxx_g48_3_0_1_Title);
		SpecialControlHandler.Add("g48_3_0_2_Desc", Onxxx_g48_3_0_2_Desc);
		SpecialControlHandler.Add("g48_3_2_0_0_0_Icon", Onxxx_g48_3_2_0_0_0_Icon);
		SpecialControlHandler.Add("g48_3_2_0_0_1_Label", Onxxx_g48_3_2_0_0_1_Label);
		SpecialControlHandler.Add("g48_3_2_0_1_0_Icon", Onxxx_g48_3_2_0_1_0_Icon);
		SpecialControlHandler.Add("g48_3_2_0_1_1_Label", Onxxx_g48_3_2_0_1_1_Label);
		SpecialControlHandler.Add("g48_3_2_1_0_0_Icon", Onxxx_g48_3_2_1_0_0_Icon);
		SpecialControlHandler.Add("g48_3_2_1_0_1_Label", Onxxx_g48_3_2_1_0_1_Label);
		SpecialControlHandler.Add("g48_3_2_1_1_0_Icon", Onxxx_g48_3_2_1_1_0_Icon);
		SpecialControlHandler.Add("g48_3_2_1_1_1_Label", Onxxx_g48_3_2_1_1_1_Label);

		InitButtonHandler();
	}

	//==============================================================================
	// InitButtonHandler
	//==============================================================================
	protected void InitButtonHandler() {
		EventButtonAdder("g48_2_2_1_0_SearchBtn", "OnClick_SearchBtn");
		EventButtonAdder("g48_2_2_1_1_CancelBtn", "OnClick_CancelBtn");
		EventButtonAdder("g48_2_1_0_4_AttackBtn", "OnClick_AttackBtn");
	}

	//==============================================================================
	// Events
	//==============================================================================
	void OnClick_SearchBtn() {
	}

	void OnClick_CancelBtn() {
	}

	void OnClick_AttackBtn() {
	}

	//==============================================================================
	// Onxxx
	//==============================================================================
	string Onxxx_g48_3_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		//길드 리그 입니다.
		resultType = ScriptNameType.StringName;
		// Only the first list entry's league number is used; with no state or an empty list the
		// title stays empty.
		string strResult = string.Empty;
		if (gwarStateInfo != null) {
			List<GuildManager.GWarInfo> listInfo = gwarStateInfo.GWarInfoList;
			if (listInfo.Count > 0) {
				GuildManager.GWarInfo warInfo = listInfo[0];
				strResult = GuildManager.Instance.GetStrGWarLeagueByLeagueNum(warInfo.leagueNum);
			}
		}
		return strResult;
	}

	string Onxxx_g48_3_0_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		//1L 승리 시 상위 길드 리그 진출\n2L 패배 시 하위 길드 리그 강등
		//1L,2L 상위 리그 진출 결정전\n3L,4L 리그 잔존 결정전
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		// VS_DISPLAY_1 and VS_DISPLAY_1_2 prefix "1" and VS_DISPLAY_2 prefixes "2" to the same
		// localized text; any state not handled here returns an empty string.
		if (gwarStateInfo != null) {
			GWAR_STATE state = gwarStateInfo.GwarState;
			if (state == GWAR_STATE.VS_DISPLAY_1 || state == GWAR_STATE.VS_DISPLAY_1_2) {
				return "1" + CSUtils.GetLocalString("CSG48_3__1");
			} else if (state == GWAR_STATE.VS_DISPLAY_2) {
				return "2" + CSUtils.GetLocalString("CSG48_3__1");
			} else if (state == GWAR_STATE.VS_DISPLAY_2_2) {
				List<GuildManager.GWarInfo> listInfo = gwarStateInfo.GWarInfoList;
				if (listInfo.Count > 0) {
					GuildManager.GWarInfo warInfo = listInfo[0];
					// Rank 1 gives "1,2" and any other rank gives "3,4", e.g. rank 3 → "3,4" plus
					// the second localized text.
					long rank = warInfo.rank;
					if (rank == 1L) {
						return "1,2" + CSUtils.GetLocalString("CSG48_3__2");
					} else {
						return "3,4" + CSUtils.GetLocalString("CSG48_3__2");
					}
				}
			}
		}
		return strResult;
	}

	/// <summary>
	/// Control ids map to list indices 0_0→0, 0_1→1, 1_0→2, 1_1→3, so entries 0 and 1 fill the
	/// first matchup and entries 2 and 3 the second; the label handlers below use the same mapping.
	/// </summary>
	string Onxxx_g48_3_2_0_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 0L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 0L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_GuildIconGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;
		string strResult = string.Empty;
		if (gwarStateInfo != null) {
			List<GuildManager.GWarInfo> listInfo = gwarStateInfo.GWarInfoList;
			// With only two entries, indices 2 and 3 fail this check and the second matchup's
			// icons stay empty.
			if (listInfo.Count > index) {
				GuildManager.GWarInfo warInfo = listInfo[(int)index];
				// A positive FIN_ORIGIN_ID selects that illustration; zero or negative falls back
				// to a fixed image name.
				if (warInfo.FIN_ORIGIN_ID > 0L) {
					strResult = CSCMDBasicInfo.Instance.GetCMDIllustrationName_TID(warInfo.FIN_ORIGIN_ID);
				} else {
					strResult = "UI_1062";
				}
			}
		}
		return strResult;
	}

	string Onxxx_GuildNameGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
		if (gwarStateInfo != null) {
			List<GuildManager.GWarInfo> listInfo = gwarStateInfo.GWarInfoList;
			if (listInfo.Count > index) {
				GuildManager.GWarInfo warInfo = listInfo[(int)index];
				// A guild that Find_Guild cannot resolve leaves the name empty.
				Guild guild = GuildManager.Instance.Find_Guild(warInfo.FIN_GLD_ID);
				if (guild != null) {
					strResult = guild.Name;
				}
			}
		}
		return strResult;
	}

	//==============================================================================
	// 연출
	//==============================================================================
	// 매치업 보여주기
	void OnActVS1() {
		// 길드 리그 결정전
		GameObject groupTitle = GetGameObject("g48_3_1_Title");
		GameObject groupMatchup = GetGameObject("g48_3_2_Matchup");
		// Called after OnActState has stored the new gwarStateInfo.
		RefreshChildren(groupTitle);
		RefreshChildren(groupMatchup);

		// VS
		GameObject vsGroup1 = GetGameObject("g48_3_2_0_0_Left");
		GameObject vsGroup2 = GetGameObject("g48_3_2_1_0_Left");
		GameObject vsGroup3 = GetGameObject("g48_3_2_0_1_Right");
		GameObject vsGroup4 = GetGameObject("g48_3_2_1_1_Right");
		GameObject vsLogo1 = GetGameObject("g48_3_2_0_2_VS");
		GameObject vsLogo2 = GetGameObject("g48_3_2_1_2_VS");

		// 시작 위치로 보내기
		vsGroup1.transform.localPosition = leftStartPos;
		vsGroup2.transform.localPosition = leftStartPos;
		vsGroup3.transform.localPosition = rightStartPos;
		vsGroup4.transform.localPosition = rightStartPos;
		vsLogo1.transform.localScale = vsStartScale;
		vsLogo2.transform.localScale = vsStartScale;

		// 남은 시간 구하기
		System.TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(System.DateTime.Now);
		float remainTime = (float)diffTime.TotalSeconds;
		// Leaves room for the closing tween. With a deadline 10 s away, remainSec = 10 − 1 = 9, so
		// the panels start leaving at 9 s and are gone by 9.5 s.
		float remainSec = remainTime - fadeTime * 2f;

		// VS 연출 실시
		LeanTween.moveLocal(vsGroup1, leftEndPos, fadeTime);
		LeanTween.moveLocal(vsGroup2, leftEndPos, fadeTime);
		LeanTween.moveLocal(vsGroup3, rightEndPos, fadeTime);
		LeanTween.moveLocal(vsGroup4, rightEndPos, fadeTime);
		LeanTween.scale(vsLogo1, vsEndScale, fadeTime);
		LeanTween.scale(vsLogo2, vsEndScale, fadeTime);

		// 라운드가 끝나면 연출 실시
		LeanTween.delayedCall(gameObject, remainSec, () => {
			// VS 연출 실시
			LeanTween.moveLocal(vsGroup1, leftStartPos, fadeTime);
			LeanTween.moveLocal(vsGroup2, leftStartPos, fadeTime);
			LeanTween.moveLocal(vsGroup3, rightStartPos, fadeTime);
			LeanTween.moveLocal(vsGroup4, rightStartPos, fadeTime);
			LeanTween.scale(vsLogo1, vsStartScale, fadeTime);
			LeanTween.scale(vsLogo2, vsStartScale, fadeTime);
		});
	}

	// 결전 카운트 보여주기
	void OnActCountdown() {
		// VS 그룹 위치 조정
		GameObject groupMatchup = GetGameObject("g48_3_2_Matchup");
		// The countdown layout shows only the first matchup, with the matchup group lowered to y
		// −100 and the count group to y −170.
		groupMatchup.transform.localPosition = new Vector3(0f, -100f, 0f);
		RefreshChildren(groupMatchup);

		// 카운트 위치 조정
		GameObject groupCount = GetGameObject("g48_3_3_Count");
		groupCount.transform.localPosition = new Vector3(0, -170f, 0f);

		// VS
		GameObject vsGroup1 = GetGameObject("g48_3_2_0_0_Left");
		// Unlike OnActVS1, both panels here belong to the first matchup (slots 0 and 1).
		GameObject vsGroup2 = GetGameObject("g48_3_2_0_1_Right");
		GameObject vsLogo1 = GetGameObject("g48_3_2_0_2_VS");

		// 시작 위치로 보내기
		vsGroup1.transform.localPosition = leftStartPos;
		vsGroup2.transform.localPosition = rightStartPos;
		vsLogo1.transform.localScale = vsStartScale;

		// 남은 시간 구하기
		System.TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(System.DateTime.Now);
		float remainTime = (float)diffTime.TotalSeconds;
		float remainSec = remainTime - fadeTime * 2f;

		// VS 연출 실시
		LeanTween.moveLocal(vsGroup1, leftEndPos, fadeTime);
		LeanTween.moveLocal(vsGroup2, rightEndPos, fadeTime);
		LeanTween.scale(vsLogo1, vsEndScale, fadeTime);

		// 라운드가 끝나면 연출 실시
		LeanTween.delayedCall(gameObject, remainSec, () => {
			// VS 연출 실시
			LeanTween.moveLocal(vsGroup1, leftStartPos, fadeTime);
			LeanTween.moveLocal(vsGroup2, rightStartPos, fadeTime);
			LeanTween.scale(vsLogo1, vsStartScale, fadeTime);
		});
	}

	// 시간 카운트
	IEnumerator OnActTimeCount() {
		GameObject timeLabelObj = GetGameObject("g48_3_3_0_Label");
		UILabel label = timeLabelObj.GetComponent<UILabel>();
		label.text = string.Empty;
		// Cancels any fade still running from a previous countdown and restores full opacity
		// before counting again.
		LeanTween.cancel(timeLabelObj);
		label.alpha = 1f;

		float remainSec = 0f;
		// Each frame recomputes the seconds left minus fadeTime and shows the truncated value.
		// With a deadline 3.7 s away the label shows "3", and the loop exits once the value
		// reaches 0 or below, e.g. −0.2 shows "0".
		while (remainSec >= 0f) {
			// No null check is needed here because this coroutine is only started by OnActState
			// after gwarStateInfo is assigned.
			System.TimeSpan diffTime = gwarStateInfo.GWarDunRemainTime.Subtract(System.DateTime.Now);
			remainSec = (float)diffTime.TotalSeconds - fadeTime;
			label.text = ((int)remainSec).ToString();
			if (remainSec <= 0f) {
				break;
			}
			yield return null;
		}

		// Fades the label from fully opaque to clear over fadeTime. The next countdown sets the
		// alpha back to 1 when it starts.
		LeanTween.value(timeLabelObj, (float value) => {
			if (label != null) {
				label.alpha = value;
			}
		}, 1f, 0f, fadeTime);
	}

	// 라운드에 따른 연출
	void OnActRound() {
		// Removes this screen from UIPrefabManager by its GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	// 상태 업데이트
	IEnumerator UpdateState() {
		// A single WaitForSeconds is reused for every poll instead of allocating a new one each
		// time.
		WaitForSeconds waitGWarStateInfo = new WaitForSeconds(0.2f);
		int gwarStateInfoCount = 0;
		while (true) {
			gwarStateInfoCount = GuildManager.Instance.GetGwarStateInfoCount();
			if (gwarStateInfoCount > 0) {
				// Yielding the started coroutine waits until OnActState finishes, including its
				// wait until the deadline, so the next poll comes only after the current state's
				// time has passed plus 0.2 s.
				yield return StartCoroutine("OnActState");
			}
			yield return waitGWarStateInfo;
		}
	}

	// 상태에 따른 연출
	IEnumerator OnActState() {
		// 리그 상태 정보 가져오기
		gwarStateInfo = GuildManager.Instance.GetGwarStateInfoInHead();

		// 남은 시간 구하기
		System.TimeSpan diffTime = gwarStateInfo.GWarDunRemainTime.Subtract(System.DateTime.Now);
		// Truncated to whole seconds, e.g. 9.8 s becomes 9, and used below as the wait before the
		// next poll.
		long diffSec = (long)diffTime.TotalSeconds;

		GWAR_STATE state = gwarStateInfo.GwarState;
		// States not listed here, such as VS_DISPLAY_2 and VS_DISPLAY_2_2, play no animation but
		// still restart the countdown below.
		switch (state) {
		case GWAR_STATE.VS_DISPLAY_1:
			OnActVS1();
			break;
		case GWAR_STATE.VS_DISPLAY_1_2:
			OnActCountdown();
			break;
		case GWAR_STATE.ONGOING:
		case GWAR_STATE.FINISHED:
			OnActRound();
			break;
		}

		// Stopping by name before starting keeps a single countdown writing to the label.
		StopCoroutine("OnActTimeCount");
		StartCoroutine("OnActTimeCount");
		yield return new WaitForSeconds(diffSec);
	}

	//==============================================================================
	//
	//==============================================================================
	public void InitUI() {
		// Entry point of the screen; no state is polled until this is called.
		StartCoroutine("UpdateState");
	}

}
