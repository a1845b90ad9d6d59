/*
 * Keeps one shared table of GMBuff objects keyed by buff ID, creating entries on demand and never
 * removing them. Callers create or fetch a buff through GetNewGMBuff, and look one up through
 * GetGMBuff. GetGMBuffIDList filters the table against each buff's variable 12103 and the GMBuff
 * CSV table.
 */
using System.Collections;
using System.Collections.Generic;

public class CSGMBuffReserve
{
    private static CSGMBuffReserve instance;
    private Dictionary<long, GMBuff> m_GMBuffData = new Dictionary<long, GMBuff>();

    public static CSGMBuffReserve Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSGMBuffReserve();
            }
            return CSGMBuffReserve.instance;
        }
    }

    /// <summary>
    /// Get-or-create: a known ID returns the stored object with IsNew false, so callers can use
    /// IsNew to set up only fresh buffs.
    /// </summary>
    public GMBuff GetNewGMBuff(long BuffID, out bool IsNew)
    {
        if (m_GMBuffData.ContainsKey(BuffID))
        {
            IsNew = false;
            return m_GMBuffData[BuffID];
        }

        GMBuff data = new GMBuff();
        m_GMBuffData.Add(BuffID, data);
        IsNew = true;
        return data;
    }

    public GMBuff GetGMBuff(long BuffID)
    {
        if (m_GMBuffData.ContainsKey(BuffID))
        {
            return (m_GMBuffData[BuffID]);
        }
        return null;
    }

    // 获取有事件作用且需要显示的Buff列表
    public List<long> GetGMBuffIDList()
    {
        List<long> array_GMBuffIDList = new List<long>();
        // An ID is kept only when variable 12103 is above zero and its GMBUFF_SHOW cell equals 1;
        // output order follows dictionary enumeration.
        IDictionaryEnumerator var_Enumerator = (IDictionaryEnumerator)m_GMBuffData.GetEnumerator();
        while (var_Enumerator.MoveNext())
        {
            GMBuff var_GMBuff = var_Enumerator.Value as GMBuff;
            if (var_GMBuff != null)
            {
                long var_EventID = var_GMBuff.GetVarValue(12103);
                if (var_EventID > 0)
                {
                    long var_Show = CSVDataParser.Instance.GetCSVIntData("GMBuff", "GMBUFF_SHOW", (long)var_Enumerator.Key);
                    if (var_Show == 1)
                    {
                        array_GMBuffIDList.Add((long)var_Enumerator.Key);
                    }
                }
            }
        }
        return array_GMBuffIDList;
    }

}
