/*
 * Sends variable-change notices to handlers keyed by variable ID. Subclasses fill _processFunH in
 * InitObserverFuns, and OnVarChanged calls the matching handler. When the old value equals
 * GlobalVar.ErrorValue the change counts as a first arrival and is not dispatched.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSDataObserver
{
    protected delegate void OnDataArrived(long AID, long Var, long newValue, long OldValue);

    protected Dictionary< long, OnDataArrived > _processFunH = new Dictionary< long, OnDataArrived >();

    protected CSDataObserver()
    {
        // This virtual call runs a derived override before that derived constructor's body.
        InitObserverFuns();
    }

    virtual public void InitObserverFuns()
    {
    }

    public void OnVarChanged(long AID, long KeyVar, long newValue, long OldValue)
    {
        if (OldValue == GlobalVar.ErrorValue)
        {
            if (KeyVar == 11038)
            {
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("처음 변수값 도착. 변수:" + KeyVar + " 값: " + newValue);
                }
            }
            return;
        }

        if (_processFunH.ContainsKey(KeyVar) == true)
        {
            _processFunH[KeyVar](AID, KeyVar, newValue, OldValue);
        }
    }
}
