/*
 * Keeps the client's dungeons by ID and answers questions about the one the player is in. It finds
 * that dungeon through CSPlayer.Instance.CurDunID on every call, so each lookup follows the
 * current dungeon without being told of a change. Troop, team and guild lookups walk from dungeon
 * to team to troop object, and return 0 or null at the first missing link. Dungeon table queries
 * and two request packets sit beside that state. Reset drops every dungeon after letting each one
 * reset itself.
 */
namespace LanvoTra.PlayerData
{
    using System;
    using System.Collections.Generic;
    using DralaTec;

    /// <summary>
    /// The dungeons the client has data for, keyed by dungeon ID. The "default" dungeon is the one
    /// the player is in (CSPlayer.CurDunID); PlayerTOID is the player's own troop object in it.
    /// </summary>
    public class DungeonManager
    {
        /// <summary>
        /// Created on first access through Instance and kept for the rest of the run.
        /// </summary>
        private static DungeonManager instance = null;
        public static DungeonManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new DungeonManager();
                return instance;
            }
        }

        /// <summary>
        /// Entries are only added by GetNewDungeon and only removed all at once by Reset.
        /// </summary>
        private Dictionary<long, Dungeon> m_DungeonH = new Dictionary<long, Dungeon>();

        public long PlayerTOID { get; set; }
        /// <summary>The jewel nation of PCCOMMAND_GC_ENTER_JEWELDUNGEON_VAR1.</summary>
        public long JewelNationTID { get; set; }
        public bool IsOpenReviveUI { get; set; }
        public bool IsRewardAct { get; set; }
        /// <summary>Set when the entered dungeon has a transformed team.</summary>
        public bool HasTransformTeam { get; private set; }

        public Dungeon GetDungeon(long dungeonID)
        {
            Dungeon dungeon;
            return m_DungeonH.TryGetValue(dungeonID, out dungeon) ? dungeon : null;
        }

        /// <summary>
        /// Adds an empty Dungeon when the ID is unknown and sets IsNew, so the caller knows to fill
        /// it. A second call with the same ID returns the same object.
        /// </summary>
        public Dungeon GetNewDungeon(long dungeonID, out bool IsNew)
        {
            Dungeon dungeon = GetDungeon(dungeonID);
            IsNew = dungeon == null;
            if (IsNew)
            {
                dungeon = new Dungeon();
                m_DungeonH.Add(dungeonID, dungeon);
            }
            return dungeon;
        }

        public Dungeon GetDefaultDungeon()
        {
            // Returns null when the current dungeon ID has no entry. Every helper below treats
            // that as "not in a dungeon".
            return GetDungeon(CSPlayer.Instance.CurDunID);
        }

        public long GetDefaultDungeonOID()
        {
            Dungeon dungeon = GetDefaultDungeon();
            // Gives 0 when the player is not in a known dungeon, so 0 is never a real OID here.
            return dungeon == null ? 0 : dungeon.GetDunOID();
        }

        /// <summary>The mode of the dungeon the player is in; PERSONAL outside one.</summary>
        public DUNGEON_TYPE GetCurDungeonType()
        {
            Dungeon dungeon = GetDefaultDungeon();
            return dungeon == null ? DUNGEON_TYPE.PERSONAL : dungeon.GetMode();
        }

        public DunTroopsObject GetDunTroopsObject(long TOID)
        {
            Dungeon dungeon = GetDefaultDungeon();
            return dungeon == null ? null : dungeon.GetDunTroopsObject(TOID);
        }

        public long GetUserAIDByDunTroopsObject(long TOID)
        {
            Dungeon dungeon = GetDefaultDungeon();
            // The team is found from the troop object ID first, and the AID is then read from that
            // team. A troop in no team gives 0.
            DunTeam team = dungeon == null ? null : dungeon.GetDunTeamByTO_ID(TOID);
            return team == null ? 0 : team.GetDunTroopObjectAID(TOID);
        }

        public long GetDunTeamGuildID(DungeonTeamType teamType)
        {
            Dungeon dungeon = GetDefaultDungeon();
            DunTeam team = dungeon == null ? null : dungeon.GetDunTeam(teamType);
            // The team's guild is taken from its first troop object, so an empty team or a missing
            // team gives 0.
            return team == null ? 0 : team.GetGuildIDOfFirstTroopObejct();
        }

        public void DeleteTroopsObject(long TOID)
        {
            Dungeon dungeon = GetDefaultDungeon();
            DunTeam team = dungeon == null ? null : dungeon.GetDunTeamByTO_ID(TOID);
            if (team != null)
                team.DeleteDunTroopObject(TOID);
        }

        /// <summary>The server resends the dungeon's objects after this.</summary>
        public void ResetSprite()
        {
            Dungeon dungeon = GetDefaultDungeon();
            if (dungeon != null)
                dungeon.Reset();
        }

        public void OnArrivedTransformInfo(int dataLength, byte[] DataBuf)
        {
            CInputBuffer buf = new CInputBuffer(DataBuf, 0);
            // The && stops the varint read when the packet has no body. An empty packet therefore
            // clears the flag and any non-zero first value sets it.
            HasTransformTeam = dataLength > 0 && buf.ReadVarint64() != 0;
        }

        public void Reset()
        {
            // Each dungeon resets itself before the dictionary is cleared. JewelNationTID,
            // IsRewardAct and HasTransformTeam keep their values through this.
            foreach (Dungeon dungeon in m_DungeonH.Values)
                dungeon.Reset();
            m_DungeonH.Clear();
            PlayerTOID = 0;
            IsOpenReviveUI = false;
        }

        #region Private dungeon
        /// <summary>Private (PERSONAL mode) dungeon TIDs of the Dungeon table, in table order.</summary>
        public List<long> GetPDungeonList()
        {
            List<long> list = new List<long>();
            CSVStream table = CSVDataParser.Instance.GetCSVTable("Dungeon");
            if (table == null)
                return list;
            // Table keys are strings and are turned into TIDs with CSVStream.GetLong before the
            // DG_MODE lookup. A missing Dungeon table gives an empty list.
            foreach (string key in table.GetKeyList())
            {
                long tid = CSVStream.GetLong(key);
                if (CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MODE", tid) == (long)DUNGEON_TYPE.PERSONAL)
                    list.Add(tid);
            }
            return list;
        }

        /// <summary>A dungeon opens once the formation it requires (DG_REQ_TPOS_ID) is cleared.</summary>
        public bool CheckUnlockDungeon(long dungeonTID)
        {
            long reqFormation = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", dungeonTID);
            // A requirement of 0 or less means the dungeon is always open.
            if (reqFormation <= 0)
                return true;
            // The nation of the required formation comes from the TroopsPosition table, and the
            // clear check is made against player info 0.
            long reqNation = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", reqFormation);
            return CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(reqNation, reqFormation);
        }

        /// <summary>Asks for the private dungeon records; their SENDCOMPLETE_PDUN_RANK opens g22_1.</summary>
        public void RequestPrivateDunAllInfoList()
        {
            byte[] buf = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer cbuf = new COutputBuffer(buf);
            // The request carries no fields. Only the command ID is meaningful.
            CSGameConnector.Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_PDUN_RANK_VAR0, cbuf.Length(), buf);
        }

        public void RequestExitDungeon()
        {
            byte[] buf = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer cbuf = new COutputBuffer(buf);
            // The dungeon to leave is the one CSPlayer reports as current, not one chosen by the
            // caller.
            cbuf.WriteVariant64(CSPlayer.Instance.CurDunID);
            CSGameConnector.Instance.SendSerialPacket((int)PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_DUNGEONCHANNEL_BIN_VAR1, cbuf.Length(), buf);
        }
        #endregion
    }
}
