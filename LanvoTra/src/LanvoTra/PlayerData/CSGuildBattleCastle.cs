namespace LanvoTra.PlayerData
{
    using System.Collections.Generic;

    /// <summary>
    /// One castle of the club battle, keyed by castle TID: its own vars (the owning club in
    /// GUILDBATTLECASTLEGUILD_ID) and its mines (silver), fighting members (by AID), clubs and
    /// occupation stamps, each an InventoryBase of vars sent after the castle.
    /// </summary>
    public class CSGuildBattleCastle : InventoryBase
    {
        private Dictionary<long, CSGuildBattleCastleSilver> m_SilverH = new Dictionary<long, CSGuildBattleCastleSilver>();
        private Dictionary<long, CSGuildBattleMember> m_MemberH = new Dictionary<long, CSGuildBattleMember>();
        private Dictionary<long, CSGuildBattleGuild> m_GuildH = new Dictionary<long, CSGuildBattleGuild>();
        private Dictionary<long, CSGuildBattleStamp> m_StampH = new Dictionary<long, CSGuildBattleStamp>();

        private static T GetNew<T>(Dictionary<long, T> dic, long ID, out bool IsNew) where T : InventoryBase, new()
        {
            T value;
            IsNew = !dic.TryGetValue(ID, out value);
            if (IsNew)
                dic.Add(ID, value = new T());
            return value;
        }

        public CSGuildBattleCastleSilver SetGuildBattleCastleSilver(long ID, out bool IsNew) { return GetNew(m_SilverH, ID, out IsNew); }
        public CSGuildBattleMember SetGuildBattleMember(long AID, out bool IsNew) { return GetNew(m_MemberH, AID, out IsNew); }
        public CSGuildBattleGuild SetGuildBattleGuild(long guildID, out bool IsNew) { return GetNew(m_GuildH, guildID, out IsNew); }
        public CSGuildBattleStamp SetGuildBattleStamp(long ID, out bool IsNew) { return GetNew(m_StampH, ID, out IsNew); }

        public CSGuildBattleMember FindMember(long AID)
        {
            CSGuildBattleMember member;
            return m_MemberH.TryGetValue(AID, out member) ? member : null;
        }

        /// <summary>Stamps by the club that gained them (each stamp's GUILDBATTLECASTLEGUILD_ID).</summary>
        public Dictionary<long, long> GetStampCountByGuild()
        {
            Dictionary<long, long> counts = new Dictionary<long, long>();
            foreach (CSGuildBattleStamp stamp in m_StampH.Values)
            {
                long guildID;
                if (!stamp.GetData((long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID, out guildID))
                    continue;
                long count;
                counts.TryGetValue(guildID, out count);
                counts[guildID] = count + 1;
            }
            return counts;
        }
    }

    public class CSGuildBattleCastleSilver : InventoryBase { }
    public class CSGuildBattleMember : InventoryBase { }
    public class CSGuildBattleGuild : InventoryBase { }
    public class CSGuildBattleStamp : InventoryBase { }
}
