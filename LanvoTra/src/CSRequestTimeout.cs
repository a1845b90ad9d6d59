using System;
using System.Collections.Generic;

/// <summary>
/// A request limiter: at most maxCount requests within any window of the given seconds (chat
/// sends at most 6 messages in 5 seconds).
/// </summary>
public class CSRequestTimeout
{
    private int m_MaxCount;
    private TimeSpan m_Window;
    private Queue<DateTime> m_ReqTimes = new Queue<DateTime>();

    public CSRequestTimeout(int maxCount, int seconds)
    {
        m_MaxCount = maxCount;
        m_Window = TimeSpan.FromSeconds(seconds);
    }

    /// <summary>True, and the request counted, while under the limit; false (not counted) once it is reached.</summary>
    public bool Check_ReqTime()
    {
        DateTime now = DateTime.UtcNow;
        while (m_ReqTimes.Count > 0 && now - m_ReqTimes.Peek() >= m_Window)
            m_ReqTimes.Dequeue();
        if (m_ReqTimes.Count >= m_MaxCount)
            return false;
        m_ReqTimes.Enqueue(now);
        return true;
    }

    /// <summary>Forgets every counted request.</summary>
    public void Refresh()
    {
        m_ReqTimes.Clear();
    }
}
