/*
 * Shows another player's card and offers buttons that act on that player. InitUIManager maps each
 * control name to a callback in SpecialControlHandler. Each callback gets the control's GameObject
 * and a key value (a player ID, or a battle-object ID for the portrait). It returns a string and
 * sets resultType to say whether that string is an image name, display text or neither. Most
 * callbacks go from the player's info to its WAR_COMMAND_ID, then to that commander, and return an
 * empty string when a step finds nothing. The button handlers read the player ID from the clicked
 * button's UIContents, then request info, switch chat to whisper, or send an attack packet and
 * open the s1_8 UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSS1_3 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name. The s1_3_1_9 and s1_3_6_0 controls map to Onxxx_ChampLevel
        // and Onxxx_TitleLabel, so handler names don't always mirror their keys.
        SpecialControlHandler.Add("s1_3_1_1_Icon", Onxxx_s1_3_1_1_Icon);
        SpecialControlHandler.Add("s1_3_1_2_Grade", Onxxx_s1_3_1_2_Grade);
        SpecialControlHandler.Add("s1_3_1_3_Mos", Onxxx_s1_3_1_3_Mos);
        SpecialControlHandler.Add("s1_3_1_4_Enchant", Onxxx_s1_3_1_4_Enchant);
        SpecialControlHandler.Add("s1_3_1_6_UserName", Onxxx_s1_3_1_6_UserName);
        SpecialControlHandler.Add("s1_3_1_7_UserLevel", Onxxx_s1_3_1_7_UserLevel);
        SpecialControlHandler.Add("s1_3_1_8_GuildName", Onxxx_s1_3_1_8_GuildName);
        SpecialControlHandler.Add("s1_3_1_9_ChampLevel", Onxxx_ChampLevel);

        SpecialControlHandler.Add("s1_3_2_1_Label", Onxxx_s1_3_2_1_Label);
        SpecialControlHandler.Add("s1_3_3_1_Label", Onxxx_s1_3_3_1_Label);
        SpecialControlHandler.Add("s1_3_4_1_Label", Onxxx_s1_3_4_1_Label);
        SpecialControlHandler.Add("s1_3_6_0_Title", Onxxx_TitleLabel);
        

        // Buttons are wired after the content handlers are registered.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Handlers are given by method name as strings, so renaming a handler means updating its
        // string here. Only the exit button takes no argument; the others receive the clicked
        // GameObject so they can read its UIContents key value.
        EventButtonAdder("s1_3_5_ExitBtn", "OnClick_s1_3_5_ExitBtn");
        EventButtonAdder_ParamGameObject("s1_3_2_InfoBtn", "OnClick_s1_3_2_InfoBtn");
        EventButtonAdder_ParamGameObject("s1_3_3_WhisperBtn", "OnClick_s1_3_3_WhisperBtn");
        EventButtonAdder_ParamGameObject("s1_3_4_AttackBtn", "OnClick_s1_3_4_Attack");
    }

    /// <summary>
    /// Returns the commander's value for a_ParamName, or 0 when no commander exists for a_ID.
    /// </summary>
    private long GetGradeCount(long a_ID, long a_ParamName)
    {
        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_ID);
        if (cmd != null)
        {
            long retCount;
            cmd.GetData(a_ParamName, out retCount);

            if (0L != retCount)
            {
                return retCount;
            }
        }

        return 0;
    }

     //script 지정함수들 -------------------------------------------
    private string Onxxx_s1_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName; //ImageName 이 들어가는 경우 image name의 script를 가져와야한다.
        
        string resultString = string.Empty ;

		// The portrait is looked up by the leader's origin ID from the battle object, not by a
		// player ID. A non-positive ID leaves the image name empty.
		long commanderID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(keyValue);
		if(0 < commanderID)
			resultString = CSVDataParser.Instance.GetCSVData("CommanderTID",  "CMD_PORTRAIT_MR",  commanderID);

        return resultString;
    }

    private string Onxxx_s1_3_1_2_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None ;

        // A non-positive key skips all work. The returned string is empty in every case; this
        // handler only edits the grid's children.
        if (keyValue > 0L)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
			if (playerInfo != null)
			{
                long iCommandID = playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.WAR_COMMAND_ID);

                UIGrid uiGrid = cgo.GetComponent<UIGrid>();
                if (null != uiGrid)
                {
                    // A missing commander gives 0 for both counts through GetGradeCount.
                    long iHorzAmout = GetGradeCount(iCommandID, (long)LanvoTra.PlayerCommander.enGradeHorzCount);
                    long iVertAmout = GetGradeCount(iCommandID, (long)LanvoTra.PlayerCommander.enGradeVertCount);

                    // Draws the grade sprites under this control at 22 by 22. The horizontal count
                    // is passed as both of the first two count arguments.
                    TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, iHorzAmout, iHorzAmout, iVertAmout, new Vector2(22f, 22f), 5, -1.0f);

                    // Sets the UIGrid flag so the grid lays out the newly set sprites again.
                    uiGrid.repositionNow = true;
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_s1_3_1_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName; //ImageName 이 들어가는 경우 image name의 script를 가져와야한다.

        // Unlike the grade handler, this one has no positive-key check; it relies on GetPlayerInfo
        // returning null for an unknown key.
        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfo != null)
        {
            long iCommandID = playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.WAR_COMMAND_ID);
            LanvoTra.PlayerData.Commander commanderInfo = CSPlayer.Instance.GetCommander(iCommandID);

            // A missing commander is treated as level 0, as in the enchant handler. A zero moral
            // level leaves the icon empty.
            long lMosLevel = (commanderInfo != null) ? commanderInfo.GetVarValue((long)LanvoTra.CONSTANT.ENUM_COMMANDER.CMD_MOS) : 0L;
            if (0L != lMosLevel)
        {
                // The moral level is used directly as the row key into the Mos table's MOS_ICON
                // column.
                return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", lMosLevel);
            }
        }

        return string.Empty;
    }

    private string Onxxx_s1_3_1_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string resultString = string.Empty;

        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(a_KeyValue);
        if (playerInfo != null)
        {
            LanvoTra.PlayerData.Commander commanderInfo = CSPlayer.Instance.GetCommander(playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.WAR_COMMAND_ID));
            if (commanderInfo != null)
            {
                long iEnchantID = commanderInfo.GetVarValue((long)LanvoTra.CONSTANT.ENUM_COMMANDER.CMD_ENCHANT);
                // Only a positive enchant ID yields an icon; zero or below leaves the image name
                // empty.
                if (iEnchantID > 0)
                {
                    resultString = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(iEnchantID);
                }
            }
        }

        return resultString;     
    }

    private string Onxxx_s1_3_1_6_UserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // The name comes from CSUsersInfo by key, not from player info, so it doesn't depend on
        // GetPlayerInfo finding the player.
        string resultString = CSUsersInfo.Instance.GetPlayerName(keyValue);

        return resultString;
    }

    private string Onxxx_s1_3_1_7_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
		if (playerInfo != null)
		{
			long iUserLevel = playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.LEVEL);
			// For example, level 30 produces "[Lv : 30]".
			return "[Lv : " + iUserLevel + "]";
		}
        
        return string.Empty;
    }

    private string Onxxx_s1_3_1_8_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfo != null)
        {
            long iGuildID = playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.GUILD_ID);
            // Three steps must all succeed to show anything: player info, a positive guild ID, and
            // a guild found by Find_Guild.
            if (iGuildID > 0)
            {
                LanvoTra.PlayerData.Guild gGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(iGuildID);
                if (gGuild != null)
                {
                    // The localized CSS1_3__1 text comes first, then the guild name, then a
                    // closing bracket.
                    return CSUtils.GetLocalString("CSS1_3__1") + gGuild.Name + "]";
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_ChampLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strString = string.Empty;

        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfo != null)
        {
            long iCommandID = playerInfo.GetPlayerData(0, (long)LanvoTra.CONSTANT.ENUM_PLAYER.WAR_COMMAND_ID);
            LanvoTra.PlayerData.Commander commanderInfo = CSPlayer.Instance.GetCommander(iCommandID);

            // A missing commander is treated as level 0 here as well. Only a positive level is
            // shown, as "Lv. 12" for level 12; otherwise the text is empty.
            long iCommanderLevel = (commanderInfo != null) ? commanderInfo.GetVarValue((long)LanvoTra.CONSTANT.ENUM_COMMANDER.LEVEL) : 0L;
            if (iCommanderLevel > 0)
            {
                return "Lv. " + iCommanderLevel;
            }
        }

        return strString;
    }

    private string Onxxx_s1_3_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // This and the three handlers below ignore the key value and return fixed localized
        // captions.
        return CSUtils.GetLocalString("CSS1_3__2");
    }

    private string Onxxx_s1_3_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_3__3");
    }

    private string Onxxx_s1_3_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_3__4");
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_3__5");
    }


    // --------------------------------------------------------------------
    //버튼 핸들러           
    private void OnClick_s1_3_5_ExitBtn()
    {
        // Removes this panel by its GameObject name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
       
    }

    private void OnClick_s1_3_2_InfoBtn(GameObject go)
    {
        UIContents param = go.GetComponent<UIContents>();

        // The button's UIContents holds the shown player's ID as its key value, and that ID is
        // used in the scout info request.
        long playerID = param.GetKeyValue();

        CSGameConnector.Instance.RequestScoutUserInfo(playerID);
    }

    private void OnClick_s1_3_3_WhisperBtn(GameObject go)
    {
        // 귓속말 채널로 변경
        UIContents param = go.GetComponent<UIContents>();

        long playerID = param.GetKeyValue();
        string playerName = CSUsersInfo.Instance.GetPlayerName(playerID);

        // Chat switches to whisper for this player before the panel is removed.
        CSChatManager.Instance.SetChannelWhisper(playerID);
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClick_s1_3_4_Attack(GameObject go)
    {
        UIContents param = go.GetComponent<UIContents>();
        long lUserID = param.GetKeyValue();

        // The buffer is PACKETSIZE_64 bytes long, and only the user ID is written into it as a
        // variant.
        byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer outPacket = new DralaTec.COutputBuffer(buffer);

        outPacket.WriteVariant64(lUserID);

        // Command 504 is sent with outPacket.Length() as the size, so only the bytes written go
        // out, not the whole buffer.
        CSGameConnector.Instance.SendSerialPacket((LanvoTra.PacketCommandID)504, outPacket.Length(), buffer);
        // This panel is closed with UIClose rather than deleted, and then s1_8 is opened with the
        // same user ID.
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
        TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_8"
            , 0, lUserID
            , false);
    }
}
