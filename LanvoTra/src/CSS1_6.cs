/*
 * Shows a popup for a guild mail request from another player and sends the answer to the server.
 * OnMsg2 stores the incoming key value as mRequestAID before the base handling runs. The content
 * handlers read player data by key value, mostly through the player's leader AID in data slot 0.
 * The refuse and accept buttons each write mRequestAID into a fixed packet buffer, send it and
 * delete the popup, so the AID must have arrived through OnMsg2 before a button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class CSS1_6 : UIManager2
{
    /// <summary>
    /// Holds the player AID from the last OnMsg2. Both buttons send it, and the enchant handler
    /// reads it.
    /// </summary>
    private long mRequestAID;
   
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("s1_6_0_0_1_Icon", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_1_Icon));

        SpecialControlHandler.Add("s1_6_0_0_2_Grade", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_2_Grade));

        SpecialControlHandler.Add("s1_6_0_0_3_Mos", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_3_Mos));

        SpecialControlHandler.Add("s1_6_0_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_4_Enchant));

        SpecialControlHandler.Add("s1_6_0_0_5_UserName", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_5_UserName));

        SpecialControlHandler.Add("s1_6_0_0_6_UserLevel", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_6_UserLevel));

        SpecialControlHandler.Add("s1_6_0_0_7_GuildName", new ProcessSpecialControlFn(Onxxx_s1_6_0_0_7_GuildName));


        SpecialControlHandler.Add("s1_6_0_1_0_Label", new ProcessSpecialControlFn(Onxxx_s1_3_2_1_Label));

        SpecialControlHandler.Add("s1_6_0_2_0_Label", new ProcessSpecialControlFn(Onxxx_s1_3_3_1_Label));

        SpecialControlHandler.Add("s1_6_0_3_Title", new ProcessSpecialControlFn(Onxxx_s1_6_0_3_Title)); 

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s1_6_0_1_RefuseBtn", "OnClickRefuseBtn");
        EventButtonAdder("s1_6_0_2_AcceptBtn", "OnClickAcceptBtn");
    }
    
    /// <summary>
    /// The AID is stored before base.OnMsg2 so that any handler invoked during the base processing
    /// already sees the new value.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        mRequestAID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    
    /// <summary>
    /// Sends REQ_GUILD_MAIL_RESULT with the request AID followed by the value 1, both written with
    /// WriteVariant64. Only the Length() bytes actually written are sent from the PACKETSIZE_64
    /// buffer, and then the popup closes.
    /// </summary>
    private void OnClickRefuseBtn()
    {
        byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer inout_RefuseMail = new DralaTec.COutputBuffer(buffer);
        inout_RefuseMail.WriteVariant64(mRequestAID);
        inout_RefuseMail.WriteVariant64(1);
        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.REQ_GUILD_MAIL_RESULT, inout_RefuseMail.Length(), buffer);
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Accept sends only the request AID, under REQ_GUILD_MAIL_ACCEPT, then closes the popup.
    /// </summary>
    private void OnClickAcceptBtn()
    {
        byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer inout_AcceptMail = new DralaTec.COutputBuffer(buffer);
        inout_AcceptMail.WriteVariant64(mRequestAID);
        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.REQ_GUILD_MAIL_ACCEPT, inout_AcceptMail.Length(), buffer);
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }


    /// <summary>
    /// Here the key value is passed to CSBattleObjectMgr to get the leader's origin ID. The
    /// portrait sprite name comes from the CMD_PORTRAIT_MR column of that CommanderTID row.
    /// </summary>
    string Onxxx_s1_6_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string res = string.Empty;

        if (keyValue > 0)
        {
            long cmdLeaderTID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(keyValue);
            if (cmdLeaderTID > 0)
            {
                res = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdLeaderTID);
            }
        }

        return res;
    }


    /// <summary>
    /// Draws the leader's grade stars at 20 by 20 into this control's UIGrid, with grade and
    /// awakening taken from CSCMDBasicInfo by the leader AID. If the player, the grid or the leader
    /// is missing, nothing is drawn or removed, and the result is empty either way.
    /// </summary>
    string Onxxx_s1_6_0_0_2_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (userInfo != null)
            {
                UIGrid iconStar = cgo.GetComponent<UIGrid>();
                if (iconStar != null)
                {
                    long leaderAID = userInfo.GetPlayerData(0, (int)LanvoTra.ENUMLIST.FIN_USER_LEADER_AID);
                    if (leaderAID > 0)
                    {
                        long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(leaderAID);

                        long awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(leaderAID);

                        TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade, awakening, new Vector2(20f, 20f), 7, -1);
                        iconStar.repositionNow = true;
                    }
                }
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// Returns the sprite name from GetCMDMOSIcon for the player's leader. It is empty when the
    /// player or the leader is missing.
    /// </summary>
    string Onxxx_s1_6_0_0_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string res = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (userInfo != null)
            {
                long leaderAID = userInfo.GetPlayerData(0, (int)LanvoTra.ENUMLIST.FIN_USER_LEADER_AID);
                if (leaderAID > 0)
                {
                    res = CSCMDBasicInfo.Instance.GetCMDMOSIcon(leaderAID); 
                }
            }
        }

        return res;
    }


    /// <summary>
    /// Looks the player up by mRequestAID rather than keyValue, so keyValue only gates the call. A
    /// positive leader enchant level returns '+N', for example '+3'; otherwise the result is empty.
    /// </summary>
    string Onxxx_s1_6_0_0_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string res = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(mRequestAID);
            if (userInfo != null)
            {
                long leaderAID = userInfo.GetPlayerData(0, (int)LanvoTra.ENUMLIST.FIN_USER_LEADER_AID);
                if (leaderAID > 0)
                {
                    long enc = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(leaderAID);
                    if (enc > 0)
                    {
                        res = "+" + enc;
                    }
                }
            }
        }

        return res;
    }


    /// <summary>
    /// Passes the key value straight to CSUsersInfo, with no positivity check.
    /// </summary>
    string Onxxx_s1_6_0_0_5_UserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUsersInfo.Instance.GetPlayerName(keyValue);
    }


    /// <summary>
    /// Formats the level as '[Lv : N]'; level 12 gives '[Lv : 12]'.
    /// </summary>
    string Onxxx_s1_6_0_0_6_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string res = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (userInfo != null)
            {
                long userLevel = userInfo.GetPlayerData(0, (int)LanvoTra.ENUMLIST.FIN_USER_LEVEL);
                res = "[Lv : " + userLevel + "]";
            }
        }

        return res;
    }


    /// <summary>
    /// The guild must be found by GuildManager.Find_Guild. The text is the localized string
    /// CSS1_6__1, then the guild name, then a closing bracket.
    /// </summary>
    string Onxxx_s1_6_0_0_7_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string res = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (userInfo != null)
            {
                long guildAID = userInfo.GetPlayerData(0, (int)LanvoTra.ENUMLIST.FIN_USER_GUILD_AID); 
                if (guildAID > 0)
                {
                    Guild guild = GuildManager.Instance.Find_Guild(guildAID);
                    if (guild != null)
                    {
                        res = CSUtils.GetLocalString("CSS1_6__1") + guild.Name + "]";
                    }
                } 
            }
        }

        return res;
    }


    /// <summary>
    /// The two button labels and the title are fixed localized strings. These handler names differ
    /// from the control keys they are registered under in InitUIManager.
    /// </summary>
    string Onxxx_s1_3_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_6__2");
    }

    string Onxxx_s1_3_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_6__3");
    } 

    string Onxxx_s1_6_0_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_6__4");
    }
}
