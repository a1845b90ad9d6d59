using System.Collections.Generic;

/// <summary>
/// The buffs that change the player's stipend (resource production and mercenary pay): which are
/// in force, so the stipend can be worked out again when one starts or ends.
/// </summary>
public class CSStipendInfo
{
    private static CSStipendInfo instance = null;
    public static CSStipendInfo Instance
    {
        get
        {
            if (instance == null)
                instance = new CSStipendInfo();
            return instance;
        }
    }

    private HashSet<long> m_BuffIDs = new HashSet<long>();

    /// <summary>Forgets every stipend buff (the tables were reloaded).</summary>
    public void Init()
    {
        m_BuffIDs.Clear();
    }

    /// <summary>A resource production buff started.</summary>
    public void UpdateStipendByBuffID(long buffID)
    {
        m_BuffIDs.Add(buffID);
    }

    /// <summary>A mercenary pay buff started or ended: it is counted while in force.</summary>
    public void ResetStipendByBuffID(long buffID)
    {
        if (!m_BuffIDs.Remove(buffID))
            m_BuffIDs.Add(buffID);
    }
}
