/*
 * Shows the time elapsed since GuildManager's PDunStartTime. InitUIManager registers the one label
 * handler and starts UpdateElapsed. Each frame, UpdateElapsed sends the elapsed milliseconds,
 * measured on CSTimeManager's synced clock, to that label. OnDestroy stops the coroutine by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;



public class CSG22_6 : UIManager2 {
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.gameObject.name);
	}

	protected override void OnDestroy()
	{
		Release();
		StopCoroutine("UpdateElapsed");
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		SpecialControlHandler.Add("g22_6_0_0_Elapsed", Onxxx_g22_6_0_0_Elapsed);

		StartCoroutine("UpdateElapsed");
	}
	
	#region SpecialHandler
	/// <summary>
	/// The handler builds a DateTime from zero plus the elapsed seconds and prints minutes, seconds
	/// and hundredths. For example, 62500 ms gives 62.5 s and "01:02.50". Hours are not shown, and
	/// zero or negative input gives an empty string.
	/// </summary>
	private string Onxxx_g22_6_0_0_Elapsed(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        resultType = ScriptNameType.StringName;
        string localString = string.Empty;
	    if (keyValue > 0)
	    {
	        double pSec = keyValue / 1000.0f;
            System.DateTime pTime = new DateTime();
            pTime = pTime.AddSeconds(pSec);
            localString = string.Format("{0:mm:ss.ff}", pTime);
	    }
        return localString;
	}
	#endregion

	#region Coroutine
	/// <summary>
	/// The loop runs until OnDestroy stops it, sending one update per frame through yield return
	/// null.
	/// </summary>
	IEnumerator UpdateElapsed()
    {
        while (true)
        {
            DateTime pCurTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
            System.TimeSpan pElapsedTime = pCurTime.Subtract(GuildManager.Instance.PDunStartTime);
            long pTotalMilli = (long)pElapsedTime.TotalMilliseconds;
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_6", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
				0, pTotalMilli, "g22_6_0_0_Elapsed");
            yield return null;
        }
    }
	#endregion
}
