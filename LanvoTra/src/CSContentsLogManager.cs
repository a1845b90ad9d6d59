using System.Collections.Generic;
using DralaTec;

/// <summary>
/// Content logs sent by the server, kept per log type (chaos club log, chaos personal log). Each
/// packet replaces that type's log; a record's fields arrive as varints in ChaosLog's order.
/// </summary>
public class CSContentsLogManager
{
    private static CSContentsLogManager instance = null;
    public static CSContentsLogManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSContentsLogManager();
            return instance;
        }
    }

    private Dictionary<ContentsLogType, List<ChaosLog>> m_ChaosLogH = new Dictionary<ContentsLogType, List<ChaosLog>>();

    public void OnReceive_Parsing_ChaosLog(ContentsLogType type, int strLength, byte[] strContents)
    {
        List<ChaosLog> logs = new List<ChaosLog>();
        CInputBuffer buf = new CInputBuffer(strContents, 0);
        while (buf.Length() < strLength)
        {
            ChaosLog log = new ChaosLog();
            log.LogType = (int)buf.ReadVarint64();
            log.AtkAID = buf.ReadVarint64();
            log.DefAID = buf.ReadVarint64();
            log.TargetID = buf.ReadVarint64();
            log.GainPoint = (int)buf.ReadVarint64();
            log.StealPoint = (int)buf.ReadVarint64();
            log.ActionTime = buf.ReadVarint64();
            logs.Add(log);
        }
        m_ChaosLogH[type] = logs;
    }
}
