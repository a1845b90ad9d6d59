/*
 * Builds a client-side picture of clubs from server packets. Each OnReceive handler reads its
 * fields from the buffer in a fixed order, finds or creates the club in one shared dictionary, and
 * then asks the club screen to refresh if it is loaded. Paged list packets only add IDs, and the
 * matching Complete handler does the refresh. Request methods write varints into a fixed-size
 * buffer and send it, and some change local state at once rather than waiting for a reply.
 * Club-war updates are queued for the war screen, and the latest non-empty league table is kept
 * for lookups.
 */
namespace LanvoTra.PlayerData
{
    using System;
    using System.Collections.Generic;
    using DralaTec;
    using UnityEngine;

    /// <summary>
    /// Every club the client has heard of, keyed by club ID, plus the local player's club state:
    /// the territory (agit) being visited, the private-dungeon timers, club skills in use and the
    /// club-war state announcements waiting to be played.
    /// </summary>
    public class GuildManager
    {
        /// <summary>One club's standing in a club-war league.</summary>
        public class GWarInfo
        {
            /// <summary>
            /// The club's ID in the league entry. League lookups and the rank list match on this
            /// field.
            /// </summary>
            public long FIN_GLD_ID;
            public long FIN_ORIGIN_ID;
            public long leagueNum;
            public long rank;
        }

        /// <summary>One club-war state change, played in arrival order by the war screen.</summary>
        public class GWarStateInfo
        {
            public GWAR_STATE GwarState;
            /// <summary>
            /// Absolute local time the state ends, worked out from the seconds sent with it.
            /// </summary>
            public DateTime GWarDunRemainTime;
            public List<GWarInfo> GWarInfoList = new List<GWarInfo>();
        }

