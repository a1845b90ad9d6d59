/*
 * Shows a reward popup listing the rewards handed to OnOpenUI, and slides its window in from the
 * side and back out when closed. OnOpenUI stores the reward list, refreshes, and asks for a grid
 * update. That update reaches UpdateGridControls, which builds one row per reward key, and each
 * row control is filled by the Onxxx handlers registered in InitUIManager; they look up the
 * RewardInfo by key and branch on reward type. m_IsOpenUI becomes true only when the slide-in
 * finishes, and the enter button, back button and OnCloseUI slide out only while it is true. Input
 * is blocked while either slide runs.
 */
using System.Text;
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public class CSG14_2 : UIManager2
{
    /// <summary>
    /// Set true only in the slide-in completion callback and cleared before the slide-out starts,
    /// so a close request during either slide is ignored.
    /// </summary>
    private bool m_IsOpenUI;
    /// <summary>
    /// Popup effect instance; it is destroyed before a new one is played on open and again on
    /// close.
    /// </summary>
    private GameObject m_EffectGO;
    /// <summary>
    /// Assigned only by OnOpenUI; GetRewardInfo reads it without a null check, so the grid and row
    /// handlers need OnOpenUI to have run first; only the title handler checks it for null.
    /// </summary>
    private QuestDialogManager.RewardListInfo m_rewardInfo;
    
    override protected void OnDestroy()
    {
        Release();
    }

    override protected void InitUIManager()
    {
        // Each handler sets its out resultType to StringName, ImageName or None, which tells the
        // caller how to treat the string it returns.
        SpecialControlHandler.Add("g14_2_1_Window", Onxxx_g14_2_1_Window);
        SpecialControlHandler.Add("g14_2_1_1_3_Title", Onxxx_g14_2_1_1_3_Title);
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_1_Icon", Onxxx_g14_2_1_2_1_1_1_1_Icon);
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_2_Name", Onxxx_g14_2_1_2_1_1_1_2_Name);
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_3_Rarity", Onxxx_g14_2_1_2_1_1_1_3_Rarity);
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_4_Grade", Onxxx_g14_2_1_2_1_1_1_4_Grade);
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_5_Amount", Onxxx_g14_2_1_2_1_1_1_5_Amount);
        SpecialControlHandler.Add("g14_2_1_3_1_1_Name", Onxxx_g14_2_1_3_1_1_Name);
        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    public override void OnBackButton()
    {
        // Back runs the enter button's own onClick delegates, so it takes the same guarded close
        // path and does nothing while m_IsOpenUI is false.
        UIButton EnterBtn = GetGameObject("g14_2_1_3_1_EnterBtn").GetComponent<UIButton>();
        EventDelegate.Execute(EnterBtn.onClick);
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
 
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Fetched before the grid-name check, so m_rewardInfo must be set even when another grid
        // is updated.
        Dictionary<long, RewardInfo> dicReward = GetRewardInfo();
        if (a_GO.name == "g14_2_1_2_1_1_Grid" && a_GridBuilder != null)
        {
            a_GridBuilder.ClearAndDestroy(this);

            // Rows are made only for keys 1..Count; with keys {1, 2, 4}, Count is 3, the loop
            // tests 1, 2 and 3, and only keys 1 and 2 get rows, so key 4 is never shown.
            for (int i = 0; i < dicReward.Count; ++i)
            {
                if (dicReward.ContainsKey(i + 1))
                {
                    var data = new LanvoTra.SortingData2();
                    // This KeyValue comes back as keyValue to the row handlers, which use it as
                    // the dictionary key.
                    data.KeyValue = i + 1;
                    a_GridBuilder.AddData(i, data);
                }
            }
            a_GridBuilder.ReMakeTable(this, false);

            //-------------------------------------------
            // 리스트의 개수에 따라서 리스트를 중앙으로 당김
            // 앵커를 왼쪽으로 했기 때문에 리스트의 절반 길이 만큼 |왼쪽으로 땡길 값을 구함
            //-------------------------------------------
            float removeRightValue = 0f;
            if (dicReward.Count - 1 > 0)
            {
                // Example: 3 rewards with _OneWidth 100 give (2 * 100) / 2 = 100, so the grid
                // moves to x = -100; with 1 reward or none the offset stays 0.
                removeRightValue = ((dicReward.Count - 1) * a_GridBuilder._OneWidth) / 2f;
            }
            a_GO.transform.localPosition = new Vector3(-removeRightValue, a_GO.transform.localPosition.y, a_GO.transform.localPosition.z);
        }
    }

    protected void InitButtonHandler()
    {
        // Binding is by method name string, so renaming OnClick_g14_2_1_3_1_EnterBtn breaks the
        // button.
        EventButtonAdder_ParamGameObject("g14_2_1_3_1_EnterBtn", "OnClick_g14_2_1_3_1_EnterBtn");
    }

    private void OnClick_g14_2_1_3_1_EnterBtn(GameObject a_GO)
    {
        if (m_IsOpenUI == true)
        {
            OnCloseEffect();

            var go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(m_Const_MyUIObjectName, "g14_2_1_Window");
            if (go != null)
            {
                // Cleared before the tween starts so a second click during the slide-out does not
                // start another one.
                m_IsOpenUI = false;

                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                // Stops any slide still running on the window, such as the slide-in, before the
                // slide-out begins.
                LeanTween.cancel(go);
                // Slides the window to x = 1000 over 0.3 seconds; only when it finishes is input
                // restored and this UI deleted by its game object name.
                LeanTween.moveLocalX(go, 1000f, 0.3f).setOnComplete(() =>
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

                    // 게임 다이얼로그 확인 버튼과 겹칠 시
                    if (TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(QuestDialogManager.Const_RewardWindow_MSGID) == false)
                    {
                        // Runs only when OnEndedDialogBox returns false for the reward window
                        // message id.
                        CSBattleObjectMgr.Instance.OnMsg_DialogEnded();
                    }

                    // 인벤토리 열려 있으면, 보상 아이템 정보 표시
                    if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g15_1"))
                    {
                        // Refreshes the inventory item list only if that UI is currently open.
                        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g15_1", "g15_1_2_1_ItemList", 0);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Prefab name used to find this UI's controls through UIPrefabManager.
    /// </summary>
    const string m_Const_MyUIObjectName = "g14_2";

    /// <summary>
    /// Slides the window to x = 0 unless it is already open; m_IsOpenUI stays false until the tween
    /// finishes, so close requests during the slide-in are ignored. The empty string with None
    /// leaves nothing else to apply.
    /// </summary>
    string Onxxx_g14_2_1_Window(GameObject cgo, long KeyVar, long keyValue, out  ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (m_IsOpenUI == false)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            LeanTween.cancel(cgo);
            LeanTween.moveLocalX(cgo, 0f, 0.3f).setOnComplete(() => {
                m_IsOpenUI = true;                
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            });
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns empty when no reward info is set. MISSIONRETURN and BILLRETURN use nPar1 as the row
    /// key for a CSV name lookup, DUNGEON formats nPar1 into a localized string, and any unlisted
    /// type falls to the default text.
    /// </summary>
    string Onxxx_g14_2_1_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        if (m_rewardInfo == null)
            return string.Empty;

        RewardGetRoot nType = m_rewardInfo.GetTitleType();
        long nPar1 = m_rewardInfo.GetTitlePar1();
        
        switch (nType)
        {
            case RewardGetRoot.QUEST:
                return MsgSystem2.Instance.GetConstStr("STR_GET_QUEST");
            case RewardGetRoot.NIKESHOP:
                return MsgSystem2.Instance.GetConstStr("STR_GET_NIKESHOP");
            case RewardGetRoot.LUCKYTEMPLE:
                return MsgSystem2.Instance.GetConstStr("STR_GET_LUCKYTEMPLE");
            case RewardGetRoot.DMT:
                return MsgSystem2.Instance.GetConstStr("STR_GET_DMT");
            case RewardGetRoot.COMPETE:
                return MsgSystem2.Instance.GetConstStr("STR_GET_COMPETE");
            case RewardGetRoot.MAIL:
                return MsgSystem2.Instance.GetConstStr("STR_GET_MAIL");
            case RewardGetRoot.MISSIONRETURN:
                return CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_RETURN_STR", nPar1);
            case RewardGetRoot.BILLRETURN:
                return CSVDataParser.Instance.GetKoreanName("Billing", "BILL_RETURN_STR", nPar1);
            case RewardGetRoot.ITEMUPGRADE:
                return CSUtils.GetLocalString("CSG14_2__3");
            case RewardGetRoot.DUNGEON:
                string strRt2 = string.Format(CSUtils.GetLocalString("CSG14_2__4"), nPar1);
                return strRt2;
            case RewardGetRoot.DAILY:
                return CSUtils.GetLocalString("CSG14_2__5");
            default:
                return CSUtils.GetLocalString("CSG14_2__1");
        }
    }

    string Onxxx_g14_2_1_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        Dictionary<long, RewardInfo> dicReward = GetRewardInfo();
        string rewardIcon = string.Empty;

        // Keys start at 1, so a zero or missing key, or a null entry, leaves the icon empty; the
        // Name and Rarity handlers follow the same pattern.
        if (keyValue > 0 && dicReward.ContainsKey(keyValue))
        {
            var data = dicReward[keyValue];
            if (data != null)
            {
                rewardIcon = GetRewardInfoIcon(data.m_ID, data.m_type);
            }
        }

        return rewardIcon;
    }

    string Onxxx_g14_2_1_2_1_1_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        Dictionary<long, RewardInfo> dicReward = GetRewardInfo();
        string rewardName = string.Empty;

        if (keyValue > 0 && dicReward.ContainsKey(keyValue))
        {
            var data = dicReward[keyValue];
            if (data != null)
            {
                rewardName = GetRewardInfoName(data.m_ID, data.m_type, data.m_amount);
            }
        }

        return rewardName;
    }

    string Onxxx_g14_2_1_2_1_1_1_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        Dictionary<long, RewardInfo> dicReward = GetRewardInfo();
        string rewardRarity = string.Empty;

        if (keyValue > 0 && dicReward.ContainsKey(keyValue))
        {
            var data = dicReward[keyValue];
            if (data != null)
            {
                rewardRarity = GetRewardInfoRarityIcon(data.m_ID, data.m_type);
            }
        }

        return rewardRarity;
    }

    /// <summary>
    /// Works only while cgo is active in the hierarchy. It hides every UISprite under cgo, inactive
    /// ones included, then shows the first starGrade of them with the star sprite; for example, 5
    /// sprites with grade 3 leave 3 shown and 2 hidden. starGrade must not exceed the number of
    /// sprites, since starSprites[j] is indexed directly. repositionNow asks the UIGrid to re-lay
    /// the visible stars.
    /// </summary>
    string Onxxx_g14_2_1_2_1_1_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string grade = string.Empty;
        Dictionary<long, RewardInfo> dicReward = GetRewardInfo();
        if (cgo.activeInHierarchy == true)
        {
            UISprite[] starSprites = cgo.GetComponentsInChildren<UISprite>(true);

            if (starSprites != null)
            {
                for (int i = 0; i < starSprites.Length; ++i)
                {
                    starSprites[i].gameObject.SetActive(false);
                }

                if (dicReward.ContainsKey(keyValue))
                {
                    var rewardInfo = dicReward[keyValue];
                    if (rewardInfo != null)
                    {
                        var starGrid = cgo.GetComponent<UIGrid>();
                        if (starGrid != null)
                        {
                            long starGrade = GetRewardInfoGrade(rewardInfo.m_ID, rewardInfo.m_type);
                            for (int j = 0; j < starGrade; ++j)
                            {
                                starSprites[j].gameObject.SetActive(true);
                                TSingleton<CSUtilManager>.Instance.SetUISprite(starSprites[j].gameObject, "Common_1033");
                            }

                            starGrid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return grade;
    }

    /// <summary>
    /// Always returns an empty string; amounts are instead appended to the name by
    /// GetRewardInfoName.
    /// </summary>
    string Onxxx_g14_2_1_2_1_1_1_5_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string grade = string.Empty;
        return grade;
    }

    string Onxxx_g14_2_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Fixed localized text that does not depend on the reward data.
        return CSUtils.GetLocalString("CSG14_2__2");
    }

    ////////////
    //
    // Process field
    //
    ////////////
    
    //
    // 보상 아이템 정보를 가져옴
    //
    string GetRewardInfoIcon(long a_UID, long a_Type)
    {
        string strIcon = string.Empty;

        // For MONEY rewards a_UID is cast to MoneyType, so that reward's ID holds the currency
        // type; an unknown type gives an empty icon name.
        switch( a_Type )
        {
            case (long)LanvoTra.RewardType.CMD:     // CMD
                strIcon = CSCMDBasicInfo.Instance.GetCMDIconName(a_UID);
                break;
            case (long)LanvoTra.RewardType.ITEM:     // 아이템
                strIcon = CSItemBasicInfo.Instance.GetItemIconName(a_UID);
                break;
            case (long)LanvoTra.RewardType.MONEY:     // 재화
                strIcon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)a_UID);
                break;

            default:
                break;
        }

        return strIcon;
    }

    /// <summary>
    /// Builds the type's name and appends the amount for money and for items whose TID is
    /// overlapable; for example, money with amount 500 becomes "&lt;name&gt; 500". CMD rewards and
    /// non-overlapable items show the name alone, and an unknown type gives an empty string.
    /// </summary>
    string GetRewardInfoName(long a_UID, long a_Type, long a_Amount)
    {
        StringBuilder strName = new StringBuilder();

        switch (a_Type)
        {
            case (long)LanvoTra.RewardType.CMD:     // CMD
                strName.Append(CSCMDBasicInfo.Instance.GetCMDName(a_UID));
                break;
            case (long)LanvoTra.RewardType.ITEM:     // 아이템
                strName.Append(CSItemBasicInfo.Instance.GetItemName(a_UID));
                break;
            case (long)LanvoTra.RewardType.MONEY:     // 재화
                strName.Append(TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)a_UID));
                break;

            default:
                break;
        }

        // 겹칠수 있는 아이템은 갯수 표시
        if (a_Type == (long)RewardType.ITEM)
        {
            // The overlap test is by TID, so the reward ID is converted first.
            long itemUID = CSItemBasicInfo.Instance.GetItemTID(a_UID);
            if (CSItemBasicInfo.Instance.IsOverlapableType_BYTID(itemUID) == true)
            {
                strName.Append(" ");
                strName.Append(a_Amount.ToString() );
            }
        }
        // 돈은 갯수 표시
        else if (a_Type == (long)RewardType.MONEY)
        {
            strName.Append(" ");
            strName.Append(a_Amount.ToString() );
        }

        return strName.ToString();
    }

    string GetRewardInfoRarityIcon(long a_UID, long a_Type)
    {
        // Only items have a rarity background; CMD, money and unknown types return empty.
        string strIcon = string.Empty;
        switch( a_Type )
        {
            case (long)LanvoTra.RewardType.CMD:     // CMD
                break;
            case (long)LanvoTra.RewardType.ITEM:     // 아이템
                strIcon = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_UID);
                break;
            case (long)LanvoTra.RewardType.MONEY:     // 재화
                break;
            default:
                break;
        }

        return strIcon;
    }

    long GetRewardInfoGrade(long a_UID, long a_Type)
    {
        // Stays 0 for money and unknown types, so the grade handler shows no stars for them.
        long starGrade = 0L;

        switch( a_Type )
        {
            case (long)LanvoTra.RewardType.CMD:     // CMD
                starGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_UID);
                break;
            case (long)LanvoTra.RewardType.ITEM:     // 아이템
                starGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_UID);
                break;
            case (long)LanvoTra.RewardType.MONEY:     // 재화
                break;
            default:
                break;
        }

        return starGrade;
    }

    void OnOpenEffect()
    {
        if (m_EffectGO != null)
        {
            // Destroys any previous effect so reopening does not stack effects.
            DestroyImmediate(m_EffectGO);
        }

        Transform gridTF = GetUIGameObject("g14_2_1_2_1_ItemList");      // Grid 이벤트 오브젝트
        if (gridTF != null)
        {
            // Played under the item-list object; if that object is not found, no new effect is
            // made.
            m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_ui_popup", Vector3.zero, gridTF);
        }
    }

    void OnCloseEffect()
    {
        if (m_EffectGO != null)
        {
            // The field is not reset here, so later calls test the same reference again.
            DestroyImmediate(m_EffectGO);
        }
    }

    public void OnOpenUI(QuestDialogManager.RewardListInfo a_rewardInfo)
    {
        // Order matters: the reward info must be stored before Refresh and the grid update,
        // because both read it through the handlers and UpdateGridControls.
        m_rewardInfo = a_rewardInfo;

        Refresh();

        // Triggers UpdateGridControls for the reward grid, which rebuilds the rows from the newly
        // stored info.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid(m_Const_MyUIObjectName, "g14_2_1_2_1_1_Grid", 0);

        // 열릴때 이펙트 추가
        OnOpenEffect();
    }

    Dictionary<long, RewardInfo> GetRewardInfo()
    {
        // Throws if OnOpenUI has not stored reward info yet.
        return m_rewardInfo.GetRewardInfo();
    }

    public void OnCloseUI()
    {
        // Same guarded slide-out as the enter button, but on completion it always calls
        // OnEndedDialogBox(0), never notifies CSBattleObjectMgr, and updates the inventory grid
        // without first checking that it is open.
        if (m_IsOpenUI == true)
        {
            OnCloseEffect();            // 이펙트 삭제

            var go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(m_Const_MyUIObjectName, "g14_2_1_Window");     // 윈도우 오브젝트
            if(go != null)
            {
                m_IsOpenUI = false;

                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                LeanTween.cancel(go);
                LeanTween.moveLocalX(go, 1000f, 0.3f).setOnComplete(() =>
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

                    // 게임 다이얼로그 확인 버튼과 겹칠 시
                    TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(0);

                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g15_1", "g15_1_2_1_ItemList", 0);
                });
            }
        }
    }
}
