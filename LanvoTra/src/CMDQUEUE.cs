using System.Collections.Generic;
using UnityEngine;

/// <summary>A command to run later through CMDQUEUE: what to do and its four parameters.</summary>
public class CMDPARAM
{
    public CMDQUEUE.CMDID_TYPE CMDID;
    public long par1;
    public long par2;
    public long par3;
    public long par4;
}

/// <summary>
/// Commands delayed by some seconds (e.g. moving a battle icon after the skill animation); the
/// game updater runs the due ones every frame, in the order they fall due.
/// </summary>
public class CMDQUEUE
{
    public enum CMDID_TYPE
    {
        CMDID_UPDATEPOSITION_BATTLEICON,
    }

    private class Entry
    {
        public float DueTime;
        public CMDPARAM Param;
    }

    private List<Entry> m_Entries = new List<Entry>();

    public void AddCommand(float delay, CMDPARAM param)
    {
        Entry entry = new Entry();
        entry.DueTime = Time.time + delay;
        entry.Param = param;
        // Stable insert by due time: equal times keep their order.
        int index = m_Entries.FindIndex(e => e.DueTime > entry.DueTime);
        m_Entries.Insert(index < 0 ? m_Entries.Count : index, entry);
    }

    public void CheckCommand()
    {
        while (m_Entries.Count > 0 && m_Entries[0].DueTime <= Time.time)
        {
            CMDPARAM param = m_Entries[0].Param;
            m_Entries.RemoveAt(0);
            Run(param);
        }
    }

    private static void Run(CMDPARAM param)
    {
        switch (param.CMDID)
        {
            case CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON:
                CSBattleObjectMgr.Instance.m_Battledata.UpdateBattleIconPosition(param.par1, param.par2, param.par3, param.par4);
                break;
        }
    }
}
