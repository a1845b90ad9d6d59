/*
 * Drives a four-tab guild war window. Tab 0 shows the score and apply state, tab 1 a grid of
 * ranked guilds, tab 2 a grid of per-member results, and tab 3 two grids for applicants and
 * confirmed participants. InitUIManager registers one display callback per control name; each
 * callback gets the control, a KeyVar and a keyValue and returns a string plus a ScriptNameType.
 * The Update methods load ids into UIReuseGrid rows and then redraw them, which runs those
 * callbacks for every cell. InitUI selects tab 0, which sets mCurrentTab and calls
 * RefreshTabContents to show one page and refresh it; the button and popup handlers send requests
 * through CSGamePacket.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds on UIManager2, which provides the SpecialControlHandler table, the Event*Adder helpers
/// and the GetGameObject, RefreshChildren and RefreshControl lookups used below.
/// </summary>
public class CSG48_1 : UIManager2
{
    /// <summary>
    /// Index of the shown tab, from 0 to 3. It is set only in OnChangeTab and used both as the
    /// child index under g48_1_3_Group and as the branch in UpdateTab, so the toggle params, the
    /// child order of the tab groups and UpdateTab's branches must all agree.
    /// </summary>
    private int mCurrentTab;

    /// <summary>
    /// Assigned by UpdateGWarInfoList and by UpdateApplicantList, so it refers to whichever of
    /// those two grids was filled last.
    /// </summary>
    private UIReuseGrid mApplicantGrid;
    /// <summary>
    /// Assigned each time UpdateParticipantList finds the participant grid.
    /// </summary>
    private UIReuseGrid mParticipantGrid;

    /// <summary>
    /// Unity calls this when the window object is destroyed; cleanup is handed to the inherited
    /// Release.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Runs the base setup first and then maps control names to display callbacks, so a callback is
    /// found only when its name string exactly matches the control's name. The same header handler
    /// can serve several controls: Onxxx_RankColumnLabel and Onxxx_LevelColumnLabel are registered
    /// for both the rank grid header and the info grid header, at different column positions.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();
        // The apply button container and its label. The label's text and the button's visibility
        // are computed separately, by the two handlers defined further down.
        SpecialControlHandler.Add("g48_1_3_0_2_1_Btn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_Btn));
        SpecialControlHandler.Add("g48_1_3_0_2_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_1_0_Label));

        // Captions for the four tab toggles. Each handler returns a fixed localized string.
        SpecialControlHandler.Add("g48_1_2_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_0_1_Name));
        SpecialControlHandler.Add("g48_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_1_1_Name));
        SpecialControlHandler.Add("g48_1_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_2_1_Name));
        SpecialControlHandler.Add("g48_1_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_3_1_Name));

        // Header row of the guild ranking grid (tab 1), in the column order rank, league, flag,
        // level, guild name, master and power.
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RankColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LeagueColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_FlagColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LevelColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildNameColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildMasterColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildPowerColumnLabel));

        // Cells of one ranking row. Their handlers treat keyValue as a guild id and KeyVar as the
        // row index.
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_1_Rank));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_2_League", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_2_League));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_3_Flag", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_3_Flag));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_4_Level));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_5_GuildName", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_5_GuildName));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_6_MasterName", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_6_MasterName));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_7_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_7_Power));

        // Header row of the member result grid (tab 2). Level is the second column here, while it
        // is the fourth in the ranking header.
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RankColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LevelColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildMemberColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildPositionColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_WinRateColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_WinColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LoseColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_7_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_PointColumnLabel));

        // Cells of one result row. Their handlers treat keyValue as a member account id.
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_1_Rank));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_4_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_4_Position));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_5_WinRate", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_5_WinRate));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_6_Win", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_6_Win));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_7_Lose", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_7_Lose));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_8_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_8_Point));

        // Cells of one applicant row on tab 3. The state button here is the approve button wired
        // to OnClick_MemberEntryBtn.
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_1_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_1_Position));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_4_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_4_Power));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_5_StateBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_5_StateBtn));

        // Cells of one participant row on tab 3. The Position cell is a popup that is filled by
        // its display handler and also wired to OnChangeRole in InitPopupListHandler.
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_1_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_1_Position));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_1_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_4_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_4_Power));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_5_StateBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_5_StateBtn));

        // Event wiring runs after the display callbacks are registered, and it runs inside the
        // same init pass.
        InitButtonHandler();
        InitToggleHandler();
        InitPopupListHandler();
    }

    /// <summary>
    /// Plain adders call a handler with no arguments. The _ParamGameObject adders pass the clicked
    /// button's GameObject, and the row handlers read the row's account id from its UIContents.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g48_1_1_0_Close", "OnBackButton");

        EventButtonAdder("g48_1_3_0_0_0_RewardInfoBtn", "OnClick_RewardInfoBtn");
        EventButtonAdder("g48_1_3_0_2_1_1_Btn", "OnClick_GwarApplyBtn");
        EventButtonAdder_ParamGameObject("g48_1_3_3_0_2_0_0_5_StateBtn", "OnClick_MemberEntryBtn");
        EventButtonAdder_ParamGameObject("g48_1_3_3_1_2_0_0_5_StateBtn", "OnClick_MemberCancelBtn");
    }

    /// <summary>
    /// The last argument becomes OnChangeTab's param. Each value must equal the position of its
    /// page under g48_1_3_Group, and the position of its toggle under g48_1_2_TabGroup, used by
    /// SelectTab.
    /// </summary>
    private void InitToggleHandler()
    {
        EventToggleAdder("g48_1_2_0_Tab", "OnChangeTab", 0);
        EventToggleAdder("g48_1_2_1_Tab", "OnChangeTab", 1);
        EventToggleAdder("g48_1_2_2_Tab", "OnChangeTab", 2);
        EventToggleAdder("g48_1_2_3_Tab", "OnChangeTab", 3);
    }

    /// <summary>
    /// The only popup is the per-row role selector in the participant grid.
    /// </summary>
    protected void InitPopupListHandler()
    {
        EventPopupListAdder("g48_1_3_3_1_2_0_0_1_Position", "OnChangeRole");
    }

    /// <summary>
    /// Opens the g48_4 window through UIPrefabManager, casts it to CSG48_4 and initializes it with
    /// 1. The cast fails if the opened prefab carries a different manager type.
    /// </summary>
    void OnClick_RewardInfoBtn()
    {
        CSG48_4 pDlg = (CSG48_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g48_4", true, false);
        pDlg.InitUI(1);
    }

    /// <summary>
    /// Toggles the local player's own apply state. The member entry is looked up in the player's
    /// guild by their account id, and if there is no such entry nothing is sent.
    /// </summary>
    void OnClick_GwarApplyBtn()
    {
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        LanvoTra.PlayerData.GuildMember applyMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, CSPlayer.Instance.GetMyAID());
        if (applyMember != null)
        {
            // The APPLY value set here is replaced by the branch below in both cases.
            long kind = (int)LanvoTra.PROTOCOL.GUILD_GWAR_APPLY_REQ.eKIND.APPLY;
            // Only NO_APPLY leads to APPLY, and every other state sends CANCEL. This uses the same
            // test as the button label handler, so the request sent always matches the text on the
            // button (CSG48_1__1 for apply).
            if (applyMember.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.NO_APPLY)
                kind = (int)LanvoTra.PROTOCOL.GUILD_GWAR_APPLY_REQ.eKIND.APPLY;
            else
                kind = (int)LanvoTra.PROTOCOL.GUILD_GWAR_APPLY_REQ.eKIND.CANCEL;
            // Targets the player's own account id and passes 0 as the third argument.
            TSingleton<CSGamePacket>.Instance.RequestGWarApply(kind, CSPlayer.Instance.GetMyAID(), 0);
        }
    }

    /// <summary>
    /// Approves one applicant. The account id comes from the UIContents on the clicked row's
    /// button, and the StateBtn handler enables this button only for members in GWAR_APPLY state.
    /// </summary>
    void OnClick_MemberEntryBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        long aid = contents.GetKeyValue();

        long kind = (int)LanvoTra.PROTOCOL.GUILD_GWAR_APPLY_REQ.eKIND.APPROVAL_PARTICIPATION;
        TSingleton<CSGamePacket>.Instance.RequestGWarApply(kind, aid, 0);
    }

    /// <summary>
    /// Removes one participant using the row's account id. The matching StateBtn handler enables
    /// this button only for members in GWAR_PARTICIPATION state.
    /// </summary>
    void OnClick_MemberCancelBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        long aid = contents.GetKeyValue();

        long kind = (int)LanvoTra.PROTOCOL.GUILD_GWAR_APPLY_REQ.eKIND.CANCEL_PARTICIPATION;
        TSingleton<CSGamePacket>.Instance.RequestGWarApply(kind, aid, 0);
    }

    /// <summary>
    /// The toggle handler can run for a toggle turning off as well as one turning on. The value
    /// check skips the off case, so a tab switch updates mCurrentTab and refreshes only once, for
    /// the tab being selected.
    /// </summary>
    void OnChangeTab(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value == true) // 누른 상태로
                {
                    mCurrentTab = param;
                    RefreshTabContents();
                }
            }
        }
    }

    /// <summary>
    /// Sends the role picked in a participant row's popup. The role is the position of the selected
    /// text in the popup's items.
    /// </summary>
    void OnChangeRole(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        long aid = contents.GetKeyValue();
        UIPopupList comp = a_GO.GetComponent<UIPopupList>();
        string strValue = comp.value;
        // The items are built in GWAR_ROLE order 0, 1, 2 by the Position handler, so the position
        // equals the role value; picking the third entry sends 2. If the text is not in the list,
        // IndexOf gives -1 and nothing is sent.
        int idx = comp.items.IndexOf(strValue);
        if (idx >= 0)
        {
            TSingleton<CSGamePacket>.Instance.RequestChangedRole(aid, idx);
        }
    }

    /// <summary>
    /// The four tab caption handlers ignore their key arguments and each returns one localized
    /// string.
    /// </summary>
    string Onxxx_g48_1_2_0_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__3");
        return strReturnScriptName;
    }

    string Onxxx_g48_1_2_1_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__4");
        return strReturnScriptName;
    }

    string Onxxx_g48_1_2_2_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__5");
        return strReturnScriptName;
    }

    string Onxxx_g48_1_2_3_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__6");
        return strReturnScriptName;
    }

    /// <summary>
    /// Shows or hides the apply button by setting its widget alpha. It returns an empty string with
    /// ScriptNameType.None, so no text is written. When keyValue is 0 or less, the alpha is left as
    /// it was.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_Btn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                bool isShow = false;
                long isOpen;
                // Reads global field 12010 into isOpen. Only the values 1 and 2 make the button
                // visible, and every other value sets alpha to 0.
                LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12010L, out isOpen);
                if (isOpen == 1 || isOpen == 2)
                {
                    isShow = true;
                }
                if (isShow)
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
                }
            }
        }
        return strReturnScriptName;
    }

    /// <summary>
    /// Label for the local player's apply button: CSG48_1__1 while the player is in NO_APPLY state,
    /// and CSG48_1__2 for any other state. If the player has no member entry, the label is empty.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_1_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;

        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        LanvoTra.PlayerData.GuildMember applyMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, CSPlayer.Instance.GetMyAID());
        if (applyMember != null)
        {
            if (applyMember.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.NO_APPLY)
                strReturnScriptName = CSUtils.GetLocalString("CSG48_1__1");
            else
                strReturnScriptName = CSUtils.GetLocalString("CSG48_1__2");
        }
        return strReturnScriptName;
    }
   
    /// <summary>
    /// The column header handlers ignore their arguments and return fixed localized strings. The
    /// keys are not in column order; the flag header uses CSG48_1__19.
    /// </summary>
    string Onxxx_RankColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__7");
        return strReturnScriptName;
    }

    string Onxxx_LeagueColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__8");
        return strReturnScriptName;
    }

    string Onxxx_FlagColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__19");
        return strReturnScriptName;
    }

    string Onxxx_LevelColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__9");
        return strReturnScriptName;
    }

    string Onxxx_GuildNameColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__10");
        return strReturnScriptName;
    }

    string Onxxx_GuildMasterColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__11");
        return strReturnScriptName;
    }

    string Onxxx_GuildPowerColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__12");
        return strReturnScriptName;
    }

    string Onxxx_GuildMemberColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__13");
        return strReturnScriptName;
    }

    string Onxxx_GuildPositionColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__14");
        return strReturnScriptName;
    }

    string Onxxx_WinRateColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__15");
        return strReturnScriptName;
    }

    string Onxxx_WinColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__16");
        return strReturnScriptName;
    }

    string Onxxx_LoseColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__17");
        return strReturnScriptName;
    }

    string Onxxx_PointColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        strReturnScriptName = CSUtils.GetLocalString("CSG48_1__18");
        return strReturnScriptName;
    }
    
    /// <summary>
    /// Rank text is the row index plus one, so KeyVar 0 shows "1" and KeyVar 9 shows "10".
    /// UpdateGWarRankList stores each row's zero-based index with SetKeyName.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_1_Rank(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = (KeyVar + 1).ToString();
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Returns the league text for the guild id only when the guild is known to GuildManager.
    /// Otherwise the cell stays empty.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_2_League(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                    strReturnScriptName = LanvoTra.PlayerData.GuildManager.Instance.GetStrGWarLeagueByGuildID(keyValue);
                }
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_1_1_1_0_0_3_Flag(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                }
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Prints the guild's value for data field 18003 as a plain integer, or empty when the guild is
    /// not found.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_4_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                    long value;
                    guild.GetData(18003L, out value);
                    strReturnScriptName = value.ToString();
                }
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_1_1_1_0_0_5_GuildName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                    strReturnScriptName = guild.Name;
                }
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Guild data field 18005 is read as an account id and passed to GetPlayerName to get the name
    /// shown.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_6_MasterName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                    long value;
                    guild.GetData(18005L, out value);
                    strReturnScriptName = CSUsersInfo.Instance.GetPlayerName(value);
                }
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Guild data field 18019 is formatted by GetString_Currency, not by a plain ToString.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_7_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
                if (guild != null)
                {
                    long value;
                    guild.GetData(18019L, out value);
                    strReturnScriptName = CSUtils.Instance.GetString_Currency(value);
                }
            }
        }
        return strReturnScriptName;
    }
   
    /// <summary>
    /// Same rank rule as the ranking grid: KeyVar plus one. UpdateGWarInfoList stores each row's
    /// index with SetKeyName.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_1_Rank(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = (KeyVar + 1).ToString();
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Shows the level only when GetPlayerLevel returns more than 0, so an unknown player shows a
    /// blank cell instead of "0".
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long value = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
                if (value > 0)
                {
                    strReturnScriptName = value.ToString();
                }
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_2_1_1_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = CSUsersInfo.Instance.GetPlayerName(keyValue);
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Maps the member's duty id to a display name from the GLDMG_NAME column of the GuildMGrade
    /// table. A duty id of 0 or less leaves the cell blank.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_4_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long dutyID = LanvoTra.PlayerData.GuildManager.Instance.GetDutyID(keyValue);
                if (dutyID > 0)
                {
                    strReturnScriptName = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", dutyID);
                }
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Win rate is win / (win + lose) * 100, formatted with at most one decimal and a percent sign.
    /// For example, 3 wins and 1 loss give "75%", 1 win and 2 losses give 33.33 shown as "33.3%",
    /// and 0 and 0 give "0%". A member not found in their guild also shows "0%".
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_5_WinRate(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
                LanvoTra.PlayerData.GuildMember member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, keyValue);
                long win = 0;
                long lose = 0;
                float winRate = 0.0f;
                if (member != null)
                {
                    member.GetData(18112L, out win);
                    member.GetData(18113L, out lose);

                    // Both counts are cast to float before adding, so the division below is a
                    // float division and does not truncate to 0.
                    float totalCount = (float)win + (float)lose;
                    // Guards against dividing by zero when the member has no recorded games.
                    if (totalCount == 0)
                        winRate = 0f;
                    else
                        winRate = ((float)win / totalCount)*100;
                }
                strReturnScriptName = string.Format("{0:0.#}", winRate)+"%";
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Win count from member field 18112, or "0" when the member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_6_Win(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
                LanvoTra.PlayerData.GuildMember member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, keyValue);
                long win = 0;
                if (member != null)
                {
                    member.GetData(18112L, out win);
                }
                strReturnScriptName = win.ToString();
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Loss count from member field 18113, or "0" when the member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_7_Lose(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
                LanvoTra.PlayerData.GuildMember member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, keyValue);
                long lose = 0;
                if (member != null)
                {
                    member.GetData(18113L, out lose);
                }
                strReturnScriptName = lose.ToString();
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Point value from member field 18115, or "0" when the member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_8_Point(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
                LanvoTra.PlayerData.GuildMember member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildId, keyValue);
                long point = 0;
                if (member != null)
                {
                    member.GetData(18115L, out point);
                }
                strReturnScriptName = point.ToString();
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Same duty-name lookup as the result grid, applied to an applicant's account id.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_1_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long dutyID = LanvoTra.PlayerData.GuildManager.Instance.GetDutyID(keyValue);
                if (dutyID > 0)
                {
                    strReturnScriptName = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", dutyID);
                }
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Unlike the result grid, this prints GetPlayerLevel's result even when it is 0.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_3_0_2_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = CSUsersInfo.Instance.GetPlayerName(keyValue);
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Shows the value GetLastMaxPower returns for the applicant, formatted by GetString_Currency.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_4_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long power = CSPlayer.Instance.GetLastMaxPower(keyValue);
                strReturnScriptName = CSUtils.Instance.GetString_Currency(power);
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Enables the approve button only when all of these hold: global field 12010 equals exactly 1,
    /// IsEditableGwar is true for the local player, and the row's account is a member of the local
    /// player's guild in GWAR_APPLY state. The apply button handler also accepts the value 2, but
    /// this one does not.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_5_StateBtn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                bool isShow = false;
                long guildLv;
                LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12010L, out guildLv);
                if (guildLv == 1)
                {
                    bool isEditable = LanvoTra.PlayerData.GuildManager.Instance.IsEditableGwar(CSPlayer.Instance.GetMyAID());
                    if (isEditable)
                    {
                        long myGuildId = CSPlayer.Instance.Get_GuildID_Me();
                        LanvoTra.PlayerData.GuildMember applyMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(myGuildId, keyValue);
                        if (applyMember != null)
                        {
                            if (applyMember.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.GWAR_APPLY)
                            {
                                isShow = true;
                            }
                        }                        
                    }
                }
                // Called with false as well as true, so a cell never keeps an enabled state from
                // an earlier evaluation.
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, isShow);
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Rebuilds the role popup for a participant row and selects that member's current role. Here
    /// dutyID holds the result of Get_GuildID_Me and is used as the guild to search.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_1_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long dutyID = CSPlayer.Instance.Get_GuildID_Me();
                LanvoTra.PlayerData.GuildMember member = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(dutyID, keyValue);
                if (member != null)
                {
                    LanvoTra.GWAR_ROLE role = member.GetGuildMemberRole();
                    UIPopupList popupComp = cgo.GetComponent<UIPopupList>();
                    if (popupComp)
                    {
                        // Clearing first means repeated refreshes replace the three entries
                        // instead of appending more.
                        popupComp.Clear();
                        // Adds one item per GWAR_ROLE value from 0 to 2, in that order.
                        // OnChangeRole relies on this order to turn an item position back into a
                        // role.
                        for (int i = 0; i <= 2; i++)
                        {
                            LanvoTra.GWAR_ROLE newRole = (LanvoTra.GWAR_ROLE)i;
                            string roleString = LanvoTra.PlayerData.GuildManager.Instance.GetStrGuildWarRole(newRole);
                            popupComp.AddItem(roleString);
                        }
                        if (popupComp.items.Count > 0)
                        {
                            int idx = (int)role;
                            // The member's role value is used directly as the item position, so it
                            // has to be between 0 and 2.
                            popupComp.Set(popupComp.items[idx], false);
                        }
                    }
                }
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_3_1_2_0_0_1_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturnScriptName = string.Empty;
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_3_1_2_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_3_1_2_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                strReturnScriptName = CSUsersInfo.Instance.GetPlayerName(keyValue);
            }
        }
        return strReturnScriptName;
    }
    string Onxxx_g48_1_3_3_1_2_0_0_4_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                long power = CSPlayer.Instance.GetLastMaxPower(keyValue);
                strReturnScriptName = CSUtils.Instance.GetString_Currency(power);
            }
        }
        return strReturnScriptName;
    }
    /// <summary>
    /// Same conditions as the approve button, except that the row member must be in
    /// GWAR_PARTICIPATION state. The result is passed to SetButtonState for both outcomes.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_5_StateBtn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturnScriptName = string.Empty;
        {
            if (keyValue > 0)
            {
                bool isShow = false;
                long guildLv;
                LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12010L, out guildLv);
                if (guildLv == 1)
                {
                    bool isEditable = LanvoTra.PlayerData.GuildManager.Instance.IsEditableGwar(CSPlayer.Instance.GetMyAID());
                    if (isEditable)
                    {
                        long myGuildId = CSPlayer.Instance.Get_GuildID_Me();
                        LanvoTra.PlayerData.GuildMember applyMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(myGuildId, keyValue);
                        if (applyMember != null)
                        {
                            if (applyMember.GetGWarState() == LanvoTra.GWAR_APPLY_STATE.GWAR_PARTICIPATION)
                            {
                                isShow = true;
                            }
                        }                        
                    }
                }
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, isShow);
            }
        }
        return strReturnScriptName;
    }
   
    /// <summary>
    /// Refills the ranking grid from GetGWarRankList, with each row keyed by guild id and named by
    /// its position. Rank text comes from that position, so the list order is the displayed
    /// ranking.
    /// </summary>
    private void UpdateGWarRankList()
    {
        List<long> applicantList = LanvoTra.PlayerData.GuildManager.Instance.GetGWarRankList();

        // 전체 그리드
        GameObject gwarPartGrid = GetGameObject("g48_1_3_1_1_1_0_Grid");

        // If the grid object or its UIReuseGrid is missing, the method returns and leaves the grid
        // unchanged.
        if (null == gwarPartGrid)
        {
            return;
        }

        var comp = gwarPartGrid.GetComponent<UIReuseGrid>();
        if (null == comp)
        {
            return;
        }

        // grid init
        if (false == comp.IsInit())
        {
            // IsInit guards InitData so it runs only the first time this grid is filled.
            comp.InitData();
        }

        // clear grid
        comp.ClearItem();

        // add item
        for (int i = 0; i < applicantList.Count; i++)
        {
            // A fresh data object per id, so an empty list leaves a cleared grid with no rows.
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(applicantList[i]);
            // The index becomes the row's KeyVar, and the rank handler turns 0 into "1".
            data.SetKeyName(i);
            comp.AddItem(data);
        }

        // One redraw after all rows are added, which runs the per-cell display handlers.
        comp.UpdateAllCellData();
    }

    /// <summary>
    /// Refills the member result grid with account ids from the local player's guild.
    /// </summary>
    private void UpdateGWarInfoList()
    {
        List<long> applicantList = new List<long>();

        // Lst Info
        long myAID = CSPlayer.Instance.GetMyAID();
        // Uses CSPlayer's guild id here, while the tab 3 lists ask GuildManager.GetMyGuildID.
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(guildId);
        if (myGuild != null)
        {
            var gMember = myGuild.Find_Member(myAID);
            // The list is loaded only when the local player has a member entry that is not
            // pending. Otherwise applicantList stays empty and the grid is cleared to zero rows.
            if (gMember != null && !gMember.IsPending())
            {
                applicantList = myGuild.GetMyGWarResultInfoList();
            }
        }

        // Main Grid
        GameObject gwarInfoGrid = GetGameObject("g48_1_3_2_1_1_0_Grid");

        if (null == gwarInfoGrid)
        {
            return;
        }

        var comp = gwarInfoGrid.GetComponent<UIReuseGrid>();
        if (null == comp)
        {
            return;
        }
        // The result grid is also stored in mApplicantGrid, replacing any grid stored there
        // before.
        mApplicantGrid = comp;

        // grid init
        if (false == comp.IsInit())
        {
            comp.InitData();
        }

        // clear grid
        comp.ClearItem();

        // add item
        for (int i = 0; i < applicantList.Count; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(applicantList[i]);
            data.SetKeyName(i);
            comp.AddItem(data);
        }

        comp.UpdateAllCellData();
    }

    /// <summary>
    /// Refills the applicant grid on tab 3 from the guild's applicant list. Rows get no index name
    /// because none of the applicant cell handlers read KeyVar.
    /// </summary>
    private void UpdateApplicantList()
    {
        List<long> applicantList = new List<long>();

        // Applicant List
        long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
        LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(guildId);
        if (myGuild != null)
        {
            applicantList = myGuild.GetGwarApplicantList();
        }

        // 전체 그리드
        GameObject gwarGrid = GetGameObject("g48_1_3_3_0_2_0_Grid");

        if (null == gwarGrid)
        {
            return;
        }

        var comp = gwarGrid.GetComponent<UIReuseGrid>();
        if (null == comp)
        {
            return;
        }
        // Overwrites whatever UpdateGWarInfoList stored in this field.
        mApplicantGrid = comp;

        // grid init
        if (false == comp.IsInit())
        {
            comp.InitData();
        }

        // clear grid
        comp.ClearItem();

        // add item
        for (int i = 0; i < applicantList.Count; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(applicantList[i]);
            comp.AddItem(data);
        }

        comp.UpdateAllCellData();
    }

    /// <summary>
    /// Refills the participant grid on tab 3 the same way, using GetGWarParticipantList. A guild
    /// that is not found gives an empty list and a cleared grid.
    /// </summary>
    private void UpdateParticipantList()
    {
        List<long> participantList = new List<long>();
        long guildId = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
        LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(guildId);
        if (myGuild != null)
        {
            participantList = myGuild.GetGWarParticipantList();
        }

        // 전체 그리드
        GameObject gwarGrid = GetGameObject("g48_1_3_3_1_2_0_Grid");

        if (null == gwarGrid)
        {
            return;
        }

        var comp = gwarGrid.GetComponent<UIReuseGrid>();
        if (null == comp)
        {
            return;
        }
        mParticipantGrid = comp;

        // grid init
        if (false == comp.IsInit())
        {
            comp.InitData();
        }

        // clear grid
        comp.ClearItem();

        // add item
        for (int i = 0; i < participantList.Count; i++)
        {
            UIReuseContentsData data = new UIReuseContentsData();
            data.SetKeyValue(participantList[i]);
            comp.AddItem(data);
        }

        comp.UpdateAllCellData();
    }

    /// <summary>
    /// Turns on the toggle under the given child of g48_1_2_TabGroup, then calls OnChangeTab
    /// directly. This way the page switch does not depend on whether ToggleOn raises the toggle's
    /// own event.
    /// </summary>
    private void SelectTab(int index)
    {
        Transform trsTabs = GetUIGameObject("g48_1_2_TabGroup");
        if (trsTabs == null)
        {
            return;
        }
        Transform tf = trsTabs.GetChild(index);
        if (tf == null)
        {
            return;
        }
        // GetComponentInChildren also searches the child object itself, so the toggle may sit on
        // the tab object or below it.
        UIToggle toggle = tf.GetComponentInChildren<UIToggle>();
        if (toggle == null)
        {
            return;
        }
        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
        OnChangeTab(index, toggle.gameObject);
    }

    // ---- Tab Development ----
    public void UpdateMainTab()
    { 
        // Tab 0 has no grid. Its score and state containers are refreshed through the inherited
        // RefreshChildren.
        GameObject objScore = GetGameObject("g48_1_3_0_1_Score");
        RefreshChildren(objScore);
        GameObject objState = GetGameObject("g48_1_3_0_2_State");
        RefreshChildren(objState);
    }

    /// <summary>
    /// The public Update*Tab methods let other code refresh one tab's contents without switching
    /// tabs.
    /// </summary>
    public void UpdateRankTab()
    {
        UpdateGWarRankList();
    }

    /// <summary>
    /// Refreshing tab 2 is just a rebuild of the member result grid.
    /// </summary>
    public void UpdateInfoTab()
    {
        UpdateGWarInfoList();
    }

    /// <summary>
    /// Refreshes the two count controls and then rebuilds the applicant and participant grids. Both
    /// grids are rebuilt on every call.
    /// </summary>
    public void UpdateEditTab()
    {
        GameObject objApplicant = GetGameObject("g48_1_3_3_0_0_1_Count");
        RefreshControl(objApplicant);
        GameObject objEntry = GetGameObject("g48_1_3_3_1_0_1_Count");
        RefreshControl(objEntry);
        UpdateApplicantList();
        UpdateParticipantList();
    }

    /// <summary>
    /// Runs the refresh for mCurrentTab. A value outside 0 to 3 refreshes nothing.
    /// </summary>
    public void UpdateTab()
    {
        if (mCurrentTab == 0)
        {
            UpdateMainTab();
        }
        else if (mCurrentTab == 1)
        {
            UpdateRankTab();
        }
        else if (mCurrentTab == 2)
        {
            UpdateInfoTab();
        }
        else if (mCurrentTab == 3)
        {
            UpdateEditTab();
        }        
    }

    /// <summary>
    /// Shows the page at child index mCurrentTab under g48_1_3_Group, refreshes it, and then hides
    /// every other page.
    /// </summary>
    public void RefreshTabContents()
    {
        Transform trsTabGroup = GetUIGameObject("g48_1_3_Group");
        if (trsTabGroup == null)
        {
            return;
        }

        Transform tf = trsTabGroup.GetChild(mCurrentTab);
        if (tf == null)
        {
            return;
        }
        // The selected page is made active before UpdateTab runs, so its controls are active while
        // they are refreshed.
        tf.gameObject.SetActive(true);

        // 갱신
        UpdateTab();

        // The loop skips mCurrentTab's child, so the page just shown stays active and only its
        // siblings are switched off.
        for (int i = 0; i < trsTabGroup.childCount; i++)
        {
            tf = trsTabGroup.GetChild(i);
            if (mCurrentTab != i)
            {
                tf.gameObject.SetActive(false);
            }
        }
    }
	/// <summary>
	/// Entry point for opening the window: it selects tab 0, which sets mCurrentTab to 0 and shows
	/// and refreshes the main page.
	/// </summary>
	public void InitUI ()
	{
        SelectTab(0);
	}
}
