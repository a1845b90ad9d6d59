/*
 * On each click, flips a UIButton's enabled state for m_DelayTime seconds. ActiveTrue disables the
 * button and re-enables it after the delay, ActiveFalse does the reverse, and None does nothing. A
 * delay of zero skips the change entirely.
 */
using System.Collections;
using UnityEngine;

public class CSButtonActiveTimer : MonoBehaviour {
	public enum eBUTTON_ACTIVE {
		None,
		ActiveTrue,
		ActiveFalse,
	}

	public eBUTTON_ACTIVE m_Active;
	public float m_DelayTime;

	UIButton m_Button;

	void Start() {
		m_Button = gameObject.GetComponent<UIButton>();
		if (m_Button != null) {
			EventDelegate.Add(m_Button.onClick, OnClickTimer);
		}
	}

	void OnClickTimer() {
		if (m_Active != eBUTTON_ACTIVE.None) {
			if (m_Active == eBUTTON_ACTIVE.ActiveTrue) {
				ActiveTimerOn(m_DelayTime);
			} else if (m_Active == eBUTTON_ACTIVE.ActiveFalse) {
				ActiveTimerOff(m_DelayTime);
			}
		}
	}
	
	public void ActiveTimerOn(float a_Time) {
		if (a_Time != 0f) {
			StartCoroutine(ActiveCoroutine(a_Time, true));
		}
	}

	public void ActiveTimerOff(float a_Time) {
		if (a_Time != 0f) {
			StartCoroutine(ActiveCoroutine(a_Time, false));
		}
	}

	/// <summary>
	/// The opposite state is applied first and the target state after the wait. ActiveTrue with 2 s
	/// leaves the button disabled for 2 s. Repeated clicks start separate coroutines, and the last
	/// to finish sets the final state.
	/// </summary>
	IEnumerator ActiveCoroutine(float a_Time, bool a_Active) {
		if (m_Button != null) {
			m_Button.isEnabled = !a_Active;

			yield return new WaitForSeconds(a_Time);

			m_Button.isEnabled = a_Active;
		}
	}
}
