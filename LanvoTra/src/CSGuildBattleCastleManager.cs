using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// The club battle castles the server has sent (by castle TID), and the castle and resource the
/// player picked on the world map. Castles are sent while the club battle runs.
/// </summary>
public class CSGuildBattleCastleManager : TSingleton<CSGuildBattleCastleManager>
{
    private Dictionary<long, CSGuildBattleCastle> m_CastleH = new Dictionary<long, CSGuildBattleCastle>();

    public long SelectCastleTID { get; set; }
    public long SelectResourceType { get; set; }

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public CSGuildBattleCastle SetGuildBattleCastle(long castleTID, out bool IsNew)
    {
        CSGuildBattleCastle castle;
        IsNew = !m_CastleH.TryGetValue(castleTID, out castle);
        if (IsNew)
            m_CastleH.Add(castleTID, castle = new CSGuildBattleCastle());
        return castle;
    }

    public CSGuildBattleCastle GetGuildBattleCastle(long castleTID)
    {
        CSGuildBattleCastle castle;
        return m_CastleH.TryGetValue(castleTID, out castle) ? castle : null;
    }

    public CSGuildBattleMember GetGuildBattleMember(long castleTID, long AID)
    {
        CSGuildBattleCastle castle = GetGuildBattleCastle(castleTID);
        return castle == null ? null : castle.FindMember(AID);
    }

    public List<long> GetGainStampGuildUIDList(long castleTID)
    {
        CSGuildBattleCastle castle = GetGuildBattleCastle(castleTID);
        return castle == null ? new List<long>() : new List<long>(castle.GetStampCountByGuild().Keys);
    }

    public long GetGuildGainStampCount(long castleTID, long guildID)
    {
        CSGuildBattleCastle castle = GetGuildBattleCastle(castleTID);
        long count = 0;
        if (castle != null)
            castle.GetStampCountByGuild().TryGetValue(guildID, out count);
        return count;
    }

    /// <summary>The selected castle's battle is on while the server keeps sending it.</summary>
    public bool IsActiveBattleState()
    {
        return GetGuildBattleCastle(SelectCastleTID) != null;
    }

    /// <summary>True when the player's club owns a castle whose mine of that resource is active (Castle CT_*_ACTIVE).</summary>
    public bool IsCastleAvailableMine(long AID, CSEnum.Castle.RESOURCE resource)
    {
        long guildID = CSPlayer.Instance.Get_GuildID(AID);
        if (guildID <= 0)
            return false;
        string column = resource == CSEnum.Castle.RESOURCE.SILVER ? "CT_SILVER_ACTIVE" : "CT_IRON_ACTIVE";
        foreach (KeyValuePair<long, CSGuildBattleCastle> pair in m_CastleH)
        {
            if (pair.Value.GetVarValue((long)GuildBattleVar.GUILDBATTLECASTLEGUILD_ID) == guildID
                && CSVDataParser.Instance.GetCSVIntData("Castle", column, pair.Key) > 0)
                return true;
        }
        return false;
    }
}
