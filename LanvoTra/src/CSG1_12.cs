/*
 * Drives a dungeon battle screen. It registers providers that fill three icon and label pairs: one
 * in the top bar, plus the select pair and the attack pair. Each icon gets a fixed sprite name and
 * each label gets localized text. It also wires four buttons to handlers and, on each message,
 * hides one exit button according to the current dungeon type. The select and attack buttons
 * forward to the character object info manager. Of the two exit buttons, one requests leaving the
 * dungeon and the other leaves the guild agit for the lobby.
 */
using UnityEngine;


using System.Collections.Generic;



public class CSG1_12 : UIManager2
{
    /// <summary>
    /// Teardown here goes through Release when Unity destroys the object.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }


    /// <summary>
    /// Each control name is mapped to a provider that returns a sprite name or a localized string,
    /// and the button wiring follows once the providers are registered.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_12_1_1_1_Icon", Onxxx_g1_12_1_1_1_Icon );
        SpecialControlHandler.Add("g1_12_1_1_2_Label", Onxxx_g1_12_1_1_2_Label );
        SpecialControlHandler.Add("g1_12_3_1_1_Icon", Onxxx_g1_12_3_1_1_Icon );
        SpecialControlHandler.Add("g1_12_3_1_2_Label", Onxxx_g1_12_3_1_2_Label );
        SpecialControlHandler.Add("g1_12_3_2_1_Icon", Onxxx_g1_12_3_2_1_Icon );
        SpecialControlHandler.Add("g1_12_3_2_2_Label", Onxxx_g1_12_3_2_2_Label );

        InitButtonHandler();
    }



    void InitButtonHandler()
    {
        // The second argument is the handler's method name as a string, so it has to stay
        // identical to the method declared below whenever either is renamed.
        EventButtonAdder("g1_12_1_1_Exit", "OnClick_g1_12_1_1_Exit");
        EventButtonAdder("g1_12_1_2_Exit", "OnClick_g1_12_1_2_Exit");

        EventButtonAdder("g1_12_3_1_Select", "OnClick_g1_12_3_1_Select");
        EventButtonAdder("g1_12_3_2_Attack", "OnClick_g1_12_3_2_Attack");
    }

    /// <summary>
    /// The base handling runs first, then the exit buttons are adjusted. SPECIAL hides the dungeon
    /// exit and AUTONOMY hides the agit exit, while OUTBREAK_RAID, CHALLENGE and any other type
    /// change nothing. Nothing here turns a hidden button back on. Both Find paths must exist under
    /// this object, or the SetActive call fails.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        LanvoTra.DUNGEON_TYPE eTYPE = LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType();
        switch (eTYPE)
        {
            case LanvoTra.DUNGEON_TYPE.SPECIAL:
                transform.Find("g1_12_1_TopUI/g1_12_1_1_Exit").gameObject.SetActive(false);
                break;
            case LanvoTra.DUNGEON_TYPE.OUTBREAK_RAID:
                break;
            case LanvoTra.DUNGEON_TYPE.CHALLENGE:
                break;
            case LanvoTra.DUNGEON_TYPE.AUTONOMY:
                transform.Find("g1_12_1_TopUI/g1_12_1_2_Exit").gameObject.SetActive(false);
                break;
        }
    }

    void OnClick_g1_12_3_1_Select()
    {
        CSCharacterObjectInfoManager.Instance.SelectNearestObject();
    }

    void OnClick_g1_12_3_2_Attack()
    {
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }

    void OnClick_g1_12_1_1_Exit()
    {
        LanvoTra.PlayerData.DungeonManager.Instance.RequestExitDungeon();
    }

    void OnClick_g1_12_1_2_Exit()
    {
        // This exit leaves the guild agit with the ToLobby option instead of going through the
        // dungeon exit request.
        LanvoTra.PlayerData.GuildManager.Instance.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
    }

    // xxx 대표 스트링 구하기
    string Onxxx_g1_12_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Icon providers ignore all their arguments and report an image name, so the control shows
        // the same sprite on every call.
        resultType = ScriptNameType.ImageName;

        return "UI_1052";
    }

    // xxx 대표 스트링 구하기
    string Onxxx_g1_12_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Label providers look their text up by key, so the displayed wording comes from the
        // localization table, not from this file.
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_12__1");
    }

    string Onxxx_g1_12_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        return "UI_172";
    }

    // xxx 대표 스트링 구하기
    string Onxxx_g1_12_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_12__2");
    }

    string Onxxx_g1_12_3_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        return "UI_1150";
    }

    // xxx 대표 스트링 구하기
    string Onxxx_g1_12_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_12__3");
    }
}
