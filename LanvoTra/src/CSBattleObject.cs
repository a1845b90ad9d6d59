using System.Collections.Generic;
using BTLBuff;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// One commander in battle: its battle vars (position 14202, commander 14203, action points
/// 14207; +40000 keeps the previous value), its buffs (CSBattleBuff), its tactics, and what its
/// battle icon last showed.
/// </summary>
public class CSBattleObject : CSBattleBuff
{
    public enum SPShowTimeOption
    {
        NONE = 0,
        SHOW = 1,
    }

    private const long PositionVar = 14202;
    // Player data var of the commander's current force.
    private const long CurForceVar = 123;

    private InventoryBase m_Vars = new InventoryBase();
    private Dictionary<long, CSTactObject> m_TacticsH = new Dictionary<long, CSTactObject>();

    /// <summary>The commander this object is (its key in the battle data).</summary>
    public long CMDID { get; private set; }
    public SPShowTimeOption SPTimeOption { get; set; }
    public long LastRedSize { get; set; }
    public long LastBlueSiez { get; set; }
    /// <summary>-1 until the icon showed a force.</summary>
    public long LastUpdate_CurForce { get; set; }

    public CSBattleObject(long cmdID)
    {
        CMDID = cmdID;
        LastUpdate_CurForce = -1;
    }

    public bool IsDead
    {
        get { return CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(CMDID, CurForceVar) <= 0; }
    }

    /// <summary>A living commander taken off the field (its position is 0 or less).</summary>
    public bool IsWithDraw
    {
        get
        {
            long position;
            return !IsDead && m_Vars.GetData(PositionVar, out position) && position <= 0;
        }
    }

    public bool GetVarValue(long var, out long value)
    {
        return m_Vars.GetData(var, out value);
    }

    public void UpdateDataPair(long cmdID, List<VarDataPair> DataList)
    {
        CMDID = cmdID;
        m_Vars.UpdateDataPair(DataList);
    }

    public BBuffInfo GetBBuffInfo(BBuffinfoType type)
    {
        return Find_BBuffInfo(type);
    }

    public CSTactObject GetTacticsByAE(long aeID)
    {
        CSTactObject tactics;
        return m_TacticsH.TryGetValue(aeID, out tactics) ? tactics : null;
    }

    public void DeleteTactics(CSTactObject tactics)
    {
        foreach (KeyValuePair<long, CSTactObject> pair in m_TacticsH)
        {
            if (pair.Value == tactics)
            {
                m_TacticsH.Remove(pair.Key);
                return;
            }
        }
    }
}
