/*
 * Fills and drives the battle screen's UI: toggle handlers react to player input, and Onxxx_
 * callbacks each get a GameObject, two keys and an optional Int64 list, then return a string
 * together with a ScriptNameType. StringName means the string is text, ImageName means it is an
 * image key, and None with null means the callback only changed the object itself (position,
 * alpha, tweens, toggle value). The buff panel state goes both ways. The BuffToggle handlers write
 * it through PlayerPrefsInfo, and the Grid, BuffToggle, BG and FG callbacks read it back to
 * restore the toggle and the tween direction. Tactic and skill targeting share state on the
 * CSBattleUIUpdator singleton. OnChange_TacticsGroup and the skill flow set the selection type,
 * and ToggleEventHandlerOnlyGrid reads it to decide which request a pressed grid item sends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;


public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Keeps the effects of the two named controls in step. The control named by a_Name receives
    /// the NcUvAnimation horizontal offset read from the other control's effects, and its animation
    /// is then reset. Any other name returns at once with no change.
    /// </summary>
    void OnUpdateEffectAttribute(string a_Name)
    {
        // originValue stays 0 until a sender animation is found; isExistEffect stops that default
        // from ever being written to the receiver.
        float originValue = 0.0f;

        string senderName = "";
        string receiverName = "";

        // The mapping is symmetric: whichever of the two controls is named becomes the receiver,
        // and the other one is the sender.
        if (a_Name.Equals("8201_2_1_1_AutoToggle") == true)
        {
            senderName = "8201_2_1_2_SpeedButton";
            receiverName = "8201_2_1_1_AutoToggle";
        }
        else if (a_Name.Equals("8201_2_1_2_SpeedButton") == true)
        {
            senderName = "8201_2_1_1_AutoToggle";
            receiverName = "8201_2_1_2_SpeedButton";
        }
        else
        {
            return;
        }

        bool isExistEffect = false;

        GameObject senderObj = GetGameObject(senderName);
        if (senderObj != null)
        {
            // Passing true also collects components on inactive children, so hidden effects still
            // count as sources.
            CSUIEffectContents[] uiEffectContentsArray = senderObj.GetComponentsInChildren<CSUIEffectContents>(true);
            if (uiEffectContentsArray.Length > 0)
            {
                foreach (CSUIEffectContents contents in uiEffectContentsArray)
                {
                    if (contents.GetStrName() == null)
                        continue;

                    Transform effectTrans = senderObj.transform.FindChild(contents.GetStrName());

                    if (effectTrans != null)
                    {
                        NcUvAnimation uvAnimation = effectTrans.GetComponentInChildren<NcUvAnimation>();
                        if (uvAnimation != null)
                        {
                            isExistEffect = true;
                            // When the sender has several matching effects, each one overwrites
                            // originValue, so the last one found in the loop decides the copied
                            // offset.
                            originValue = uvAnimation.m_fOffsetX;
                        }
                    }
                }
            }
        }

        // If no sender animation was found, the receiver keeps its own offset and is not reset.
        if (isExistEffect)
        {
            GameObject receiverObj = GetGameObject(receiverName);
            if (receiverObj != null)
            {
                CSUIEffectContents[] uiEffectContentsArray = receiverObj.GetComponentsInChildren<CSUIEffectContents>(true);
                if (uiEffectContentsArray.Length > 0)
                {
                    foreach (CSUIEffectContents contents in uiEffectContentsArray)
                    {
                        if (contents.GetStrName() == null)
                            continue;

                        Transform effectTrans = receiverObj.transform.FindChild(contents.GetStrName());

                        if (effectTrans != null)
                        {
                            NcUvAnimation uvAnimation = effectTrans.GetComponentInChildren<NcUvAnimation>();
                            if (uvAnimation != null)
                            {
                                // Every receiver animation found gets the same offset and is then
                                // restarted through ResetAnimation.
                                uvAnimation.m_fOffsetX = originValue;
                                uvAnimation.ResetAnimation();
                            }
                        }
                    }
                }
            }
        }
    }
    
    
    /// <summary>
    /// Handles the left buff panel toggle. Turning it on relays out the UITable under
    /// "8201_1_2_2_Grid" and stores true as the left buff state; turning it off only stores false.
    /// The Onxxx_8201_1_2_* callbacks read the stored state back later.
    /// </summary>
    protected void ToggleEventHandler_8201_1_2_4_BuffToggle(int a_Param, GameObject a_go)
    {
        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                Transform buffGrid = GetUIGameObject("8201_1_2_2_Grid");
                if (buffGrid != null)
                {
                    UITable buffTable = buffGrid.GetComponentInChildren<UITable>();
                    if (toggle.value)
                    {
                        // The table is repositioned only on the on transition, so its entries are
                        // laid out again when the panel opens.
                        buffTable.Reposition();
                        PlayerPrefsInfo.Instance.SetLeftBuffState(true);
                    }
                    else
                    {
                        PlayerPrefsInfo.Instance.SetLeftBuffState(false);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Mirror of the left handler for the right panel. It uses "8201_1_3_2_Grid" and
    /// SetRightBuffState, so the two sides keep separate stored states.
    /// </summary>
    protected void ToggleEventHandler_8201_1_3_4_BuffToggle(int a_Param, GameObject a_go)
    {
        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                Transform buffGrid = GetUIGameObject("8201_1_3_2_Grid");
                if (buffGrid != null)
                {
                    UITable buffTable = buffGrid.GetComponentInChildren<UITable>();
                    if (toggle.value)
                    {
                        buffTable.Reposition();
                        
                        PlayerPrefsInfo.Instance.SetRightBuffState(true);
                    }
                    else
                    {
                        PlayerPrefsInfo.Instance.SetRightBuffState(false);
                    }
                }
            }
        }
    }



    /// <summary>
    /// Handles the left helper group. It ignores input unless the local player's account ID equals
    /// the left side's ID, so only the owner of that side can switch its supporter. Turning a
    /// toggle off sends nothing.
    /// </summary>
    void OnChange_8201_3_1_Group_Helper(int a_Param, GameObject a_GO)
    {
        if (CSPlayer.Instance.GetMyAID() != CSBattleObjectMgr.Instance.GetLeftAID())
            return;

        
        UIToggle helper = a_GO.GetComponent<UIToggle>();                
        // This uses Unity's bool conversion, which is false for a missing or destroyed component.
        if (helper)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("OnChange Left Helper : " + a_Param + helper.value);
            }
            
            if (helper.value)
            {
                // The request is sent only if GetReinforcement returns an entry for a_Param. This
                // handler passes true, and the right-side handler passes false.
                if (GetReinforcement(a_Param, true) != null)
                    TSingleton<CSGamePacket>.Instance.RequestChangeSupportor(a_Param);
            }
    
        }
    }

    /// <summary>
    /// Mirror of the left helper handler, gated on the right side's account ID and calling
    /// GetReinforcement with false.
    /// </summary>
    void OnChange_8201_3_2_Group_Helper(int a_Param, GameObject a_GO)
    {
        if (CSPlayer.Instance.GetMyAID() != CSBattleObjectMgr.Instance.GetRightAID())
            return;

        UIToggle helper = a_GO.GetComponent<UIToggle>();

        if (helper)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("OnChange Right Helper : " + a_Param + helper.value);
            }
            
            if (helper.value)
            {
                if (GetReinforcement(a_Param, false) != null)
                    TSingleton<CSGamePacket>.Instance.RequestChangeSupportor(a_Param);
            }
            
        }
    }
    
    
    /// <summary>
    /// Handles the tactics toggle group. Turning a toggle on stores it in m_SelectedTactics, looks
    /// up the tactic by index a_Param and, if the tactic exists, refreshes the info panel and the
    /// tooltip. Turning a toggle off clears the selection state shared with
    /// ToggleEventHandlerOnlyGrid.
    /// </summary>
    void OnChange_TacticsGroup(int a_Param, GameObject a_GO)
    {
        UIToggle tactics = a_GO.GetComponent<UIToggle>();

        if (tactics)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("OnChange Right Tactics : " + a_Param + tactics.value);
            }

            if (tactics.value)
            {
                // The toggle is remembered before the lookup, so m_SelectedTactics is set even
                // when no tactic exists for a_Param.
                m_SelectedTactics = tactics;

                // The tactic is always looked up under the left side's account ID, whichever side
                // the local player is on.
                Int64 LeftAID = CSBattleObjectMgr.Instance.GetLeftAID();
                LanvoTra.PlayerData.CSTactObject selected = CSBattleObjectMgr.Instance.GetTactObject(LeftAID, a_Param);
                if (selected != null)
                {
                    OnSelectedTactics(selected);        // 하단 부가 정보 갱신
                    
                    // The tooltip is closed immediately every time. It is reopened with the new
                    // content only when isClosedTacticsTip is true.
                    ActTacticsTooltipCloseImmediate();
                    
                    if (isClosedTacticsTip)
                    {
                        UpdateTacticsTooltip(a_Param);
                        ActTacticsTooltipWindowOpen();
                    }

                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g5_9") == true)        // 전투 가운데 튜토리얼인경우 닫기
                    {
                        // The cast assumes that the manager registered under "g5_9" is a CSG5_9.
                        CSG5_9 g5_9 = (CSG5_9)TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_9");
                        g5_9.ActTooltipCloseImmediate();
                    }
                }
            }
            else
            {
                // The reset runs only when a tactic is currently selected, so a second off event
                // in a row does nothing.
                if (m_SelectedTactics != null)
                {
                    // 전술 리턴
                    CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
                    // With the type set back to None, later grid presses in
                    // ToggleEventHandlerOnlyGrid send neither a skill request nor a tactic
                    // request.
                    CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;
                    ActTacticsTooltipCloseImmediate();

                    m_SelectedTactics = null;
                }
            }
        }
    }



    // 지휘관 스킬
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        // The base handler runs first. After that, a pressed grid item whose UIContents key
        // becomes the target is turned into a skill request or a tactic request, depending on the
        // selection type stored on CSBattleUIUpdator.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            // The toggle is the active one in group a_Param, found through NGUI's group lookup; it
            // is not read from a_go.
            UIToggle toggle = UIToggle.GetActiveToggle(a_Param);
            if (toggle != null)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogWarning("ToggleEventHandler toggle.value :" + toggle.value + " toggleName " + toggle.name);
                }

                UIContents ug = a_go.GetComponent<UIContents>();
                if (ug != null)
                {
                    // Only the on transition acts; off events and the None selection type fall
                    // through without any request.
                    if (toggle.value)
                    {
                        if (CSBattleUIUpdator.Instance.nCurSelectedType == CSBattleUIUpdator.SelectType.Skill)
                        {
                            Int64 key = ug.GetKeyValue();
                            if (CSUtils.IsDebug())
                            {
                                Debug.LogWarning("GetContents :" + key);
                            }

                            // Skill targets are accepted only from toggles whose names contain one
                            // of the two BG names. The two branches differ only in their debug
                            // text, and any other toggle name sends nothing.
                            if (toggle.name.Contains("8201_2_2_2_0_BG"))
                            {
                                if (CSUtils.IsDebug())
                                {
                                    Debug.LogWarning("select target left" + key);
                                }
                                // The target key is stored on the shared updator before
                                // RequestUseSkill is called.
                                CSBattleUIUpdator.Instance.nCurTagetID = key;
                                RequestUseSkill();
                                
                                TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);

                            }
                            else if (toggle.name.Contains("8201_2_3_2_0_BG"))
                            {
                                if (CSUtils.IsDebug())
                                {
                                    Debug.LogWarning("select target right" + key);
                                }
                                CSBattleUIUpdator.Instance.nCurTagetID = key;
                                RequestUseSkill();
                                
                                TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                            }
                        }
                        // 전술 이용.
                        else if (CSBattleUIUpdator.Instance.nCurSelectedType == CSBattleUIUpdator.SelectType.Tactics)
                        {
                            Int64 key = ug.GetKeyValue();
                            // Unlike the skill path, the tactic path does not check the toggle
                            // name, so any grid item with UIContents can become the tactic target.
                            CSBattleUIUpdator.Instance.nCurTagetID = key;

                            RequestUseTactics();

                            TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                        }
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);

                    }
                }
                else
                {
                    // A missing UIContents is only logged, and only when CSUtils.IsDebug() is
                    // true.
                    if (CSUtils.IsDebug())
                    {
                        Debug.LogError("cannot find UIContents a");
                    }
                }
            }
        }
    }
    
    #region Custom

    string Onxxx_8201_1_2_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Places the left name label and returns the left player's name. The label sits at x 23 in
        // PVP or auto PVP and at x 13 otherwise, with y -22 in both cases.
        resultType = ScriptNameType.StringName;
        if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
        {
            cgo.transform.localPosition = new Vector3(23.0f, -22.0f, 0.0f);
        }
        else
        {
            cgo.transform.localPosition = new Vector3(13.0f, -22.0f, 0.0f);
        }
        Int64 LeftAID = CSBattleObjectMgr.Instance.GetLeftAID();
        string LeftName = CSUsersInfo.Instance.GetPlayerName(LeftAID);
        return LeftName;
    }

    string Onxxx_8201_1_2_3_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Shows the left level widget only in PVP or auto PVP. Alpha is first set to 0, then
        // raised to 1 for those modes. The callback returns null with None.
        resultType = ScriptNameType.None;
        UIWidget wgt = cgo.GetComponent<UIWidget>();
        if (wgt)
        {
            wgt.alpha = 0;
            if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
            {
                wgt.alpha = 1;
            }
        }
        return null;
    }
    string Onxxx_8201_1_2_3_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns the left player's level as text. When the left ID is 0 or negative, it returns
        // an empty string without a lookup.
        resultType = ScriptNameType.StringName;
        Int64 LeftAID = CSBattleObjectMgr.Instance.GetLeftAID();
        string result = string.Empty;
        if (LeftAID > 0)
            result = CSUsersInfo.Instance.GetPlayerLevel(LeftAID).ToString();
        
        return result;
    }
    
    string Onxxx_8201_1_2_3_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // A fixed caption; it does not depend on the keys.
        resultType = ScriptNameType.StringName;
        return "level";
    }
    
    
    string Onxxx_8201_1_2_2_Grid(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Restores the left buff grid from the stored state. When the panel was stored as closed,
        // TweenScale plays forward; when it was stored as open, nothing happens.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetLeftBuffState();
        if (active == false)
        {
            TweenScale tweenScale = cgo.GetComponent<TweenScale>();
            tweenScale.PlayForward();
        }
        
        return null;
    }
    
    string Onxxx_8201_1_2_4_BuffToggle(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Sets the left buff toggle to the stored state, so the toggle matches the value last
        // saved by ToggleEventHandler_8201_1_2_4_BuffToggle.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetLeftBuffState();
        UIToggle toggle = cgo.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = active;
        }
       
        return null;
    }
    
    string Onxxx_8201_1_2_4_0_BG(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Plays the background tween forward when the stored left state is true and in reverse
        // when it is false.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetLeftBuffState();
        UITweener tween = cgo.GetComponent<UITweener>();
        
        if (active == false)
        {
            tween.PlayReverse();
        }
        else
        {
            tween.PlayForward();
        }
        return null;
    }
    
    string Onxxx_8201_1_2_4_1_FG(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Same rule as the background: the tween plays forward when the stored left state is true
        // and in reverse otherwise.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetLeftBuffState();
        UITweener tween = cgo.GetComponent<UITweener>();
        
        if (active == false)
        {
            tween.PlayReverse();
        }
        else
        {
            tween.PlayForward();
        }
        return null;
    }
    
    string Onxxx_8201_1_3_2_Grid(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the grid restore, reading GetRightBuffState.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetRightBuffState();
        if (active == false)
        {
            TweenScale tweenScale = cgo.GetComponent<TweenScale>();
            tweenScale.PlayForward();
        }
        
        
        return null;
    }
    
    
    string Onxxx_8201_1_3_4_BuffToggle(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the toggle restore.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetRightBuffState();
        UIToggle toggle = cgo.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = active;
        }
        
        return null;
    }
    
    string Onxxx_8201_1_3_4_0_BG(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the background tween.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetRightBuffState();
        UITweener tween = cgo.GetComponent<UITweener>();
        
        if (active == false)
        {
            tween.PlayReverse();
        }
        else
        {
            tween.PlayForward();
        }
        return null;
    }
    
    string Onxxx_8201_1_3_4_1_FG(UnityEngine.GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the foreground tween.
        resultType = ScriptNameType.None;
        string fileName = string.Empty;
        
        Boolean active = PlayerPrefsInfo.Instance.GetRightBuffState();
        UITweener tween = cgo.GetComponent<UITweener>();
        
        if (active == false)
        {
            tween.PlayReverse();
        }
        else
        {
            tween.PlayForward();
        }
        return null;
    }
    
    

    string Onxxx_8201_1_2_2_1_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Chooses the buff line background. With no list it returns null; for _SPECIAL or
        // _CMD_ACTIVE it returns an empty path. For other types it uses the battle object keyed by
        // xxxPar[0]. For example, a total of -5 gives DOWN, while 0 or 3 gives UP.
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;

        if (xxxPar == null)
            return null;

        // keyValue is narrowed to Int32 before it is compared as a buff type.
        if((BTLBuff.BBuffinfoType)(Int32)keyValue  == BTLBuff.BBuffinfoType._SPECIAL)
        {
            path = string.Empty;
        }
        else if ((BTLBuff.BBuffinfoType)(Int32)keyValue == BTLBuff.BBuffinfoType._CMD_ACTIVE)
        {
            path = string.Empty;
        }
        else
        {
            CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(xxxPar[0]);
            // If no battle object exists for the key, the path stays empty.
            if (battleObject != null)
            {
                BTLBuff.BBuffInfo buffInfo = battleObject.GetBBuffInfo((BTLBuff.BBuffinfoType)(Int32)keyValue);

                // 음수
                if (buffInfo != null && buffInfo.GetTotlaValueByBuffType() < 0)
                {
                    path = CSReadOnly.DEF_NAME_BUFF_LINE_DOWN;
                }
                // 양
                else
                {
                    path = CSReadOnly.DEF_NAME_BUFF_LINE_UP;
                }
            }
        }
        

        return path;
    }

    string Onxxx_8201_1_2_2_1_1_FG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Chooses the buff icon. Commander-active buffs take the icon from the AE_Commander table,
        // and all other types take the icon for the buff type. The joined path is then passed
        // through CSUtilManager.LastNextSTR with "/".
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;

        if (xxxPar == null)
            return null;

        string filePath = string.Empty;
        if ((BTLBuff.BBuffinfoType)(Int32)keyValue == BTLBuff.BBuffinfoType._CMD_ACTIVE)
        {
            // The commander icon is looked up only when the list has an entry, with xxxPar[0] as
            // the key.
            if (xxxPar.Count > 0)
            {
                filePath = "Img/" + CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", xxxPar[0]);
            }
        }
        else
        {
            // Because "Img/" is prepended, filePath is never empty on this branch, so the empty
            // check below only matters for the commander branch.
            filePath = "Img/" + CSBuffBasicManager.Instance.GetIconOfBBuffinfoType((BTLBuff.BBuffinfoType)(Int32)keyValue);
        }
        

        // An empty filePath, which happens with a commander-active buff and an empty list, returns
        // an empty string instead of calling LastNextSTR.
        if (string.IsNullOrEmpty(filePath) == false)
        {
            path = CSUtilManager.LastNextSTR(filePath, "/");
        }

        return path;
    }

    string Onxxx_8201_1_2_2_1_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Builds the buff value label. _SPECIAL buffs, a null list, an empty list or a missing
        // battle object all return null.
        resultType = ScriptNameType.StringName;

        if (xxxPar == null)
            return null;

        // The value label is filled only when the list has an entry. The % and x marks are stripped
        // from the text.
        if ((BTLBuff.BBuffinfoType)(Int32)keyValue != BTLBuff.BBuffinfoType._SPECIAL && xxxPar.Count > 0)
        {
            CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(xxxPar[0]);

            if (battleObject != null)
            {
                BTLBuff.BBuffInfo buffInfo = battleObject.GetBBuffInfo((BTLBuff.BBuffinfoType)(Int32)keyValue);

                // For example, "15%" becomes "15" and "1.5x" becomes "1.5". Every lowercase x in
                // the text is removed, not only a trailing one.
                return buffInfo.GetString_TotlaValueByBuffType().Replace("%", string.Empty).Replace("x", string.Empty);
            }
        }

        return null;
    }

    //-------------------------------------------------------------------------------
    string Onxxx_8201_1_3_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Mirror of the left name callback, with the label at x -23 in PVP or auto PVP and x -13
        // otherwise. When the right side has a positive ID, the player's name is used.
        resultType = ScriptNameType.StringName;
        if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
        {
            cgo.transform.localPosition = new Vector3(-23.0f, -22.0f, 0.0f);
        }
        else
        {
            cgo.transform.localPosition = new Vector3(-13.0f, -22.0f, 0.0f);
        }

        Int64 RightAID = CSBattleObjectMgr.Instance.GetRightAID();
        string RightName = string.Empty;
        if (RightAID > 0)
        {
            RightName = CSUsersInfo.Instance.GetPlayerName(RightAID);
        }
        else
        {
            // When there is no positive right ID, the name comes from the TroopsPosition table,
            // keyed by battle variable 14003.
            Int64 TROOPS_POSITION = 0;
            CSBattleObjectMgr.Instance.GetVarValue(14003, out TROOPS_POSITION);

            RightName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", TROOPS_POSITION);
        }
        return RightName;
    }


    string Onxxx_8201_1_3_3_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the level widget visibility: alpha is 1 only in PVP or auto PVP.
        resultType = ScriptNameType.None;
        UIWidget wgt = cgo.GetComponent<UIWidget>();
        if (wgt)
        {
            wgt.alpha = 0;
            if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
            {
                wgt.alpha = 1;
            }

        }
        return null;
    }

    string Onxxx_8201_1_3_3_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Right-side mirror of the level text, empty when the right ID is 0 or negative.
        resultType = ScriptNameType.StringName;
        Int64 RightAID = CSBattleObjectMgr.Instance.GetRightAID();
        string result = string.Empty;
        if (RightAID > 0)
            result = CSUsersInfo.Instance.GetPlayerLevel(RightAID).ToString();

        return result;
    }

    string Onxxx_8201_1_3_3_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // The same fixed caption as on the left side.
        resultType = ScriptNameType.StringName;
        return "level";
    }

    string Onxxx_8201_1_4_AI(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns the image key only when IsFreeWarAI is true; otherwise it returns an empty
        // string.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (CSBattleObjectMgr.Instance.IsFreeWarAI())
        {
            result = "UI_1942";
        }
        return result;
    }

    //=========================================================
    string Onxxx_8201_2_1_3_1_2_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns the commander name for keyValue only when m_centerLeftBattleIconGridBuilder
        // exists; otherwise it returns an empty string.
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (m_centerLeftBattleIconGridBuilder != null)
        {
            result = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
        }
        return result;
    }

    string Onxxx_8201_2_1_3_2_2_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // When the right grid builder exists, the name comes from GetCMDName in PVP and from
        // GetConvertCMDName otherwise. This check uses IsPVP alone, so auto PVP takes the
        // converted name.
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (m_centerRightBattleIconGridBuilder != null)
        {
            if (CSBattleObjectMgr.Instance.IsPVP() == true)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                result = GetConvertCMDName(keyValue);
            }
        }
        return result;
    }

    string Onxxx_8201_2_2_1_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Prefixes the commander level; a level of 7 gives "Lv.7".
        resultType = ScriptNameType.StringName;
        return "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(keyValue).ToString();
    }

    string Onxxx_8201_2_2_1_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Wraps the commander name in a grade color tag and CSReadOnly.LBL_COLOR_HEX_QUIT. Colored
        // grades also get an outline. The normal grade is treated as uncolored, so it gets the
        // black tag and no label effect.
        resultType = ScriptNameType.StringName;
        var sb = new System.Text.StringBuilder();
        string iconKey = string.Empty;
        iconKey = CSCMDBasicInfo.Instance.GetCMDName(keyValue);

        UILabel label = cgo.GetComponent<UILabel>();
        string color = string.Empty;
        color = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
        if (color == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)      // 일반 지휘관 등급(흰색)은 NULL
            color = string.Empty;
        
        if (!string.IsNullOrEmpty(color))
        {
            sb.Append(color);
            sb.Append(iconKey);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            label.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);        // 다음 사항 적용 : 흰색 글자는 검은색 outline으로 (단, 위치 이동에 따른 컬러 변화는 주지 않음)
            sb.Append(iconKey);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            label.effectStyle = UILabel.Effect.None;
        }

        return sb.ToString();
    }

    string Onxxx_8201_2_2_1_5_Portrait(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns a portrait key only when keyValue and the resolved commander TID are both
        // positive; otherwise it returns an empty string.
        resultType = ScriptNameType.ImageName;
        string leaderIconKey = string.Empty;

        if (keyValue > 0)
        {
            Int64 cmdTID = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmdTID > 0)
            {
                leaderIconKey = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTID);
            }
        }

        return leaderIconKey;
    }

    string Onxxx_8201_2_2_1_6_Mos(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string mosKey = string.Empty;

        // Resolves the icon in two table steps: the commander TID gives a mos TID from
        // CMD_CUR_TMOS, and that TID gives MOS_ICON. A non-positive keyValue or TID leaves the
        // result empty.
        if (keyValue > 0)
        {
            Int64 cmdTID = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmdTID > 0)
            {
                Int64 tMosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
                mosKey = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", tMosTID);
            }
        }

        return mosKey;
    }

    //=========================================================
    string Onxxx_8201_2_1_4_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Reads battle variable 14012 into big and counts down as keyValue rises. For example,
        // with big 5, keyValue 1 gives 5 and keyValue 3 gives 3. The count and big are passed as
        // the two format arguments of the localized string.
        resultType = ScriptNameType.StringName;
        string cur = string.Empty;

        long big = 0;
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue(14012, out big);
        long result = big - (keyValue - 1);

        cur = string.Format(CSUtils.GetLocalString("CSBattle_UIManager__5"), result, big);

        return cur;
    }
    //=========================================================
    string Onxxx_8201_4_1_1_SkillName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // For a positive skill key, this sets the active skill name and its gradient, then starts
        // a timed sequence. The bar fills from 0 to 1 between 0.5 s and 1.0 s. The label fades
        // from 3.3 s to 3.5 s. A key of 0 or less returns an empty string and starts no animation.
        resultType = ScriptNameType.StringName;

        string value = string.Empty;
        if (keyValue > 0)
        {
            value = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);

            UILabel skillName = cgo.GetComponent<UILabel>();
            if (skillName)
            {
                // Beneficial skills get a yellow-to-green gradient, and other skills get an
                // orange-to-yellow one.
                bool isBeneficial = TSingleton<CSUIManagerUtils>.Instance.IsBeneficialActiveSkill(keyValue);
                if (isBeneficial)
                {
                    skillName.gradientTop = new Color32(255, 230, 84, 255);     // #FFE654 / 노란색 100% 255
                    skillName.gradientBottom = new Color32(38, 255, 115, 255);  // #26FF73 / 녹색 100% 255
                }
                else
                {
                    skillName.gradientTop = new Color32(255, 118, 31, 255);     // #FF761F / 주황색 100% 255
                    skillName.gradientBottom = new Color32(255, 230, 84, 255);  // #FFE654 / 노란색 100% 255
                }
            }

            // Earlier tweens on the label and the bar are cancelled first, so a repeated call
            // restarts both from the beginning.
            LeanTween.cancel(cgo);
            UIWidget widget = cgo.GetComponent<UIWidget>();
            widget.alpha = 1.0f;

            GameObject barObject = GetGameObject("8201_4_2_Slider");
            UISlider slider = barObject.GetComponent<UISlider>();
            LeanTween.cancel(barObject);

            if (slider != null)
            {
                // The slider is reset to 0 before its tween starts, so the bar always fills from
                // empty.
                slider.value = 0.0f;

                // BAR
                LTDescr d1 = LeanTween.value(barObject, (float sliderValue) =>
                {
                    slider.value = sliderValue;
                }, 0.0f, 1.0f, 0.5f).setEase(LeanTweenType.easeInOutQuart).setDelay(0.5f);
                // Complete 
                d1.setOnComplete(() =>
                {
                    // SkillName FadeExit
                    LeanTween.value(cgo, 1.0f, 0.0f, 0.2f).setDelay(2.3f).setOnUpdate((float a_Value) =>
                    {
                        widget.alpha = a_Value;
                    });
                });
            }
        }
        return value;
    }

    string Onxxx_8201_4_1_1_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Always returns the same image key, whatever the keys are.
        resultType = ScriptNameType.ImageName;

        string value = string.Empty;

        value = "UI_1976";

        return value;
    }
    
    
    
    string Onxxx_8201_4_1_2_SkillName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns the localized string only when keyValue is positive and CurSkillSuccessType
        // equals 10; otherwise it returns an empty string.
        resultType = ScriptNameType.StringName;

        string value = string.Empty;
        if (keyValue > 0)
        {
            if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 10)
            {
                value = CSUtils.GetLocalString("CSBattle_UIManager__1");
            }
        }
        return value;
    }
    //=========================================================
    string Onxxx_8201_2_2_2_9_SkillName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Reads data field 176 of the commander as a passive skill TID and looks up its name. It
        // returns an empty string, never null, when the commander is missing, the TID is not
        // positive or no name is found.
        resultType = ScriptNameType.StringName;
        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);

        string value = string.Empty;
        if (cmd != null)
        {
            Int64 skillTID;
            cmd.GetData(176, out skillTID);

            if (skillTID > 0)
            {
                
                value = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", skillTID);
            }
        }

        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        else
        {
            return value;
        }
    }

    string Onxxx_8201_2_2_2_6_Mos(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Returns the commander's mos icon for a positive keyValue, and an empty string otherwise.
        resultType = ScriptNameType.ImageName;
        string mosKey = string.Empty;

        if (keyValue > 0)
        {
            mosKey = CSCMDBasicInfo.Instance.GetCMDMOSIcon(keyValue);
        }

        return mosKey;
    }

    string Onxxx_8201_2_2_2_4_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        // Builds the same colored name as Onxxx_8201_2_2_1_3_Name. Colored grades get an outline,
        // and the normal grade gets the black tag with no label effect.
        resultType = ScriptNameType.StringName;
        var sb = new System.Text.StringBuilder();
        string iconKey = string.Empty;
        iconKey = CSCMDBasicInfo.Instance.GetCMDName(keyValue);

        string color = string.Empty;
        color = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
        if (color == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)      // 일반 지휘관 등급(흰색)은 NULL
            color = string.Empty;

        UILabel label = cgo.GetComponent<UILabel>();
        if (!string.IsNullOrEmpty(color))
        {
            sb.Append(color);
            sb.Append(iconKey);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            label.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);        // 다음 사항 적용 : 흰색 글자는 검은색 outline으로 (단, 위치 이동에 따른 컬러 변화는 주지 않음)
            sb.Append(iconKey);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            label.effectStyle = UILabel.Effect.None;
        }

        return sb.ToString();
    }
    #endregion



}
