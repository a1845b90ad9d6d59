/*
 * Runs the on-screen panel for a two-team guild dungeon. InitUIManager maps control names to
 * content handlers and buttons to click methods. InitUI then hides the troop selection panel and
 * starts three coroutines that tick once per second: one refreshes the two team gauges, and two
 * track cooldowns on the reservist and summon buttons. OpenSelectInfo shows the selection panel
 * for one troop id. The handlers registered for that panel use that id to look up a
 * DunTroopsObject and produce its background, portrait, duty, name and attack label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

/// <summary>
/// Controls are found by their GameObject names, given as string literals in InitUIManager,
/// InitButtonHandler, the coroutines and the selection methods. Renaming a control object means
/// updating every matching literal here.
/// </summary>
public class CSG48_2 : UIManager2
{
    #region Unity가 호출하는 함수
    public CSG48_2()
    {
    }

    /// <summary>
    /// Release is called when Unity destroys this component.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
    }

    /// <summary>
    /// Each registration pairs a control name with a handler that has the shared signature (control
    /// object, two keys, out result type, extra list). The handler returns the content for that
    /// control.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // The two GuildName entries are registered with resultType StringName, so the returned
        // guild name is the control's text.
        SpecialControlHandler.Add("g48_2_0_1_1_GuildName", Onxxx_g48_2_0_1_1_GuildName);
        SpecialControlHandler.Add("g48_2_0_2_1_GuildName", Onxxx_g48_2_0_2_1_GuildName);
        // The Gauge handlers set the progress bar and its child label themselves, return an empty
        // string with resultType None, and are refreshed every second by InitProgressBar.
        SpecialControlHandler.Add("g48_2_0_1_0_Gauge", Onxxx_g48_2_0_1_0_Gauge);
        SpecialControlHandler.Add("g48_2_0_2_0_Gauge", Onxxx_g48_2_0_2_0_Gauge);
        SpecialControlHandler.Add("g48_2_2_0_0_0_Label", Onxxx_g48_2_2_0_0_0_Label);
        SpecialControlHandler.Add("g48_2_2_0_1_0_Label", Onxxx_g48_2_2_0_1_0_Label);
        SpecialControlHandler.Add("g48_2_2_0_2_0_Label", Onxxx_g48_2_2_0_2_0_Label);
        SpecialControlHandler.Add("g48_2_2_1_0_0_Label", Onxxx_g48_2_2_1_0_0_Label);
        SpecialControlHandler.Add("g48_2_2_1_1_0_Label", Onxxx_g48_2_2_1_1_0_Label);
        // The four g48_2_1_0 entries belong to the selection panel and read the troop id from
        // keyValue.
        SpecialControlHandler.Add("g48_2_1_0_0_BG", Onxxx_g48_2_1_0_0_BG);
        SpecialControlHandler.Add("g48_2_1_0_1_Icon", Onxxx_g48_2_1_0_1_Icon);
        SpecialControlHandler.Add("g48_2_1_0_2_Position", Onxxx_g48_2_1_0_2_Position);
        SpecialControlHandler.Add("g48_2_1_0_3_Name", Onxxx_g48_2_1_0_3_Name);
        SpecialControlHandler.Add("g48_2_1_0_4_0_Label", Onxxx_g48_2_1_0_4_0_Label);

        InitButtonHandler();
    }

    /// <summary>
    /// Click targets are bound by method-name strings, so renaming any OnClick_ method below
    /// without updating its string breaks that button's binding.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g48_2_2_0_0_ReservistBtn", "OnClick_ReservistBtn");
        EventButtonAdder("g48_2_2_0_1_SummonBtn", "OnClick_SummonBtn");

        EventButtonAdder("g48_2_2_1_0_SearchBtn", "OnClick_SearchBtn");
        EventButtonAdder("g48_2_2_1_1_CancelBtn", "OnClick_CancelBtn");

        EventButtonAdder("g48_2_1_0_4_AttackBtn", "OnClick_AttackBtn");
    }
    #endregion

    #region 버튼이벤트
    /// <summary>
    /// Only sends the request. The button's enabled state and countdown text are driven by
    /// UpdateReservistBtn from the command's rest time.
    /// </summary>
    private void OnClick_ReservistBtn()
    {
        TSingleton<CSGamePacket>.Instance.RequestGWarReservist();
    }

    /// <summary>
    /// Same pattern as the reservist button: a request is sent, and UpdateSummonBtn handles the
    /// cooldown display.
    /// </summary>
    private void OnClick_SummonBtn()
    {
        TSingleton<CSGamePacket>.Instance.RequestGWarSummonSupply();
    }

    private void OnClick_SearchBtn()
    {
        // The log line is written only when CSUtils.IsDebug() is true; the selection call runs
        // either way.
        if (CSUtils.IsDebug())
        {
            Debug.LogError("가까운 적 선택 버튼");
        }
        CSCharacterObjectInfoManager.Instance.SelectNearestObject();
    }

    /// <summary>
    /// Deselects the current object and then hides the selection panel, so the panel is not left
    /// showing a troop that is no longer selected.
    /// </summary>
    private void OnClick_CancelBtn()
    {
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
        CloseSelectInfo();
    }

    private void OnClick_AttackBtn()
    {
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }
    #endregion

    #region 스페셜 핸들러
    /// <summary>
    /// Left team guild name. The result stays empty when the dungeon reports no guild id above zero
    /// or GuildManager cannot find that guild.
    /// </summary>
    private string Onxxx_g48_2_0_1_1_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        long dungeonguildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.LEFT_TEAM);
        if (dungeonguildID > 0)
        {
            Guild findGuild = GuildManager.Instance.Find_Guild(dungeonguildID);
            if (findGuild != null)
            {
                resultStr = findGuild.Name;
            }
        }
        return resultStr;
    }

    /// <summary>
    /// Mirror of the left-team handler, using RIGHT_TEAM.
    /// </summary>
    private string Onxxx_g48_2_0_2_1_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        long dungeonguildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.RIGHT_TEAM);
        if (dungeonguildID > 0)
        {
            Guild findGuild = GuildManager.Instance.Find_Guild(dungeonguildID);
            if (findGuild != null)
            {
                resultStr = findGuild.Name;
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Left team dungeon-point gauge, capped at 500000. For example, 250000 points gives a fill of
    /// 0.5 and the label "250000/500000" in currency format. 700000 points is clamped to 500000 and
    /// gives a full bar.
    /// </summary>
    private string Onxxx_g48_2_0_1_0_Gauge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;

        long dungeonguildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.LEFT_TEAM);
        if (dungeonguildID > 0)
        {
            Guild findGuild = GuildManager.Instance.Find_Guild(dungeonguildID);
            if (findGuild != null)
            {
                eRES_TYPE resType = eRES_TYPE.RT_POINT_DUNGEON;

                long maxValue = 500000;
                long resValue;
                findGuild.GetData((long)resType, out resValue);
                // For a negative value, the value becomes 0 and the max becomes 1. The bar shows
                // empty and the label reads "0/1".
                if (resValue < 0)
                {
                    resValue = 0;
                    maxValue = 1;
                }
                // Clamping keeps the fill ratio at 1.0 or below.
                if (resValue > maxValue)
                {
                    resValue = maxValue;
                }

                UIProgressBar progressBar = cgo.GetComponent<UIProgressBar>();
                if (progressBar)
                {
                    float prev = progressBar.value;
                    // Both operands are cast to float so the ratio is fractional. Long division
                    // would give only 0 or 1.
                    float result = (float)resValue / ((float)maxValue);
                    // The bar's current value is passed as the start point, so each one-second
                    // refresh moves from where the bar is now to the new ratio.
                    UpdateProgressBar(cgo, prev, result, 0.5f, 0.0f);

                    // The label is set only when the object has a UIProgressBar, since it sits
                    // inside that check.
                    UILabel Label = cgo.GetComponentInChildren<UILabel>();
                    if (Label)
                    {
                        Label.text = CSUtils.Instance.GetString_Currency(resValue) + "/" + CSUtils.Instance.GetString_Currency(maxValue);
                    }
                }
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Right team gauge. Same clamping and example numbers as the left gauge, using RIGHT_TEAM.
    /// </summary>
    private string Onxxx_g48_2_0_2_0_Gauge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;

        long dungeonguildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.RIGHT_TEAM);
        if (dungeonguildID > 0)
        {
            Guild findGuild = GuildManager.Instance.Find_Guild(dungeonguildID);
            if (findGuild != null)
            {
                eRES_TYPE resType = eRES_TYPE.RT_POINT_DUNGEON;

                long maxValue = 500000;
                long resValue;
                findGuild.GetData((long)resType, out resValue);
                if (resValue < 0)
                {
                    resValue = 0;
                    maxValue = 1;
                }
                if (resValue > maxValue)
                {
                    resValue = maxValue;
                }

                UIProgressBar progressBar = cgo.GetComponent<UIProgressBar>();
                if (progressBar)
                {
                    float prev = progressBar.value;
                    float result = (float)resValue / ((float)maxValue);
                    UpdateProgressBar(cgo, prev, result, 0.5f, 0.0f);

                    UILabel Label = cgo.GetComponentInChildren<UILabel>();
                    if (Label)
                    {
                        Label.text = CSUtils.Instance.GetString_Currency(resValue) + "/" + CSUtils.Instance.GetString_Currency(maxValue);
                    }
                }
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Returns the same localized key that UpdateReservistBtn later uses as its base text. While
    /// that coroutine runs, it replaces this label with that text plus any remaining cooldown time.
    /// </summary>
    private string Onxxx_g48_2_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__4");
        return resultStr;
    }

    /// <summary>
    /// Same key as UpdateSummonBtn's base text, so that coroutine takes over this label while
    /// running.
    /// </summary>
    private string Onxxx_g48_2_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__5");
        return resultStr;
    }

    /// <summary>
    /// Static localized text for this label.
    /// </summary>
    private string Onxxx_g48_2_2_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__6");
        return resultStr;
    }

    /// <summary>
    /// Static localized text for the search button label.
    /// </summary>
    private string Onxxx_g48_2_2_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__1");

        return resultStr;
    }

    /// <summary>
    /// Static localized text for the cancel button label.
    /// </summary>
    private string Onxxx_g48_2_2_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__2");

        return resultStr;
    }

    private string Onxxx_g48_2_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        //각 수송 병단마다 팀의 색이 다르므로
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        // keyValue is the troop id that OpenSelectInfo passes in. A troop not found, or on a team
        // other than LEFT or RIGHT, yields an empty image name.
        DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
        if (dunTroopsObject != null)
        {
            if (dunTroopsObject.GetMyTeamType() == DungeonTeamType.LEFT_TEAM)
            {
                resultStr = "UI_1135";
            }
            else if (dunTroopsObject.GetMyTeamType() == DungeonTeamType.RIGHT_TEAM)
            {
                resultStr = "UI_1136";
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Builds the portrait image name along two paths. A GENERAL NPC troop reads its supply
    /// position into CMD_POS, maps that to a commander row through TroopsPosition, then reads the
    /// portrait from Commander2. Any other troop is treated as a player's troop and uses the
    /// player's TROOP_LEADER value to read the portrait from CommanderTID.
    /// </summary>
    private string Onxxx_g48_2_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
        if (dunTroopsObject != null)
        {
            long isNPCTroops = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.IsNPCTroops);
            if (isNPCTroops == (long)eDUN_NPC_DIVIDE.GENERAL)
            {
                long CMD_POS;
                // This branch reads NPCSupplyPosition through GetData with an out parameter.
                // Onxxx_g48_2_1_0_3_Name reads the same variable with GetVarValue.
                dunTroopsObject.GetData((long)eDunTroopObjectVar.NPCSupplyPosition, out CMD_POS);

                long portNum = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", CMD_POS);
                resultStr = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", portNum);
            }
            else
            {
                long unitUID = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.UserUID);
                PlayerInfoManager objPlayerInfo = CSPlayer.Instance.GetPlayerInfo(unitUID);
                // When the troop owner's PlayerInfoManager cannot be found, the icon stays empty.
                if (objPlayerInfo != null)
                {
                    long aPortYakhyung = CSPlayer.Instance.GetPlayerInfo(unitUID).GetPlayerData((long)ePlayerVar.NO_AGGRI, (long)ePlayerInfoData.TROOP_LEADER);
                    resultStr = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", aPortYakhyung);
                }
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Shows a guild duty name only for troops whose IsNPCTroops value is not GENERAL. The owner's
    /// duty id must be above zero, so a GENERAL NPC troop or an owner with duty 0 shows no position
    /// text.
    /// </summary>
    private string Onxxx_g48_2_1_0_2_Position(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
        if (dunTroopsObject != null)
        {
            long isNPCTroops = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.IsNPCTroops);
            if (isNPCTroops != (long)eDUN_NPC_DIVIDE.GENERAL)
            {
                long aUID = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.UserUID);
                long myGrade = GuildManager.Instance.GetDutyID(aUID);

                if (myGrade > 0)
                {
                    resultStr = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", myGrade);
                }
            }
        }

        return resultStr;
    }

    /// <summary>
    /// A GENERAL NPC troop is named from TroopsPosition by its supply position. A troop whose
    /// IsNPCTroops is exactly 0 shows its owner's player name. Any other value leaves the name
    /// empty.
    /// </summary>
    private string Onxxx_g48_2_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
        if (dunTroopsObject != null)
        {
            long isNPCTroops = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.IsNPCTroops);
            if (isNPCTroops == (long)eDUN_NPC_DIVIDE.GENERAL)
            {
                long cmdPos;
                cmdPos = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.NPCSupplyPosition);

                resultStr = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", cmdPos);
            }
            else if (isNPCTroops == 0)
            {
                long unitUID = dunTroopsObject.GetVarValue((long)eDunTroopObjectVar.UserUID);
                resultStr = CSUsersInfo.Instance.GetPlayerName(unitUID);
            }
        }

        return resultStr;
    }

    private string Onxxx_g48_2_1_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG48_2__3");
        return resultStr;
    }
    #endregion

    #region 코루틴
    /// <summary>
    /// Runs for as long as the coroutine is alive. It enables the button first, then looks up the
    /// command for this player's nation; player info is fetched with uid 0.
    /// </summary>
    IEnumerator UpdateReservistBtn()
    {
        long commandID = GlobalVar.COMMAND_ID_SELFCALLUP;
        GameObject btnObj = GetGameObject("g48_2_2_0_0_ReservistBtn");
        GameObject labelObj = GetGameObject("g48_2_2_0_0_0_Label");
        UIButton button = btnObj.GetComponent<UIButton>();
        UILabel label = labelObj.GetComponent<UILabel>();

        TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
        UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(commandID);
        WaitForSeconds waitsecond = new WaitForSeconds(1);

        if (userCommand != null)
        {
            var strData = CSUtils.GetLocalString("CSG48_2__4");
            // The loop never exits by itself and updates once per second. It ends only when the
            // coroutine is stopped or the component is destroyed.
            while (true)
            {
                if (userCommand.IsRestTime())
                {
                    string restTimeSTR = userCommand.GetRestTimeSTR();
                    // During a cooldown, the label shows the base text followed by FirstNextSTR of
                    // the rest-time string split on ":", and the button is disabled.
                    label.text = strData + CSUtilManager.FirstNextSTR(restTimeSTR, ":");
                    TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, false);
                }
                else
                {
                    // Outside cooldown, the plain text is restored and the button is re-enabled,
                    // so each tick overwrites the previous state.
                    label.text = strData;
                    TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
                }
                yield return waitsecond;
            }
        }
        // Reached only when the command lookup returned null. The button then stays enabled, and
        // its label keeps whatever the Label handler set.
        yield return null;
    }

    /// <summary>
    /// Same cooldown loop as UpdateReservistBtn, applied to the summon button and its command id.
    /// </summary>
    IEnumerator UpdateSummonBtn()
    {
        long commandID = GlobalVar.COMMAND_ID_SUMMONSUPPLYNPC;
        GameObject btnObj = GetGameObject("g48_2_2_0_1_SummonBtn");
        GameObject labelObj = GetGameObject("g48_2_2_0_1_0_Label");
        UIButton button = btnObj.GetComponent<UIButton>();
        UILabel label = labelObj.GetComponent<UILabel>();

        TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
        LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(commandID);
        WaitForSeconds waitsecond = new WaitForSeconds(1);

        if (userCommand != null)
        {
            var strData = CSUtils.GetLocalString("CSG48_2__5");
            while (true)
            {
                if (userCommand.IsRestTime())
                {
                    string restTimeSTR = userCommand.GetRestTimeSTR();
                    label.text = strData + CSUtilManager.FirstNextSTR(restTimeSTR, ":");
                    TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, false);
                }
                else
                {
                    label.text = strData;
                    TSingleton<CSUtilManager>.Instance.SetButtonState(btnObj, true);
                }
                yield return waitsecond;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Calls RefreshControl on both gauge objects every second, so the dungeon point bars and
    /// labels follow the guilds' current values. The loop runs until the coroutine is stopped or
    /// the component is destroyed.
    /// </summary>
    IEnumerator InitProgressBar()
    {
        GameObject left = GetGameObject("g48_2_0_1_0_Gauge");
        GameObject right = GetGameObject("g48_2_0_2_0_Gauge");

        WaitForSeconds waitSecond = new WaitForSeconds(1);
        while (true)
        {
            RefreshControl(left);
            RefreshControl(right);

            yield return waitSecond;
        }
    }
    #endregion

    #region 메서드
    /// <summary>
    /// Activates the panel before calling UpdateContentsOnOneObject, passing TO_ID as keyValue. The
    /// BG, Icon, Position and Name handlers use that value as the troop id.
    /// </summary>
    public void OpenSelectInfo(long TO_ID)
    {
        GameObject obj = GetGameObject("g48_2_1_0_SelectInfo");
        obj.SetActive(true);
        UpdateContentsOnOneObject(obj, 0, TO_ID, null);
    }

    public void CloseSelectInfo()
    {
        GameObject obj = GetGameObject("g48_2_1_0_SelectInfo");
        obj.SetActive(false);
    }

    /// <summary>
    /// Hides the selection panel first so it starts closed. It then starts the three loops by name.
    /// Each call starts another copy of every loop, so InitUI should run only once per panel
    /// lifetime unless the earlier coroutines are stopped first.
    /// </summary>
    public void InitUI()
    {
        CloseSelectInfo();

        StartCoroutine("InitProgressBar");
        StartCoroutine("UpdateReservistBtn");
        StartCoroutine("UpdateSummonBtn");
    }
    #endregion
}
