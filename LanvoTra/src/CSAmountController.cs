/*
 * Holds the context of one pending quantity prompt and carries out the chosen quantity. OnOpenUI
 * stores an ID, a money type and a target object, method name and arguments, then opens the
 * "AmountUI" prefab with the per-unit amount and the number of whole units the total can cover.
 * The UI reports back in one of two ways. OnMessage raises a consumption message for the stored
 * money type, and OnUpdateUI replays the stored method once per chosen unit in a coroutine. The
 * stored fields form a single slot, so a second OnOpenUI replaces the first call's target and
 * money type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class CSAmountController : TSingleton<CSAmountController> {
	long m_ID;
	CSEnum.MONEY_TYPE m_MoneyType = CSEnum.MONEY_TYPE.NONE;

	object m_CallClass;
	string m_CallMethod = string.Empty;
	object[] m_CallParams;

	#region Base Method

	/// <summary>
	/// Only the first instance survives scene loads; any later copy finds more than one and
	/// destroys its own game object.
	/// </summary>
	protected override void Awake() {
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}

	#endregion

	#region Custom

	/// <summary>
	/// The maximum count is an integer division, so a total of 1000 with an amount of 300 gives 3.
	/// An a_Amount of zero throws DivideByZeroException before the UI opens, with the call context
	/// already overwritten.
	/// </summary>
	public void OnOpenUI(long a_ID, CSEnum.MONEY_TYPE a_Type, long a_Total, long a_Amount, object a_Class, string a_Method, object[] a_Params = null) {
		m_ID = a_ID;
		m_MoneyType = a_Type;

		m_CallClass = a_Class;
		m_CallMethod = a_Method;
		m_CallParams = a_Params;

		// 나눠지는 수
		long dwMaxAmount = a_Total / a_Amount;

		TSingleton<UIPrefabManager>.Instance.UIValOpen("AmountUI", a_Amount, dwMaxAmount, false);
	}

	public void OnCloseUI() {
		TSingleton<UIPrefabManager>.Instance.UIDelete("AmountUI");
	}

	public void OnUpdateUI(long a_Amount) {
		MethodCall(a_Amount, m_CallClass, m_CallMethod, m_CallParams);
	}

	/// <summary>
	/// Only GOLD, SILVERCHECK, GOLDMIX and ITEM produce a message. ITEM passes the stored ID and
	/// the amount through the list parameter and sends 0 as the value.
	/// </summary>
	public void OnMessage(long a_Amount) {
		switch (m_MoneyType) {
		case CSEnum.MONEY_TYPE.NONE:
			break;
		case CSEnum.MONEY_TYPE.GOLD:
			MsgSystem2.Instance.OnMessage("SYS_CONSUM_GOLD", 0, a_Amount, null, null, null);
			break;
		case CSEnum.MONEY_TYPE.SILVERCHECK:
			MsgSystem2.Instance.OnMessage("SYS_CONSUM_SILVERCHECK", 0, a_Amount, null, null, null);
			break;
		case CSEnum.MONEY_TYPE.GOLDMIX:
			MsgSystem2.Instance.OnMessage("SYS_CONSUM_GOLDMIX", 0, a_Amount, null, null, null);
			break;
		case CSEnum.MONEY_TYPE.SILVER:
			break;
		case CSEnum.MONEY_TYPE.FOOD:
			break;
		case CSEnum.MONEY_TYPE.ORDER:
			break;
		case CSEnum.MONEY_TYPE.CHAMP:
			break;
		case CSEnum.MONEY_TYPE.ITEM:
			List<long> lstParam = new List<long>();
			lstParam.Add(m_ID);
			lstParam.Add(a_Amount);
			MsgSystem2.Instance.OnMessage("SYS_CONSUM_ITEM", 0, 0, null, lstParam, null);
			break;
		default:
			break;
		}
	}

	// a_LoopCount = 수량, a_Method = 메서드 이름.
	public void MethodCall(long a_LoopCount, object a_Class, string a_Method, object[] a_Params = null) {
		StartCoroutine(MethodCallCoroutine(a_LoopCount, a_Class, a_Method, a_Params));
	}

	IEnumerator MethodCallCoroutine(long a_LoopCount, object a_Class, string a_Method, object[] a_Params = null) {
		TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.General);
		OnCloseUI();

		// Each pass looks the method up by name among public and non-public instance methods and
		// invokes it with the same arguments, then waits 0.4 s. A count of 3 makes three calls
		// over about 1.2 s. A count of zero or less makes no call but still starts and ends the
		// loading view.
		long count = a_LoopCount;
		while (count > 0) {
			count -= 1;
			if (a_Class != null) {
				Type classType = a_Class.GetType();
				var method = classType.GetMethod(a_Method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
				method.Invoke(a_Class, a_Params);
			}

			yield return new WaitForSeconds(0.4f);
		}

		TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
	}

	#endregion
}
