/*
 * An alarm badge sprite that attaches itself under a named control of a UI prefab. OnCreateAlarm
 * picks the icon by alarm type and sets a ping-pong scale tween from 1 to 1.2. It then reparents
 * the badge under the control found by name and hides it. Finally it sizes, layers and positions
 * the badge against the nearest parent UIWidget and shows or hides it by the condition.
 * OnUpdateAlarm repeats the position-and-show or hide step later. OnOpen, OnClose and the
 * positioning use the sprite and tween cached in OnCreate, so OnCreateAlarm must run first.
 */
using System.Collections;
using UnityEngine;

public class CSC9_1 : MonoBehaviour {
	UISprite m_Sprite;
	TweenScale m_Tween;

	Vector3 m_ScaleFrom = Vector3.one;
	Vector3 m_ScaleTo = Vector3.one * 1.2f;

	int m_DepthInterval = 100;

	#region BaseMethod

	/// <summary>
	/// If the prefab or the control is not found, the transform keeps its current parent. The badge
	/// always ends this step hidden.
	/// </summary>
	void OnCreate(string a_PrefabName, string a_ControlName, CSAlarmManager.AlarmType a_Type = CSAlarmManager.AlarmType.Normal) {
		string sResult = GetIconString(a_Type);

		m_Sprite = gameObject.GetComponent<UISprite>();
		if (m_Sprite != null) {
			TSingleton<CSUtilManager>.Instance.SetUISprite(gameObject, sResult);
		}

		m_Tween = gameObject.GetComponent<TweenScale>();
		if (m_Tween != null) {
			m_Tween.from = m_ScaleFrom;
			m_Tween.to = m_ScaleTo;
			m_Tween.style = UITweener.Style.PingPong;
		}

		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		Transform tfControl;
		if (uiManager != null) {
			if (uiManager.GetUIGameObject(a_ControlName, out tfControl)) {
				if (tfControl) {
					transform.parent = tfControl;
				}
			}
		}

		OnClose();
	}

	/// <summary>
	/// Any type other than Normal or Time yields an empty sprite name.
	/// </summary>
	string GetIconString(CSAlarmManager.AlarmType a_Type) {
		string sResult = string.Empty;

		if (a_Type == CSAlarmManager.AlarmType.Normal) {
			sResult = "Common_1026";	// Ling!
		} else if (a_Type == CSAlarmManager.AlarmType.Time) {
			sResult = "Common_1047";	// Clock!
		}

		return sResult;
	}

	void OnOpen() {
		m_Sprite.enabled = true;

		m_Tween.enabled = true;
		m_Tween.tweenFactor = -0.01f;
	}

	void OnClose() {
		m_Sprite.enabled = false;

		m_Tween.enabled = false;
		// Resets the scale to 1, so a hidden badge does not keep a mid-pulse size.
		m_Tween.transform.localScale = m_ScaleFrom;
	}

	/// <summary>
	/// GetComponentInParent also checks the parent itself. The badge is drawn 100 depth units above
	/// that widget at a fixed width of 26. With no widget found, the position falls back to zero.
	/// </summary>
	void OnCreateAlarmData(GameObject prevObj = null) {
		Transform tfParent = transform.parent;
		UIWidget uiWidget = tfParent.GetComponentInParent<UIWidget>();
		if (uiWidget != null) {
			m_Sprite.depth = uiWidget.depth + m_DepthInterval;
			m_Sprite.width = GetAlarmSizeRatio(uiWidget);
		}
		transform.localPosition = GetAlarmPosition(uiWidget, prevObj);
	}

	/// <summary>
	/// Positions are in the parent's local space. UpdateAnchors runs first so localSize is current.
	/// For a 200×100 widget and a 26×26 badge, the corner case gives (100−13, 50−13) = (87, 37).
	/// With a visible previous badge at (87, 37), this one goes to (74, 37), on the same row.
	/// </summary>
	Vector3 GetAlarmPosition(UIWidget a_Widget, GameObject prevObj = null) {
		Vector3 vec = Vector3.zero;

		UIWidget uiWidget = a_Widget;
		if (uiWidget != null) {
			uiWidget.UpdateAnchors();
			Vector2 vecWidgetSize = uiWidget.localSize / 2f;
			Vector2 vecAlarmSize = m_Sprite.localSize / 2f;
			
			if (prevObj != null) {
				UISprite sprite = prevObj.GetComponent<UISprite>();
				if (sprite.enabled) {
					Vector3 vecPrevPos = prevObj.transform.localPosition;
					vec = new Vector3(vecPrevPos.x - vecAlarmSize.x, vecPrevPos.y, 0f);
				} else {
					vec = new Vector3(vecWidgetSize.x - vecAlarmSize.x, vecWidgetSize.y - vecAlarmSize.y, 0f);
				}
			} else {
				vec = new Vector3(vecWidgetSize.x - vecAlarmSize.x, vecWidgetSize.y - vecAlarmSize.y, 0f);
			}
		}

		return vec;
	}

	/// <summary>
	/// Returns 26 whatever widget is passed.
	/// </summary>
	int GetAlarmSizeRatio(UIWidget a_Widget) {
		int nRatio = 26;
		
		return nRatio;
	}

	/// <summary>
	/// Waits for the end of the frame and then recomputes the corner position without a previous
	/// badge.
	/// </summary>
	IEnumerator RepositionCoroutine(UIWidget a_Widget) {
		yield return new WaitForEndOfFrame();

		transform.localPosition = GetAlarmPosition(a_Widget);
	}

	void OnUpdatePosition(GameObject prevObj) {
	}

	#endregion

	#region Method

	public void OnCreateAlarm(string a_PrefabName, string a_ControlName, bool a_IsCondition, GameObject prevObj = null, CSAlarmManager.AlarmType a_Type = CSAlarmManager.AlarmType.Normal) {
		OnCreate(a_PrefabName, a_ControlName, a_Type);
		OnCreateAlarmData(prevObj);
		OnUpdateAlarm(a_IsCondition, prevObj);
	}

	/// <summary>
	/// A true condition repositions before showing, so the badge follows the widget's current size;
	/// false only hides it.
	/// </summary>
	public void OnUpdateAlarm(bool a_IsCondition, GameObject prevObj = null) {
		if (a_IsCondition) {
			OnCreateAlarmData(prevObj);
			OnOpen();
		} else {
			OnClose();
		}
	}

	#endregion

	#region Event

	public void OnDestroy() {
		StopCoroutine("RepositionCoroutine");
	}

	#endregion
}