        private static GuildManager instance = null;
        public static GuildManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new GuildManager();
                return instance;
            }
        }

        /// <summary>
        /// Every club seen so far. Lists and member lookups go through here, and entries go only on
        /// deletion or ResetList_Guild.
        /// </summary>
        private Dictionary<long, Guild> m_GuildH = new Dictionary<long, Guild>();
        /// <summary>
        /// Recommended club IDs in arrival order, without duplicates. Pages add to it, and it is
        /// only emptied by ResetList_Guild or shrunk by a club deletion.
        /// </summary>
        private List<long> m_RecommandList = new List<long>();
        /// <summary>
        /// The general club list. It follows the same rules as the recommended list.
        /// </summary>
        private List<long> m_GuildList = new List<long>();
        /// <summary>
        /// State changes waiting to be shown, oldest first. GetGwarStateInfoInHead removes them.
        /// </summary>
        private Queue<GWarStateInfo> m_GWarStateQueue = new Queue<GWarStateInfo>();
        /// <summary>
        /// The most recent league table that had at least one entry, in the order it arrived.
        /// </summary>
        private List<GWarInfo> m_GWarRankList = new List<GWarInfo>();
        /// <summary>
        /// Skill TIDs sent for use in this session. OnResetGuildInfo empties it.
        /// </summary>
        private HashSet<long> m_UsedSkillH = new HashSet<long>();

        /// <summary>
        /// Holds the club ID of the territory being visited. Leaving sets it back to 0.
        /// </summary>
        public long CurAgitID { get; set; }
        public long CurCastleAgitID { get; set; }
        public long CurChaosGuildID { get; set; }
        public DateTime GWarDunRemainTime { get; set; }
        /// <summary>
        /// Uses the local clock, while PDunStartTime uses the synced server clock. Compare each
        /// only with times from the same clock.
        /// </summary>
        public DateTime PDunAutoSelectTime { get; set; }
        public DateTime PDunStartTime { get; set; }
        public long PDunClearTime { get; set; }

        #region Guild list
        public Guild Find_Guild(long guildID)
        {
            Guild guild;
            return m_GuildH.TryGetValue(guildID, out guild) ? guild : null;
        }

        /// <summary>Returns the known club or adds an empty one; IsNew tells which.</summary>
        public Guild Add_Guild(long guildID, out bool IsNew)
        {
            Guild guild = Find_Guild(guildID);
            IsNew = guild == null;
            if (IsNew)
            {
                guild = new Guild();
                m_GuildH.Add(guildID, guild);
            }
            return guild;
        }

        /// <summary>
        /// Clears the known clubs and both ID lists, but not the war queue, the league table or the
        /// used skills.
        /// </summary>
        public void ResetList_Guild()
        {
            m_GuildH.Clear();
            m_GuildList.Clear();
            m_RecommandList.Clear();
        }

        public GuildMember Find_GuildMember(long guildID, long memberAID)
        {
            Guild guild = Find_Guild(guildID);
            return guild == null ? null : guild.Find_Member(memberAID);
        }

        public long GetMyGuildID()
        {
            return CSPlayer.Instance.Get_GuildID_Me();
        }

        public long GetGuildID(long userAID)
        {
            // The player's own club comes from Get_GuildID_Me, and everyone else's from
            // Get_GuildID.
            return userAID == CSPlayer.Instance.GetMyAID() ? GetMyGuildID() : CSPlayer.Instance.Get_GuildID(userAID);
        }

        public bool IsGuildJoin(long guildID, long userAID)
        {
            GuildMember member = Find_GuildMember(guildID, userAID);
            // A member still pending after applying does not count as joined. An unknown club or
            // member also gives false.
            return member != null && member.IsPending() == false;
        }

        /// <summary>The member's duty in the local player's club; 0 when not a member.</summary>
        public long GetDutyID(long userAID)
        {
            GuildMember member = Find_GuildMember(GetMyGuildID(), userAID);
            // Only the local player's club is searched, so a member of any other club reads as 0.
            return member == null ? 0 : member.GetVarValue((long)GuildVar.GUILD_Duty);
        }

        public string GetGuildName(long guildID)
        {
            Guild guild = Find_Guild(guildID);
            return guild == null ? string.Empty : guild.Name;
        }

        /// <summary>Table lookup form used by CSVDataParser for the "GuildName" pseudo table.</summary>
        public string GetGuildName(string FieldName, long guildID)
        {
            // FieldName is not used. The lookup depends on the ID alone and gives an empty string
            // for an unknown club.
            return GetGuildName(guildID);
        }
        #endregion

        #region Packets
        public void OnReceive_GuildInfo(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            // Field order is club ID, name, notice, intro. An unknown club is created so the
            // strings have somewhere to go.
            long guildID = buf.ReadVarint64();
            bool IsNew;
            Guild guild = Add_Guild(guildID, out IsNew);
            guild.Name = buf.ReadUnicodeString();
            guild.Notice = buf.ReadUnicodeString();
            guild.Intro = buf.ReadUnicodeString();
            RefreshGuildUI();
        }

        /// <summary>One club variable: club ID, var, value.</summary>
        public void OnReceive_GuildInfo_OneVar(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            bool IsNew;
            Guild guild = Add_Guild(buf.ReadVarint64(), out IsNew);
            // The var ID has to be read on its own line before the value, so that the two varints
            // come off the buffer in packet order.
            long var = buf.ReadVarint64();
            guild.Update(var, buf.ReadVarint64(), out IsNew);
            RefreshGuildUI();
        }

        public void OnReceive_GuildList_Recommand(byte[] DataBuf, int dataLength)
        {
            // Pages add to the existing list, so the list holds every page received since it was
            // last cleared.
            ReadGuildIDs(DataBuf, dataLength, m_RecommandList);
        }

        public void OnReceive_GuildList_Recommand_Complete()
        {
            RefreshGuildUI();
        }

        public void OnReceive_GuildList(byte[] DataBuf, int dataLength)
        {
            ReadGuildIDs(DataBuf, dataLength, m_GuildList);
        }

        public void OnReceive_GuildList_Complete(byte[] DataBuf)
        {
            RefreshGuildUI();
        }

        private void ReadGuildIDs(byte[] DataBuf, int dataLength, List<long> list)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            // buf.Length() is the read position. Reading stops once it reaches dataLength, so any
            // bytes past the body are ignored.
            while (buf.Length() < dataLength)
            {
                long guildID = buf.ReadVarint64();
                // An ID that is already in the list is skipped, so a repeated page does not
                // duplicate entries.
                if (!list.Contains(guildID))
                    list.Add(guildID);
            }
        }

        /// <summary>club ID, member AID: the member left.</summary>
        public void OnReceive_Guild_WithDraw(byte[] DataBuf)
        {
            RemoveMember(DataBuf);
        }

        /// <summary>club ID, member AID: the member was expelled.</summary>
        public void OnReceive_Guild_Banned(byte[] DataBuf)
        {
            RemoveMember(DataBuf);
        }

        private void RemoveMember(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            Guild guild = Find_Guild(buf.ReadVarint64());
            // The member AID is read only when the club is known. The screen refreshes either way.
            if (guild != null)
                guild.Delete_Member(buf.ReadVarint64());
            RefreshGuildUI();
        }

        public void OnReceive_MakeGuild_Complete(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            bool IsNew;
            Add_Guild(buf.ReadVarint64(), out IsNew);
            RefreshGuildUI();
        }

        public void OnReceive_Guild_Deleted(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            long guildID = buf.ReadVarint64();
            // The club is removed from the dictionary and from both lists, so no list keeps a
            // stale ID.
            m_GuildH.Remove(guildID);
            m_GuildList.Remove(guildID);
            m_RecommandList.Remove(guildID);
            RefreshGuildUI();
        }

        /// <summary>A page of the member list: club ID, then member AIDs.</summary>
        public void OnReceive_Guild_PlayerList(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            bool IsNew;
            Guild guild = Add_Guild(buf.ReadVarint64(), out IsNew);
            // Reads to the end of the whole buffer rather than a data length. An AID of 0 or less
            // ends the page, so zero padding stops it: with club 7 followed by AIDs 100, 200, then
            // zeros, only 100 and 200 are added.
            while (buf.Length() < DataBuf.Length)
            {
                long memberAID = buf.ReadVarint64();
                if (memberAID <= 0)
                    break;
                guild.Add_GuildMember(memberAID, out IsNew);
            }
        }

        public void OnReceive_Guild_PlayerList_Complete(byte[] DataBuf)
        {
            RefreshGuildUI();
        }

        public void OnReceive_Guild_Notice(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            Guild guild = Find_Guild(buf.ReadVarint64());
            if (guild != null)
                guild.Notice = buf.ReadUnicodeString();
            RefreshGuildUI();
        }

        public void OnReceive_Guild_Intro(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            Guild guild = Find_Guild(buf.ReadVarint64());
            if (guild != null)
                guild.Intro = buf.ReadUnicodeString();
            RefreshGuildUI();
        }

        /// <summary>member AID, new duty.</summary>
        public void OnReceive_Update_Guild_Memduty(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            // The AID is looked up only in the local player's club. The new duty is not read when
            // the member is not found.
            GuildMember member = Find_GuildMember(GetMyGuildID(), buf.ReadVarint64());
            if (member != null)
            {
                bool IsNew;
                member.Update((long)GuildVar.GUILD_Duty, buf.ReadVarint64(), out IsNew);
            }
            RefreshGuildUI();
        }

        /// <summary>The applying AID joins the club's list as a pending member.</summary>
        public void OnReceive_apply_guild(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            Guild guild = Find_Guild(GetMyGuildID());
            if (guild != null)
            {
                bool IsNew;
                // The applicant is added or found, and its duty is then set to pending.
                // IsGuildJoin therefore reports false until a later duty update.
                GuildMember member = guild.Add_GuildMember(buf.ReadVarint64(), out IsNew);
                member.Update((long)GuildVar.GUILD_Duty, (long)GuildDuty.GUILD_DUTY_PENDING, out IsNew);
            }
            RefreshGuildUI();
        }

        /// <summary>error code, detail: shown as the club error message.</summary>
        public void OnReceive_Guild_Error(byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            long errorCode = buf.ReadVarint64();
            // Input is let through again before anything else, so the screen does not stay blocked
            // after a failed club action. Only the error code is read, and it is logged only in
            // debug builds.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            if (CSUtils.IsDebug())
                Debug.Log("Guild error: " + errorCode);
        }

        public void OnInvitedGuild(long guildID)
        {
            bool IsNew;
            // The inviting club is added empty, so its ID has an entry for later name updates, and
            // then the invite notice is queued.
            Add_Guild(guildID, out IsNew);
            TSingleton<CSNoticeWrapper>.Instance.OnAdd("g1_16", "GuildInvite", true);
        }

        public void OnRequestGuildInfo()
        {
            long guildID = GetMyGuildID();
            // Nothing is sent when the player has no club. Otherwise the player's own user info is
            // requested.
            if (guildID > 0)
                CSGameConnector.Instance.RequestUserInfo(CSPlayer.Instance.GetMyAID());
        }

        public void OnResetGuildInfo()
        {
            // Clears only the per-visit state and the used skills. Known clubs and lists stay.
            CurAgitID = 0;
            CurCastleAgitID = 0;
            CurChaosGuildID = 0;
            m_UsedSkillH.Clear();
        }

        private void RefreshGuildUI()
        {
            // Sends the update only when the g1_30 screen is loaded. When it is closed the data is
            // kept, but no message goes out.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30"))
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_30", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g1_30");
        }
        #endregion

        #region Agit, private dungeon
        /// <summary>The local player's own territory is entered as a dungeon channel of that type.</summary>
        public void Request_CreateGuildAgit()
        {
            byte[] buf = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer cbuf = new COutputBuffer(buf);
            // The body is the dungeon type, followed by the local player's club ID.
            cbuf.WriteVariant64((long)DUNGEON_TYPE.Guild_Agit);
            cbuf.WriteVariant64(GetMyGuildID());
            CSGameConnector.Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_CREATE_DUNGEONCHANNEL_BIN_VAR2, cbuf.Length(), buf);
        }

        public void Request_LeaveGuildAgit(GuildAgitExitOption exitOption)
        {
            byte[] buf = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer cbuf = new COutputBuffer(buf);
            cbuf.WriteVariant64((long)exitOption);
            CSGameConnector.Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_DUNGEONCHANNEL_BIN_VAR1, cbuf.Length(), buf);
            // Cleared as soon as the request is sent, without waiting for a reply.
            CurAgitID = 0;
        }

        public void OnReceive_Enter_CastleAgit(long agitID)
        {
            CurCastleAgitID = agitID;
        }

        public void OnReceive_Enter_OtherGuildAgit(long guildID)
        {
            CurAgitID = guildID;
        }

        public void RequestPrivateDunStart(long dungeonOID)
        {
            byte[] buf = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer cbuf = new COutputBuffer(buf);
            // The body is the private dungeon type, followed by the dungeon's OID.
            cbuf.WriteVariant64((long)DUNGEON_TYPE.DT_PRIVATE);
            cbuf.WriteVariant64(dungeonOID);
            CSGameConnector.Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_ENTER_DUNGEONCHANNEL_BIN_VAR2, cbuf.Length(), buf);
        }

        /// <summary>Seconds left in the private dungeon; the clock starts now.</summary>
        public void OnReceive_PDun_LeftTime(long leftTime)
        {
            PDunStartTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
            // With leftTime 90 the auto-select time is 90 seconds after the local clock's now.
            PDunAutoSelectTime = DateTime.Now.AddSeconds(leftTime);
        }
        #endregion

        #region Guild skill
        /// <summary>Only the club master uses club skills.</summary>
        public bool IsUsableGuildSkills()
        {
            // Duty 1 is taken as the club master's. Without a club the result is always false.
            return GetMyGuildID() > 0 && GetDutyID(CSPlayer.Instance.GetMyAID()) == 1;
        }

        /// <summary>Club skills learned (level above 0 in the GuildSkill table).</summary>
        public List<long> GetListUsableGuildSkill()
        {
            List<long> list = new List<long>();
            CSVStream table = CSVDataParser.Instance.GetCSVTable("GuildSkill");
            if (table == null)
                return list;
            foreach (string key in table.GetKeyList())
            {
                long tid = CSVStream.GetLong(key);
                // The level is read from the GuildSkill table's GLDSKL_CURLV, so a skill at level
                // 0 is left out. A missing table gives an empty list.
                if (CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", tid) > 0)
                    list.Add(tid);
            }
            return list;
        }

        public bool IsUsingGuildSkill(long skillID)
        {
            return m_UsedSkillH.Contains(skillID);
        }

        public bool IsNotUsedGuildSkills()
        {
            // True when any learned skill has not been sent for use yet. False when no skill is
            // learned.
            return GetListUsableGuildSkill().Exists(tid => !IsUsingGuildSkill(tid));
        }

        public void ActUseGuildSkill(long skillID)
        {
            CSGameConnector.Instance.RequestUseSkill(CSPlayer.Instance.GetMyAID(), GetMyGuildID(), skillID);
            // Marked as used right after the request is sent, without a server reply.
            m_UsedSkillH.Add(skillID);
        }
        #endregion

        #region Guild war
        /// <summary>Club IDs of the current league in rank order.</summary>
        public List<long> GetGWarRankList()
        {
            // Sorts a copy, so the stored table keeps its arrival order. With ranks 3, 1, 2 the
            // IDs come back in rank 1, 2, 3 order. List.Sort is not stable, so entries of equal
            // rank may come back in any order.
            List<GWarInfo> sorted = new List<GWarInfo>(m_GWarRankList);
            sorted.Sort((a, b) => a.rank.CompareTo(b.rank));
            return sorted.ConvertAll(info => info.FIN_GLD_ID);
        }

        /// <summary>Masters and sub-masters edit the war roster.</summary>
        public bool IsEditableGwar(long userAID)
        {
            long duty = GetDutyID(userAID);
            // Relies on GuildDuty numbering: duty 0 means not a member, and any duty at or above
            // GUILD_DUTY_MEMBER is refused.
            return duty > 0 && duty < (long)GuildDuty.GUILD_DUTY_MEMBER;
        }

        public string GetStrGuildWarRole(GWAR_ROLE role)
        {
            // The role's number is appended to the key, so role 2 reads the string
            // "GuildManager__Role_2".
            return CSUtils.GetLocalString("GuildManager__Role_" + (int)role);
        }

        public string GetStrGWarLeagueByLeagueNum(long leagueNum)
        {
            return CSUtils.GetLocalString("GuildManager__League_" + leagueNum);
        }

        public string GetStrGWarLeagueByGuildID(long guildID)
        {
            GWarInfo info = m_GWarRankList.Find(i => i.FIN_GLD_ID == guildID);
            // A club absent from the latest league table gives an empty string.
            return info == null ? string.Empty : GetStrGWarLeagueByLeagueNum(info.leagueNum);
        }

        /// <summary>
        /// A state change with the seconds left in it (par2) and, in the body, the league table:
        /// club ID, origin club ID, league, rank per entry.
        /// </summary>
        public void OnReceiveGWarState(GWAR_STATE state, long remainSec, int strLength, byte[] strContents)
        {
            GWarStateInfo stateInfo = new GWarStateInfo();
            stateInfo.GwarState = state;
            stateInfo.GWarDunRemainTime = DateTime.Now.AddSeconds(remainSec);
            CInputBuffer buf = new CInputBuffer(strContents, 0);
            // Each entry is four varints, and reading stops once the read position reaches
            // strLength.
            while (buf.Length() < strLength)
            {
                GWarInfo info = new GWarInfo();
                info.FIN_GLD_ID = buf.ReadVarint64();
                info.FIN_ORIGIN_ID = buf.ReadVarint64();
                info.leagueNum = buf.ReadVarint64();
                info.rank = buf.ReadVarint64();
                stateInfo.GWarInfoList.Add(info);
            }
            if (stateInfo.GWarInfoList.Count > 0)
                m_GWarRankList = stateInfo.GWarInfoList;
            // Overwritten by every update, so it always follows the most recent state, even before
            // the queue is drained.
            GWarDunRemainTime = stateInfo.GWarDunRemainTime;
            m_GWarStateQueue.Enqueue(stateInfo);
        }

        public int GetGwarStateInfoCount()
        {
            return m_GWarStateQueue.Count;
        }

        /// <summary>Takes the oldest state change off the queue.</summary>
        public GWarStateInfo GetGwarStateInfoInHead()
        {
            // Removes the state it returns. Returns null when nothing is waiting.
            return m_GWarStateQueue.Count > 0 ? m_GWarStateQueue.Dequeue() : null;
        }
        #endregion
    }
}
