/*
 * Drives the battle screen's commander icons, action-order list, ASP gauge, bact pips and buff
 * tooltips. Per-slot callbacks return strings (label text or texture path) together with a
 * ScriptNameType that tells the caller how to use them. UpdateGridControls stores each grid
 * builder in a field as its grid is built. Later calls such as GetBattleActionIcon,
 * SetBattleIconBactBlue/Red, OnPressSelectUI and GetSkillIcon look children up through those
 * fields, so they only find icons after the matching grid has been built. Last-shown values
 * (LastUpdate_CurForce, LastBlueSiez, LastRedSize, LastUpdate_ASPE) are kept so that later updates
 * can animate from them or add to them.
 */
using System;
using System.Collections;
using System.Text;

using System.Collections.Generic;


using UnityEngine;

/// <summary>
/// Battle
/// </summary>
public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Slot callback for the middle commander bar: it forwards every argument to
    /// InitMiddleCommanderUIProgressBar, which returns an empty string and ScriptNameType.None
    /// because it drives the bar directly.
    /// </summary>
    private string Onxxx_8201_2_3_1_1_ProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long myAID = CSBattleObjectMgr.Instance.GetRightAID();
        return InitMiddleCommanderUIProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }


    /// <summary>
    /// Builds the level label as "Lv." followed by the level; for example, level 12 gives "Lv.12".
    /// </summary>
    private string Onxxx_8201_2_3_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(keyValue).ToString();
    }

    /// <summary>
    /// Returns the commander name wrapped in NGUI color tags and sets the label outline to match. A
    /// keyValue of 0 or less returns an empty string and leaves the label untouched.
    /// </summary>
    private string Onxxx_8201_2_3_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (keyValue > 0)
        {
            string cmdName = string.Empty;

            // PVP battles take the name straight from CSCMDBasicInfo; other battles go through
            // GetConvertCMDName.
            if (CSBattleObjectMgr.Instance.IsPVP() == true)
            {
                cmdName = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                cmdName = GetConvertCMDName(keyValue);
            }
                

            UILabel l = cgo.GetComponent<UILabel>();
            string uicolor = string.Empty;
            // A grade color equal to the normal color constant is cleared, so normal-grade names
            // fall through to the black branch below.
            uicolor = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
            if (uicolor == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)
            {
                uicolor = string.Empty;
            }

            // Graded names get their own color and an outline, and other names are black with no
            // outline. Both branches close with the QUIT tag so the color ends right after the
            // name.
            if (!string.IsNullOrEmpty(uicolor))
            {
                sb.Append(uicolor);
                sb.Append(cmdName);
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                l.effectStyle = UILabel.Effect.Outline;
            }
            else
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);
                sb.Append(cmdName);
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                l.effectStyle = UILabel.Effect.None;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Maps the commander UID to its template ID and reads the CMD_PORTRAIT_FR column of the
    /// CommanderTID table as a texture name. A UID or template ID of 0 or less yields an empty
    /// string.
    /// </summary>
    private string Onxxx_8201_2_3_1_5_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.TextureName;
        string retstr = string.Empty;
        if (keyValue > 0)
        {
            long cmdTid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmdTid > 0)
            {
                retstr = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTid);
            }

        }

        return retstr;
    }

    /// <summary>
    /// Returns the commander's Mos icon texture path, or an empty string when the UID or template
    /// ID is 0 or less.
    /// </summary>
    private string Onxxx_8201_2_3_1_6_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.TextureName;
        string retstr = string.Empty;
        if (keyValue > 0)
        {
            long cmdTid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmdTid > 0)
            {
                // The lookup takes two steps: the template ID selects CMD_CUR_TMOS in Commander2,
                // and that ID selects MOS_ICON in Mos, which is then prefixed with "Img/".
                long mosTID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", cmdTid);
                retstr = "Img/"+CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
            }

        }

        return retstr;
    }

    /// <summary>
    /// Left and right HP slot callbacks both delegate to InitBattleIconCommanderProgressBar, which
    /// also records the force that the middle bar reads later.
    /// </summary>
    private string Onxxx_8201_2_2_2_2_HP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long myAID = CSBattleObjectMgr.Instance.GetLeftAID();
        return InitBattleIconCommanderProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }
   
    private string Onxxx_8201_2_3_2_2_HP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long myAID = CSBattleObjectMgr.Instance.GetLeftAID();
        return InitBattleIconCommanderProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }


    /// <summary>
    /// Sets the middle bar to LastUpdate_CurForce divided by the BT_SPEED player value. For
    /// example, a stored force of 450 and a BT_SPEED of 900 give a bar value of 0.5. Nothing
    /// changes when keyValue is 0 or less or no battle object exists.
    /// </summary>
    private string InitMiddleCommanderUIProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue <= 0)
        {
            return string.Empty;
        }

        long cmdUID = keyValue;
        
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);
        if (bo != null)
        {
            

            // A stored value of -1 means InitBattleIconCommanderProgressBar has not yet recorded a
            // force for this commander. The max value is then used instead, so the bar shows full
            // (1.0).
            int curForce = (int)bo.LastUpdate_CurForce;
            int myForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(cmdUID, CSPlayer.eParameter.BT_SPEED);
            if (curForce == -1)
                curForce = myForce;

            // Clamping the divisor to at least 1 keeps a zero or negative BT_SPEED from dividing
            // by zero; with BT_SPEED 0 and a force of 300, the ratio becomes 300.
            myForce = Mathf.Max(1, myForce);

            float curpersent = (float)curForce / (float)myForce;

            UIProgressBar bar = cgo.GetComponent<UIProgressBar>();
            if (bar != null)
            {
                // The value is reset to 0 first, so the following assignment always starts from 0
                // even when the ratio is unchanged.
                bar.value = 0f;
                bar.value = curpersent;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads CUR_FORCE live from player data, stores it on the battle object for the middle bar,
    /// and sets the icon bar to CUR_FORCE divided by BT_SPEED. A null GameObject or a missing
    /// battle object leaves everything unchanged.
    /// </summary>
    private string InitBattleIconCommanderProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue <= 0)
        {
            return string.Empty;
        }

        long cmdUID = keyValue;
        
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);
        if (bo != null && cgo!= null )
        {
            // Writing LastUpdate_CurForce here replaces the -1 placeholder that
            // InitMiddleCommanderUIProgressBar checks for.
            int curForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(cmdUID, CSPlayer.eParameter.CUR_FORCE);
            bo.LastUpdate_CurForce = curForce;

            int myForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(cmdUID, CSPlayer.eParameter.BT_SPEED);

            myForce = Mathf.Max(1, myForce);

            float curpersent = (float)curForce / (float)myForce;

            UIProgressBar bar = cgo.GetComponent<UIProgressBar>();
            if (bar != null)
            {
                bar.value = 0f;
                bar.value = curpersent + 0.0f;
            }
        }

        return string.Empty;
    }
    

    /// <summary>
    /// (Button)Battle3Menu_Attack
    /// </summary>
    private void OnTouch_8202_2_AttackBtn()
    {
        // Only the active, switched-on toggle of toggle group 1 is used. Its name selects the
        // UIContents whose key value is the commander ID, and that ID is only logged in debug
        // builds.
        UIToggle toggle = UIToggle.GetActiveToggle(1);
        if (toggle != null && toggle.value == true)
        {
            UIContents content = GetUIContents(toggle.name);
            if (content != null)
            {
                long cmdID = content.GetKeyValue();

                if (cmdID <= 0)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.LogError("Can Not Found CMDID");
                    }
                    return;
                }

                if (CSUtils.IsDebug())
                {
                    Debug.Log("CMDID : " + cmdID);
                }

            }
        }
    }

    /// <summary>
    /// Last ASP value applied to the gauge. UpdateASPE treats -1 as having no previous reading and
    /// seeds it from the current value.
    /// </summary>
    public long LastUpdate_ASPE
    {
        get { return _lastUpdate_ASPE; }
        set { _lastUpdate_ASPE = value; }
    }


    /// <summary>
    /// Animates the ASP gauge and its number label from the last reading to the current one over
    /// 0.7 seconds. It also plays a blue one-shot effect on the thumb when the ratio rises and a
    /// red one when it falls.
    /// </summary>
    public void UpdateASPE()
    {
        tr =  GetUIGameObject("8201_1_1_1_1_ProgressBar");
        if (tr != null)
        {
            long REMAIN_ASP = 0;
            long ASP_MAX = 1000;

            // Battle variable 14009 supplies the remaining value; negative readings are raised to
            // 0.
            CSBattleObjectMgr.Instance.m_Battledata.GetVarValue(14009, out REMAIN_ASP);
            if (REMAIN_ASP < 0)
            {
                REMAIN_ASP = 0;
            }
            // On the first update the stored value is seeded with the current reading, so the bar
            // starts without a jump.
            if (LastUpdate_ASPE == -1)
            {
                LastUpdate_ASPE = REMAIN_ASP;
            }

            // The raw reading is stored before the clamp to 1000 below, so LastUpdate_ASPE can
            // hold a value above ASP_MAX.
            long beforeData = LastUpdate_ASPE;
            LastUpdate_ASPE = REMAIN_ASP;

            if (REMAIN_ASP > ASP_MAX)
            {
                REMAIN_ASP = ASP_MAX;
            }

            long serverLeftAID = CSBattleObjectMgr.Instance.GetServerLeftAID();

            // When the server's left side is not the local player, both values are mirrored
            // against ASP_MAX. For example, 300 becomes 700, so the gauge reads from the local
            // player's side.
            if (serverLeftAID != CSPlayer.Instance.GetMyAID())
            {
                beforeData = ASP_MAX - beforeData;
                REMAIN_ASP = ASP_MAX - REMAIN_ASP;
            }


            // Ratios are taken over ASP_MAX = 1000; a mirrored value of 700 gives 0.7.
            float beforeASPRatio = (float)beforeData / (float)ASP_MAX;
            float curASPRatio = (float)REMAIN_ASP / (float)ASP_MAX;
            float delayTime = 0.7f;
            UpdateProgressBar(tr.gameObject, beforeASPRatio, curASPRatio, delayTime, 0);

            labeltr = GetUIGameObject("8201_1_1_1_1_2_1_Label");
            if (labeltr != null)
            {
                UpdateProgressNumberLabel(labeltr.gameObject, (float)(int)beforeData, (float)(int)REMAIN_ASP, delayTime, 0);
            }

            GameObject conponent = GetGameObject("8201_1_1_1_1_2_Thumb");
            if (conponent != null)
            {

                GameObject objEffect = null;
                // When the two ratios are equal, no effect is created and the gauge just animates
                // in place.
                if (beforeASPRatio < curASPRatio)
                {                    
                    objEffect = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("Battle_Gauge_Effect_blue", Vector3.zero, conponent.transform);
                }
                else if (beforeASPRatio > curASPRatio)
                {
                    objEffect = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("Battle_Gauge_Effect_red", Vector3.zero, conponent.transform);
                    
                }

                // Any tween already on the effect is cancelled. The effect is then destroyed once
                // delayTime has passed, matching the bar animation length.
                if (objEffect != null)
                {
                    LeanTween.cancel(objEffect);
                    LeanTween.delayedCall(delayTime, () =>
                    {
                        GameObject.DestroyImmediate(objEffect);

                    });
                }

               

            }

        }
    }

    /// <summary>
    /// Instantly sets the action-order bars to 0 for up to 8 slots. The count is limited by battle
    /// variable 14011 and by GetTotalCurBackOfCMDs.
    /// </summary>
    public void OnResetActionList()
    {
        long TotalCurBackOfCMDs = CSBattleObjectMgr.Instance.GetTotalCurBackOfCMDs();
        int MaxCount = 8;

        long OnCount = 0;
        // OnCount stays 0 if the variable is not read, and then no slot is reset.
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue(14011, out OnCount);


        for (int i = 0; i < MaxCount; i++)
        {
            // Both limits must hold, so with OnCount 5 and 3 commanders only slots 0 to 2 are
            // reset.
            if (i < (int)OnCount && i < TotalCurBackOfCMDs)
            {

                // The loop stops at the first slot past the end of m_ActionList.
                if (i < CSBattleObjectMgr.Instance.m_Battledata.m_ActionList.Count)
                {
                    long commander_UID = CSBattleObjectMgr.Instance.m_Battledata.m_ActionList[i];
                    if (commander_UID > 0)
                    {
                        bool isLeft = false;

                        GameObject objIcon = GetBattleActionIcon(commander_UID, out isLeft);
                        if(objIcon != null)
                        {
                            if(isLeft == true)
                            {
                                hpbar = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_1_3_ProgressBar");

                                // Left and right icons use different child names for their bar, so
                                // the side flag from GetBattleActionIcon chooses which one to
                                // reset.
                                UpdateProgressBar(hpbar, 0f, 0f, 0, 0);
                            }
                            else
                            {
                                hpbar = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_2_3_ProgressBar");

                                UpdateProgressBar(hpbar, 0f, 0f, 0, 0);
                            }
                        }

                    }
                }
                else
                {
                    break;
                }
            }
          
        }
      


    }



    /// <summary>
    /// Animates one commander's action bar and AP label from USED_AP to AP, both scaled over 1000.
    /// For example, 300 and 800 move the bar from 0.3 to 0.8 over 0.5 seconds after the given
    /// delay.
    /// </summary>
    public void UpdateActionAP(float delay, long commander_UID)
    {
        if (commander_UID > 0)
        {
            // The value read as USED_AP is the animation's start value, and the value read as AP
            // is its end value.
            float AP = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, eBTActionList.USED_AP);
            float OnAP = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, eBTActionList.AP);

            float MaxAP = 1000.0f;
            float BeforeAPPersent = (float)AP / MaxAP;
            float CalAPPER = (float)OnAP / MaxAP;

            float delayTime = 0.5f;// 애니 속도

            bool isLeft = false;

            // The side flag decides which child names (…_1_3/…_1_4 or …_2_3/…_2_4) hold the bar
            // and the label.
            GameObject objIcon = GetBattleActionIcon(commander_UID, out isLeft);
            if (objIcon != null)
            {


                GameObject labelAP = null;

                if (isLeft == true)
                {

                    hpbar = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_1_3_ProgressBar");
                    labelAP = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_1_4_AP");
                }
                else
                {

                    hpbar = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_2_3_ProgressBar");
                    labelAP = UIHelper.GetGameObjectInChilds(objIcon, "8201_2_1_3_2_4_AP");
                }

                if (hpbar != null)
                {
                    UpdateProgressBar(hpbar, BeforeAPPersent, CalAPPER, delayTime, delay);
                    UIProgressBar curUIProgressBar = hpbar.GetComponent<UIProgressBar>();
                    if (curUIProgressBar)
                    {
                        GameObject objThumb = curUIProgressBar.thumb.gameObject;
                        // The thumb is shown while the target ratio is below 1 and hidden once the
                        // bar is full or over-full.
                        if (CalAPPER < 1)
                        {
                            objThumb.SetActive(true);
                        }
                        else
                        {
                            objThumb.SetActive(false);
                        }
                    }
                }

                if (labelAP != null)
                {
                    UpdateProgressNumberLabel(labelAP, AP, OnAP, delayTime, delay);
                }
            }
        }

    }

    /// <summary>
    /// Rebuilds an action-order grid from a list of commander UIDs. An empty list leaves the grid
    /// and its existing children untouched.
    /// </summary>
    private void MakeActionListObject(List<long> cmdList, NGUIGridBuilder gridBuilder)
    {
         if (cmdList.Count > 0)
        {
            gridBuilder.ClearAndDestroy(this);
            for (int i = 0, imax = cmdList.Count; i < imax; i++)
            {
                long cmd_UID = cmdList[i];
                // UIDs of 0 or less are skipped, but the index i is still used as the slot key.
                // For example, [5, 0, 7] adds data at slots 0 and 2 only.
                if (cmd_UID > 0)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    data.KeyValue = cmd_UID;

                    gridBuilder.AddData(i, data);
                }
            }
            // The table is built once, after all data has been added.
            gridBuilder.ReMakeTable(this, false);
        }

    }

    /// <summary>
    /// Chooses the centre action grid by commander side and returns the icon keyed by that UID, or
    /// null. isLeft tells the caller which child names to look up.
    /// </summary>
    private GameObject GetBattleActionIcon(long commander_UID, out bool isLeft)
    {
        GameObject retobj = null;

        if (CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID) == true)
        {
            retobj = m_centerLeftBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
            isLeft = true;

        }
        else
        {
            retobj = m_centerRightBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
            isLeft = false;

        }

        return retobj;
    }

    /// <summary>
    /// Slots are 31 units apart and go downward; slot 0 is at y = 0 and slot 3 at y = -93, with x
    /// always 0.
    /// </summary>
    private void GetBattleActionPosition(long desposition, out float xPos, out float yPos)
    {
        xPos = 0;

        yPos = -(desposition * 31);

    }

    /// <summary>
    /// Hides the commander's action icon and parks it at local y = -500. MoveBattleActionIcons
    /// brings it back into view later.
    /// </summary>
    public void InitBattacActionIcons(long commander_UID)
    {
        bool isLeft = false;
        GameObject objIcon = GetBattleActionIcon(commander_UID, out isLeft);

        if (objIcon != null)
        {

            objIcon.SetActive(false);
            objIcon.transform.localPosition = new Vector3(0, -500, 0);

        }
    }


    /// <summary>
    /// Reactivates the icon if it is hidden and tweens it in local space to the y of the given
    /// slot, using easeOutQuad with the given delay and duration.
    /// </summary>
    public void MoveBattleActionIcons(long commander_UID, long desposition, float delay, float playtime)
    {
        bool isLeft = false;
        GameObject objIcon = GetBattleActionIcon(commander_UID, out isLeft);

        if (objIcon != null)
        {
            if (objIcon.activeSelf == false)
            {
                objIcon.SetActive(true);
            }

            float x = 0.0f;
            float y = 0.0f;

            GetBattleActionPosition(desposition, out x, out y);

            iTween.MoveTo(objIcon, iTween.Hash(
                                                        "isLocal", true,
                                                          "x", x,
                                                        "y", y,
                                                        "easetype", "easeOutQuad",
                                                        "time", playtime,
                                                        "delay", delay
                                                          ));


        }
    }




    private float GetBactSize(long bact_count)
    {
        float retvalue = 0.125f * bact_count;

        return retvalue;
    }

    /// <summary>
    /// Adds count to the blue pip count last stored on the battle object, which starts from 0 when
    /// there is no battle object, and applies the sum.
    /// </summary>
    public void PlusBattleIconBactBlue(long commander_UID, long count)
    {

        long value = 0;
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (bo != null)
        {
            value = bo.LastBlueSiez;
        }

        SetBattleIconBactBlue(commander_UID, value + count);
    }

    /// <summary>
    /// A count of 0 means the stored count should be used, so BLUECOUNT is read from battle data.
    /// Negative results are shown as 0.
    /// </summary>
    public void UpdateBattleIconBactBlue(long commander_UID, long count)
    {
        if (count == 0)
        {
            count = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, eBTActionList.BLUECOUNT); 
           
        }


        if (count < 0)
        {
            count = 0;
        }

        SetBattleIconBactBlue(commander_UID, count);

    }


    /// <summary>
    /// Shows count blue pips on the side-panel icon and stores count in LastBlueSiez. The stored
    /// value is written even when the pips cannot be shown.
    /// </summary>
    public void SetBattleIconBactBlue(long commander_UID, long count)
    {
        bool isLeft = false;
        GameObject objIcon = GetBattleIcon(commander_UID, out isLeft); 


        if (objIcon != null)
        {
            NGUIGridBuilder nGUIGridBuilder = null;
            if (isLeft == true)
            {
                nGUIGridBuilder = m_leftBattleIconGridBuilder;
            }
            else
            {
                nGUIGridBuilder = m_rightBattleIconGridBuilder;
            }

            // The child is looked up again by UID in the side's grid builder. That builder is set
            // only once UpdateGridControls has run for that grid.
            GameObject resultObj = nGUIGridBuilder.GetChildByKeyValue(commander_UID);

            if (resultObj != null)
            {


                GameObject conponent = null;
                if (isLeft == true)
                {
                    conponent = UIHelper.GetGameObjectInChilds(resultObj, "8201_2_2_2_7_1_FG");
                }
                else
                {
                    conponent = UIHelper.GetGameObjectInChilds(resultObj, "8201_2_3_2_7_1_FG");
                }
                float scalingValue = GetBactSize(count);

                CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
                if(bo != null)
                {
                    bo.LastBlueSiez = count;
                }


                if (conponent != null)
                {
                    int maxCount = conponent.transform.childCount;

                    // Pips change only when the container has at least count children. Every child
                    // is turned off, then the first count are turned on; for example, 8 children
                    // and a count of 3 leave children 0 to 2 visible.
                    if (maxCount >= count)
                    {
                        for (int i = 0; i < maxCount; i++)
                        {
                            Transform tr = conponent.transform.GetChild(i);
                            tr.gameObject.SetActive(false);

                        }

                        for (int i = 0; i < count; i++)
                        {
                            Transform tr = conponent.transform.GetChild(i);
                            tr.gameObject.SetActive(true);

                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Red counterpart of PlusBattleIconBactBlue, adding to LastRedSize.
    /// </summary>
    public void PlusBattleIconBactRed(long commander_UID, long count)
    {

        long value = 0;
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (bo != null)
        {
            value = bo.LastRedSize;
        }

        SetBattleIconBactRed(commander_UID, value + count);
    }

    /// <summary>
    /// Applies the BLUECOUNT value to the red pips only when it is lower than the stored red count.
    /// For example, a stored count of 5 and a current value of 3 shows 3, while a stored count of 2
    /// leaves the pips unchanged.
    /// </summary>
    public void UpdateBactRedOnUIUpdatorIFMinus(long commander_UID)
    {
        long curValue = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, eBTActionList.BLUECOUNT);

        long lastValue = 0;
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (bo != null)
        {
            lastValue = bo.LastRedSize;
        }

        if (lastValue > curValue)
        {
            SetBattleIconBactRed(commander_UID, curValue);
        }
    }

    /// <summary>
    /// Applies the current BLUECOUNT battle value to the red pips unconditionally.
    /// </summary>
    public void UpdateBattleIconBactRed(long commander_UID)
    {
        
        long curValue = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, eBTActionList.BLUECOUNT);

        SetBattleIconBactRed(commander_UID, curValue);

    }


    /// <summary>
    /// Same steps as SetBattleIconBactBlue, but it uses the FGSub pip containers and stores
    /// LastRedSize.
    /// </summary>
    public void SetBattleIconBactRed(long commander_UID, long count)
    {
        bool isLeft = false;
        GameObject objIcon = GetBattleIcon(commander_UID, out isLeft);


        if (objIcon != null)
        {

            NGUIGridBuilder nGUIGridBuilder = null;
            if (isLeft == true)
            {
                nGUIGridBuilder = m_leftBattleIconGridBuilder;
            }
            else
            {
                nGUIGridBuilder = m_rightBattleIconGridBuilder;
            }

            GameObject resultObj = nGUIGridBuilder.GetChildByKeyValue(commander_UID);

            if (resultObj != null)
            {

                GameObject conponent = null;
                if (isLeft == true)
                {
                    conponent = UIHelper.GetGameObjectInChilds(resultObj, "8201_2_2_2_7_1_FGSub");
                }
                else
                {
                    conponent = UIHelper.GetGameObjectInChilds(resultObj, "8201_2_3_2_7_2_FGSub");
                }
                float scalingValue = GetBactSize(count);


                CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
                if (bo != null)
                {
                    bo.LastRedSize = count;
                }

                if (conponent != null)
                {
                    int maxCount = conponent.transform.childCount;

                    if (maxCount >= count)
                    {
                        for (int i = 0; i < maxCount; i++)
                        {
                            Transform tr = conponent.transform.GetChild(i);
                            tr.gameObject.SetActive(false);

                        }

                        for (int i = 0; i < count; i++)
                        {
                            Transform tr = conponent.transform.GetChild(i);
                            tr.gameObject.SetActive(true);

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs when a grid is (re)built and picks the work by the grid object's name. Each branch
    /// keeps its builder in a field so that icon lookups, pip updates and tooltips can find the
    /// children later.
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
    {
        // Side icon grids list commanders without reinforcements. The icons are built, all
        // disabled, then repositioned from the same list.
        if (uigo.name == "8201_2_2_2_Grid")	//	LeftBattleIcongrid
        {
            m_leftBattleIconGridBuilder = gridBuilder;

            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
            
            MakeBattleIcons_Sub(cmdList, gridBuilder);
           

            DisableAllBattleIcons(true);
           
            RePositioningBattleIcons(cmdList, true, gridBuilder);
        }
        else if (uigo.name == "8201_2_3_2_Grid")      //RightBattleIcongrid
        {
            m_rightBattleIconGridBuilder = gridBuilder;

            cmdList =  CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
            
            MakeBattleIcons_Sub(cmdList, gridBuilder);

            DisableAllBattleIcons(false);
          
            RePositioningBattleIcons(cmdList, false, gridBuilder);
        }
        else if (uigo.name == "8201_2_1_3_1_GridLeft")
        {
            // Centre action grids list the side's battle objects, build one icon per positive UID,
            // then place them with InitPositioningBattleActionList.
            m_centerLeftBattleIconGridBuilder = gridBuilder;

            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(true);

            MakeActionListObject(cmdList, gridBuilder);
           

            InitPositioningBattleActionList(cmdList, true, gridBuilder);
        }
        else if (uigo.name == "8201_2_1_3_2_GridRight")
        {
            m_centerRightBattleIconGridBuilder = gridBuilder;

            cmdList =CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false);

            MakeActionListObject(cmdList, gridBuilder);
          
            InitPositioningBattleActionList(cmdList, false, gridBuilder);
        }
        else if (uigo.name == "8201_1_2_2_Grid")
        {
            // For buff grids the caller's keyValue is the commander whose buffs are listed.
            m_LeftBufIconGridBuilder = gridBuilder;

            long commander_UID = keyValue;
            MakeBuffList(commander_UID, gridBuilder);
        }
        else if (uigo.name == "8201_1_3_2_Grid")
        {
            m_RightBufIconGridBuilder = gridBuilder;

            long commander_UID = keyValue;
            MakeBuffList(commander_UID, gridBuilder);
        }
        else if (uigo.name == "8201_1_2_5_Grid")
        {
            MakeHelpBuffList(true, gridBuilder);
           
        }
        else if (uigo.name == "8201_1_3_5_Grid")
        {
            MakeHelpBuffList(false, gridBuilder);
        }
    }


    /// <summary>
    /// Lists the help buffs held by the first battle object on the given side. A null builder, or
    /// no battle object, leaves the grid as it is.
    /// </summary>
    public void MakeHelpBuffList(bool isLeft, NGUIGridBuilder gridBuilder)
    {
        if (gridBuilder == null)
            return;

        long aid = 0;

        List<long> btocmdList = null;
        if (isLeft == true)
        {
            btocmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(true);
        }
        else
        {
            btocmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false);
        }

        if (btocmdList != null)
        {
            if (btocmdList.Count > 0)
            {
                // The first entry of the side's list is used; an empty or null list leaves aid at
                // 0.
                aid = btocmdList[0];
            }
        }


        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(aid);

        if (bo != null)
        {
            // Existing rows are reset without destroying children before new data is added.
            gridBuilder.InitDataWithoutDelete(this);

            List<LanvoTra.PlayerData.CSBuff> listBuffinfo = bo.GetList_Buff();
            List<long> helpList = new List<long>();

            for (int i = 0; i < listBuffinfo.Count; i++)
            {
                long buffid =  listBuffinfo[i].GetVarValue(eTBLBuff.BUFF_ID);

                long buffType = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", buffid);

                // Only buffs whose CAE_TYPE in AE_Commander is 6 are shown, keyed by buff ID.
                // OnPressHelpBuff later reads that key back as its AE_Commander ID.
                if(buffType == 6)
                {
                    helpList.Add(buffid);
                }
            }


            for (int i = 0; i < helpList.Count; i++)
            {
                LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                data.KeyValue = helpList[i];

                gridBuilder.AddData(i, data);
            }

           
            gridBuilder.AddMakeTable(this, false);



        }

       
    }

    /// <summary>
    /// Fills a buff grid with one row per buff info type and one row per _SPECIAL buff ID. It then
    /// registers a tooltip press handler for each row. A missing battle object or buff list gives
    /// an empty table.
    /// </summary>
    public void MakeBuffList(long commander_UID, NGUIGridBuilder gridBuilder)
    {

        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);

        List<BTLBuff.BBuffinfoType> buffinfo_List = null;
        if (bo != null)
        {
            buffinfo_List = bo.GetList_BattleBuffInfoType(commander_UID);
        }

        if (buffinfo_List == null)
        {
            gridBuilder.InitDataWithoutDelete(this);
            gridBuilder.AddMakeTable(this, false);

            return;
        }

        // Sorting fixes the row order by enum value before rows are added.
        buffinfo_List.Sort();
        int maxCount = buffinfo_List.Count;

        gridBuilder.InitDataWithoutDelete(this); // AddData 전에 오류 방지
        if (maxCount > 0)
        {

            int cnt = 0;
            for (int i = 0; i < maxCount; i++)
            {
                // Ordinary rows carry the enum value as KeyValue and the commander UID in par1.
                // cnt only counts added rows, so the indices stay continuous after skipped
                // _SPECIAL entries.
                if (buffinfo_List[i] != BTLBuff.BBuffinfoType._SPECIAL)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    data.KeyValue = (long)buffinfo_List[i];
                    data.par1 = commander_UID;
                    gridBuilder.AddData(cnt, data);
                    cnt++;
                }
              
            }


            // SPECIAL은 그냥 ID 들어가게 만듬

            List<long> buff_List = bo.GetList_BuffInfo(BTLBuff.BBuffinfoType._SPECIAL);

            if (buff_List != null)
            {
                buff_List.Sort();
                for (int i = 0, imax = buff_List.Count; i < imax; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // Special rows use KeyValue 10 as the marker that OnPressSelectUI checks, with
                    // the buff ID in par1.
                    data.KeyValue = 10;
                    data.par1 = buff_List[i];
                    gridBuilder.AddData(cnt, data);
                    cnt++;
                }
            }

           
            gridBuilder.AddMakeTable(this, false);
           
            // Tooltip events are bound after AddMakeTable, because the children only exist once
            // the table is built.
            for (int i = 0; i < cnt; i++)
            {
                GameObject objSkillIcon = gridBuilder.GetChild(i);

                if(objSkillIcon != null)
                {
                    BoxCollider x = objSkillIcon.GetComponentInChildren<BoxCollider>();

                    // The row index i is passed as the event key, so OnPressSelectUI receives it
                    // as a_KEY and uses it to fetch that row's sort data.
                    TSingleton<CSTooltipManager>.Instance.OnAddEventGrid(i,gridBuilder,gameObject.name,x.name, "OnPressSelectUI");
                }
            }
        }

        // Repositioning runs whether or not rows were added, so an emptied grid collapses too.
        gridBuilder.gameObject.GetComponent<UITable>().Reposition();

    }


    /// <summary>
    /// Opens the s4_1 popup with the text for a buff row. The parent grid's name picks the left or
    /// right builder, and a_KEY is the row index registered in MakeBuffList.
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long a_KEY)
    {
        LanvoTra.SortingData2 a_Data;

        string group_name = a_GO.transform.parent.name;
    
        if (group_name == "8201_1_2_2_Grid")
        {
          
            m_LeftBufIconGridBuilder.GetSortData((int)a_KEY, out a_Data);
        }
        else
        {
            m_RightBufIconGridBuilder.GetSortData((int)a_KEY, out a_Data);
        }

        long Skill_ID = a_Data.KeyValue;
        long commander_UID = a_Data.par1;
        // Capacity 256 and maximum 512: appending past 512 characters throws
        // ArgumentOutOfRangeException.
        StringBuilder sb = new StringBuilder(256, 512); 
        StringBuilder sb2 = new StringBuilder(256, 512);


        // For KeyValue 10, par1 holds an AE_Commander buff ID, even though it is read into
        // commander_UID. The name is shown in bright green, followed by the description.
        if (Skill_ID == 10)
        {
            sb.Append("[");
            sb.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
            sb.Append("]");
            sb.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", commander_UID));
            sb.Append("[-]\n");
            sb.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", commander_UID));

            // Each "{N}" token becomes a line break, and empty pieces are dropped. For example,
            // "A{N}B" gives "A\nB", and "A{N}{N}B" also gives "A\nB".
            string[] retarr = sb.ToString().Split(new string[] { "{N}" }, System.StringSplitOptions.RemoveEmptyEntries);

            if (retarr != null)
            {
                sb.Length = 0;

                for (int i = 0, imax = retarr.Length; i < imax; i++)
                {
                    sb.Append(retarr[i]);


                    if (i < (imax - 1))
                    {
                        sb.Append("\n");
                    }
                }
            }

            sb2.Append(" ");

        }
        else
        {
            CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);

            if (bo != null)
            {
                // For other rows, KeyValue is cast back to a BBuffinfoType and the buff info
                // writes its text into sb and sb2. Only sb reaches the popup.
                BTLBuff.BBuffInfo buffinfo = bo.GetBBuffInfo((BTLBuff.BBuffinfoType)((int)Skill_ID));

                buffinfo.GetString_ToBuffProperty(ref sb, ref sb2, (int)BTLBuff.BBuffProperty.END);
            }
        }

        // The popup only receives text when UIValOpen returns a CSS4_1. When the battle object is
        // missing, sb is still empty here.
        CSS4_1 cs4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);

        if(cs4_1 != null)
        {
            cs4_1.SetText(sb.ToString());
        }


    }


    /// <summary>
    /// Tooltip for a help-buff row: the UIContents key is the AE_Commander ID set by
    /// MakeHelpBuffList.
    /// </summary>
    private void OnPressHelpBuff(GameObject a_GO, long a_KEY)
    {
        if (a_GO != null)
        {
            UIContents content = a_GO.GetComponent<UIContents>();

            long key = content.GetKeyValue();

            StringBuilder sb = new StringBuilder();
          
            // The name is shown in bright green on its own line, and the QUIT tag before the
            // description ends that color.
            sb.Append(CSReadOnly.LBL_COLOR_HEX_GREEN_BRIGHT);
            sb.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", key));
            sb.AppendLine();
          
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            sb.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", key));

            CSS4_1 cs4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);

            if (cs4_1 != null)
            {
                cs4_1.SetText(sb.ToString());
            }
        }

    }

    /// <summary>
    /// Greys out a skill icon by changing the sprite alpha of its 8201_3_3_1_1_2_Mask child.
    /// </summary>
    public void SetDisableColorSkillIcon(long skill_UID)
    {
        GameObject objIcon = GetSkillIcon(skill_UID);

        if (objIcon != null)
        {
            SetSpriteAlphaState(objIcon, "8201_3_3_1_1_2_Mask", true, 1);
        }
    }

    /// <summary>
    /// Turns off box colliders on the skill icon through CSUtilManager so it no longer takes
    /// touches. The change is also logged as a warning.
    /// </summary>
    public void SetDisableTouchEventSkillIcon(long skill_UID)
    {
        GameObject objIcon = GetSkillIcon(skill_UID);

        if (objIcon != null)
        {
            Debug.LogWarning("DisableSkillIcons " + skill_UID);

            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(objIcon, false);
        }

    }

    /// <summary>
    /// Finds a skill icon by UID in m_SkillIconGridBuilder, returning null when no child has that
    /// key.
    /// </summary>
    private GameObject GetSkillIcon(long skill_UID)
    {
        GameObject retobj = null;

        retobj = m_SkillIconGridBuilder.GetChildByKeyValue(skill_UID);

        return retobj;
    }

    public void MakeSkillList(long commander_UID)
    {
    }


    /// <summary>
    /// Sets each listed skill's icon sprite, using the same name for both atlas and sprite. Skills
    /// without an icon in the grid are skipped.
    /// </summary>
    private void SetSpriteSkillIcon(NGUIGridBuilder a_GB, List<CSBattleObjectMgr.SkillListInfo> a_List)
    {
        if (a_List.Count <= 0)
            return;

        GameObject objSkillIcon = null;
        Transform tr = null;
        UISprite sprite = null;
        string iconname = null;

        for (int i = 0; i < a_List.Count; i++)
        {
            // Icons are found by SkillID, so the grid must have been built with skill IDs as key
            // values.
            objSkillIcon = a_GB.GetChildByKeyValue(a_List[i].SkillID);
            if(objSkillIcon == null)
            {
                continue;
            }

            tr = objSkillIcon.transform.FindChild("8201_3_3_1_1_4_Icon");
            if (tr != null)
            {
                sprite = tr.GetComponent<UISprite>();
                if(sprite != null)
                {
                    iconname = GetSkillTypeToSpriteIcon(a_List[i].SkillID);
                    sprite.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas(iconname);
                    sprite.spriteName = iconname;

                    // Skill 971 gets a fixed local rotation with components (0, 180, 0, 0) when
                    // the current attacker is not a left commander. Skill 981 gets it when the
                    // attacker is a left commander, and other skills keep their rotation.
                    if (a_List[i].SkillID == 971)
                    {
                        if (CSBattleObjectMgr.Instance.IsLeftCommander(CSBattleUIUpdator.Instance.nCurAttackerID) == false)
                        {
                            tr.localRotation = new Quaternion(0, 180f, 0, 0);
                        }
                    }
                    else if (a_List[i].SkillID == 981)
                    {

                        if (CSBattleObjectMgr.Instance.IsLeftCommander(CSBattleUIUpdator.Instance.nCurAttackerID) == true)
                        {

                            tr.localRotation = new Quaternion(0, 180f, 0, 0);
                        }
                    }

                }
            }
        }
    }
}
