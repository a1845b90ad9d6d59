/*
 * Keeps the client's view of server time in two forms. ServerTime is a DateTime set from packets
 * and advanced each tick by CSGameUpdator. The second form is an offset captured when StandardTime
 * arrives, which GetCurSyncTime applies to the local clock. Most other methods turn long
 * timestamps, via CSUtils.GetConvertedDateTimeFromLong, into remaining or elapsed spans against
 * that sync time, then format them with localized patterns. It also tracks the next monthly,
 * weekly and daily mission reset: Init_Time_Quest fills them and GetTimeSpan_Missin rolls each
 * forward once passed. Until SetStandardTime runs, the offset is zero and sync time equals local
 * time.
 */
using System;
using System.Text;
using System.Timers;

using UnityEngine;

using LanvoTra;

/// <summary>
///  목적별 TimeSpan 클래스    
///  UI쪽에 보여지는 시간과 처리대상 시간의 오차를 줄이기 위해서 별도의 시간을 관리한다. 
///
///  1) 서버(Account Server) 시간
///  2) 로컬 시간(얘기그닥...)
///  3) UI에 Handling중인 시간
/// </summary>
public class CSTimeManager : TSingleton<CSTimeManager>
{
    /// <summary>
    /// 서버에서 StandardTime를 보낸 시점에 현재 시간(C#의 DateTime.Now)와 StandardTime 의 차이
    /// </summary>
    TimeSpan _DiffTimeServer;
    /// <summary>
    /// 서버 시간(UI에 Display 및 Call 처리 용 시간)
    /// </summary>
    DateTime _serverTime = new DateTime();

    /// <summary>
    /// 서버와 클라이언트 시간이 다른 경우를 대비해 설정된 기준시간(UI에 Display 및 Call 처리 용 시간)
    /// </summary>
    DateTime _standartTime = new DateTime();
    //미션 갱신시간 정보
    DateTime _time_Quest_Month = DateTime.Now; // 월  갱신
    DateTime _time_Quest_Week = DateTime.Now; // 주 갱신
    DateTime _time_Quest_Day = DateTime.Now; // 일 갱신
    
    protected override void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

    public void AddSecondsToServerTime(float a_seconds)
    {
        // Between server time packets, this is what moves ServerTime forward. CSGameUpdator calls
        // it once per second outside the title scene.
        ServerTime = ServerTime.AddSeconds(a_seconds);
    }

    public DateTime ServerTime
    {
        set
        {
            _serverTime = value;
        }

        get
        {
            return _serverTime;
        }
    }


    public DateTime StandardTime
    {
        set
        {
            _standartTime = value;
        }

        get
        {
            return _standartTime;
        }
    }

    /// <summary>
    /// ServerTime에서 오후 5시 전이면 ture
    /// </summary>
    public bool IsPM5Before_ServerTime()
    {
        // Only the hour is compared, so 16:59:59 returns true and 17:00:00 returns false.
        if (ServerTime.Hour < 17)
        {
            return true;
        }
        return false;
    }

	// CSNetManager에서 호출됨
	public void SetServerTime(long len, params byte[] inputBuf)
    {
        DateTime utcTime;

        ConvertServerTimeToClient(len, out utcTime, inputBuf);

        ServerTime = utcTime;
    }

	// CSNetManager에서 호출됨
	public void SetStandardTime(long len, params byte[] inputBuf)
    {
        DateTime utcTime;

        ConvertServerTimeToClient(len, out utcTime, inputBuf);

        StandardTime = utcTime;

        // The offset is local now minus the server's standard time at arrival. For example, local
        // 12:00:05 against standard 12:00:00 gives +5 s, which GetCurSyncTime later subtracts from
        // local now.
        _DiffTimeServer = DateTime.Now.Subtract(StandardTime);
    }

    public TimeSpan GetDiffTimeWithServerTime(DateTime time)
    {
        // The result is positive when time is later than ServerTime.
        return time.Subtract(ServerTime);
    }

    public DateTime GetCurSyncTime()
    {
        // Both branches yield local now minus the offset, since adding the negated offset is the
        // same as subtracting it. For example, an offset of -3 s at local 10:00:00 gives 10:00:03.
        if (_DiffTimeServer.TotalSeconds < 0)
        {
            DateTime curTime = DateTime.Now;
            return curTime.Add(-_DiffTimeServer);
        }
        return DateTime.Now.Subtract(_DiffTimeServer);
    }

    public TimeSpan GetLeftTime(long leftSec)
    {
        // leftSec is counted from StandardTime, not from now, then measured against ServerTime.
        // With StandardTime 12:00:00, leftSec 600 and ServerTime 12:04:00, the result is 6
        // minutes.
        return GetDiffTimeWithServerTime(StandardTime.AddSeconds(leftSec));
    }

    private void ConvertServerTimeToClient(long len, out DateTime time, params byte[] inputBuf)
    {
        time = GetConvertedDateTime(len, inputBuf);
    }

    public DateTime GetConvertedDateTime(long len, params byte[] inputBuf)
    {
        int index = 0;

        // The buffer holds eight consecutive 16-bit fields read with BitConverter in machine byte
        // order: year, month, day of week, day, hour, minute, second, millisecond, 16 bytes in
        // all. Only year through second go into the result; day of week and millisecond are read
        // past. A shorter buffer makes BitConverter throw, and out-of-range fields make the
        // DateTime constructor throw.
        short year = BitConverter.ToInt16(inputBuf, index);
        index += 2;

        short month = BitConverter.ToInt16(inputBuf, index);
        index += 2;
        short day_of_week = BitConverter.ToInt16(inputBuf, index);
        index += 2;

        short day = BitConverter.ToInt16(inputBuf, index);
        index += 2;

        short hour = BitConverter.ToInt16(inputBuf, index);
        index += 2;

        short minute = BitConverter.ToInt16(inputBuf, index);
        index += 2;
        short second = BitConverter.ToInt16(inputBuf, index);
        index += 2;
        short millisecond = BitConverter.ToInt16(inputBuf, index);
        index += 2;
        return new DateTime(year, month, day, hour, minute, second);
    }

    public string GetTimeStr(TimeSpan diffTime)
    {
        // TimeSpan.ToString has the form [-][d.]hh:mm:ss[.fffffff], and taking the part before the
        // first '.' drops fractional seconds: 01:02:03.5000000 becomes 01:02:03.
        string timeStr = diffTime.ToString();

        string[] timeStrSplitArr = timeStr.Split('.');

        return timeStrSplitArr[0];
    }

    public string GetTimeStrKR(TimeSpan diffTime, bool secVisible = true)
    {
        StringBuilder timeStr = new StringBuilder();
        
        // Each of days, hours and minutes is added only when positive, while seconds are added
        // whenever secVisible is set, even at 0. So 0 d 2 h 0 m 5 s gives only the hours and
        // seconds pieces. The trailing separator space is stripped at the end, and with secVisible
        // false and a zero span the result is empty.
        if (diffTime.Days > 0)
        {
            string dayStr = string.Format(CSUtils.GetLocalString("CSTimeManager__12"), diffTime.Days); //{0}일 
            timeStr.Append(dayStr);
            timeStr.Append(" ");
        }

        if (diffTime.Hours > 0)
        {
            string hourStr = string.Format(CSUtils.GetLocalString("CSTimeManager__13"), diffTime.Hours); //{0}시간 
            timeStr.Append(hourStr);
            timeStr.Append(" ");
        }

        if (diffTime.Minutes > 0)
        {
            string minuteStr = string.Format(CSUtils.GetLocalString("CSTimeManager__14"), diffTime.Minutes); //{0}분 
            timeStr.Append(minuteStr);
            timeStr.Append(" ");
        }

        if (secVisible  && diffTime.Seconds >= 0)
        {
            string secondStr = string.Format(CSUtils.GetLocalString("CSTimeManager__15"), diffTime.Seconds); //{0}초 
            timeStr.Append(secondStr);
            timeStr.Append(" ");
        }

        string returnStr = timeStr.ToString();

        int lastIndexOfSpace = returnStr.LastIndexOf(" ");

        if (lastIndexOfSpace >= 0)
        {
            returnStr = returnStr.Remove(lastIndexOfSpace, 1);   //마지막 공백 문자를 제거한다.
        }
        return returnStr;
    }

    public bool IsCurTimeOver(long value)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(value);

        // Returns true once sync time has reached or passed the timestamp; an exact match counts
        // as over.
        if ((time - GetCurSyncTime()).CompareTo(TimeSpan.Zero) > 0)
        {
			return false;
        }
		return true;
    }

    public string GetConvertedStrDateTimeFromLong(long value)
    {
        // value is taken as raw DateTime ticks and moved forward 1600 years before formatting. The
        // tt specifier gives the AM/PM designator of the current culture.
        DateTime time = new DateTime(value);
        time = time.AddYears(1600);
        return string.Format("{0:yyyy/MM/dd, tt hh:mm}", time);
    }

	public double GetPassedSeconds(long a_lastTime)
	{
		DateTime dt = CSUtils.GetConvertedDateTimeFromLong(a_lastTime);
		TimeSpan diff = GetCurSyncTime() - dt;
		// The result is clamped at 0, so a timestamp in the future gives 0.0 instead of a negative
		// count.
		if (diff.CompareTo(TimeSpan.Zero) > 0)
		{
			return diff.TotalSeconds;
		}
		return 0.0;
	}

    public double GetRemainSeconds(long a_lastTime)
    {
        DateTime dt = CSUtils.GetConvertedDateTimeFromLong(a_lastTime);
        TimeSpan diff = dt - GetCurSyncTime();
        // This mirrors GetPassedSeconds: a timestamp already reached gives 0.0.
        if (diff.CompareTo(TimeSpan.Zero) > 0)
        {
            return diff.TotalSeconds;
        }
        return 0.0;
    }

    //미션 갱신시간 계산
    //월
    void Calculate_Month(ref int year,ref int month)
    {
        // Steps to the next month, rolling month 12 over to month 1 of the following year.
        month = month + 1;
        if (month > 12)
        {
            month = 1;
            year = year + 1;
        }
    }
    //일
    void Calculate_Day(ref int year, ref int month, ref int day)
    {
        int DaysInMonth = DateTime.DaysInMonth(year, month);
        // Handles at most one month of overflow: day 33 in a 31-day month becomes day 2 of the
        // next month. SetTime_Quest_Day overflows by at most one day, and SetTime_Quest_Week by at
        // most seven when its data value is from 1 to 7.
        if (day > DaysInMonth)
        {
            day = day - DaysInMonth;
            Calculate_Month(ref year, ref month);
        }
    }
    //주
    int Calculate_WeekToDay(DateTime curTime,int day_Data )
    {
       int day_cur = curTime.Day;
       // DayOfWeek numbers Sunday as 0, so Sunday is remapped to 7 to give Monday=1 through
       // Sunday=7, the scale day_Data is compared on. The result is the day of month of the next
       // such weekday strictly after today. On Wednesday the 10th (3) with day_Data 1, the
       // difference -2 becomes 5, giving day 15. The same weekday as today gives 7 days later.
       int WeekOfCurTime = (int)curTime.DayOfWeek;
       if (WeekOfCurTime == 0)
           WeekOfCurTime = 7;
       int diffWeek = day_Data - WeekOfCurTime;
       if (diffWeek <= 0)
           diffWeek = 7 + diffWeek;

        return (day_cur + diffWeek);
    }
    //미션 갱신 시간 초기화
    public void Init_Time_Quest()
    {
        // Run this after the sync offset is set, because the weekly target also needs the player's
        // nation data. Until it runs, all three targets hold DateTime.Now from when the instance
        // was created.
        SetTime_Quest_Month();
        SetTime_Quest_Week();
        SetTime_Quest_Day();
    }
    void SetTime_Quest_Month()
    {
        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        Calculate_Month(ref year, ref month);
        // The target is midnight on the 1st of next month, so any moment in month 12 gives month 1
        // of the next year.
        _time_Quest_Month = new DateTime(year, month, 1,0,0,0);
    }
    void SetTime_Quest_Week()
    {
        //월수금은 갱신되지 않으므로  데이터에서 갱신시각을 얻어온다.
        long questTID = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetMissionQuestTID(MissionRepeatType.Type_Week);
        // The MISSION_INIT_TYPE value of the player's weekly mission is used as the target weekday
        // number.
        int diffTime = (int)CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_INIT_TYPE",questTID);

        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        int day = Calculate_WeekToDay(curTime, diffTime);
        Calculate_Day(ref year, ref month, ref day);
        _time_Quest_Week = new  DateTime(year,month, day,0,0,0);
    }
    void SetTime_Quest_Day()
    {
        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        // The target is next midnight. On the last day of a month the day becomes length+1, and
        // Calculate_Day rolls it to the 1st of the next month.
        int day = curTime.Day + 1;
        Calculate_Day(ref year, ref month , ref day );
        _time_Quest_Day = new DateTime(year,month,day,0,0,0);
    }

    public TimeSpan GetTimeSpan_Missin(MissionRepeatType type)
    {
        switch (type)
        {
            case MissionRepeatType.Type_Month:
                // The targets are built from sync time and compared with sync time.
                TimeSpan monthSpan = _time_Quest_Month.Subtract(GetCurSyncTime());
                // Once a target is reached, the next one is computed, but this call still returns
                // the old zero or negative span. The following call sees the new target. The same
                // holds for the weekly and daily cases.
                if (monthSpan.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Month();
                return monthSpan;
            case MissionRepeatType.Type_Week:
                TimeSpan weekSpan = _time_Quest_Week.Subtract(GetCurSyncTime());
                if (weekSpan.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Week();
                return weekSpan;
            case MissionRepeatType.Type_Day:
                TimeSpan daySpan = _time_Quest_Day.Subtract(GetCurSyncTime());
                if (daySpan.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Day();
                return daySpan;
        }
        // Mission types not listed above give a zero span.
        return new TimeSpan();
    }
    public string GetString_Time_Missin(MissionRepeatType type)
    {
        TimeSpan TimaSpan_DayLog = GetTimeSpan_Missin(type);
        // Daily timers show only two-digit hh:mm:ss with no days part. The other types pass days,
        // hours, minutes and seconds to the localized pattern.
        if (type == MissionRepeatType.Type_Day)
            return string.Format("{0:d2}:{1:d2}:{2:d2}", TimaSpan_DayLog.Hours, TimaSpan_DayLog.Minutes,TimaSpan_DayLog.Seconds);
        else
            return string.Format(CSUtils.GetLocalString("CSTimeManager__1"), TimaSpan_DayLog.Days, TimaSpan_DayLog.Hours, TimaSpan_DayLog.Minutes,TimaSpan_DayLog.Seconds);
    }

    public bool IsRestTime(long a_Time)
    {
        TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);

        float restSeconds = (float)restTimeSpan.TotalSeconds;
        // Returns true while the timestamp is at or after sync time, including exactly now (0 s).
        if (restSeconds >= 0f)
        {
            return true;
        }
        return false;
    }

    public string GetRestTimeSTR(long a_Time)
    {
        string retVal = string.Empty;

        // Timestamps of 0 or below give an empty string.
        if (a_Time > 0L)
        {
            StringBuilder sb = new StringBuilder();

            int isAddSpace = 0;

            TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);
            // With a day or more, the day count and localized day word come first, and isAddSpace
            // makes GetArrTimeSTR take the piece after "d.". So 1.02:03:04.5 becomes "1" + word +
            // "02:03:04". Under a day, piece 0 already holds hh:mm:ss.
            if (restTimeSpan.Days > 0)
            {
                sb.Append(restTimeSpan.Days.ToString());
                sb.Append(CSUtils.GetLocalString("CSTimeManager__2"));

                isAddSpace = 1;
            }

            sb.Append(GetArrTimeSTR(restTimeSpan, isAddSpace));

            retVal = CSUtils.GetLocalString("CSTimeManager__16");
            retVal = string.Format(retVal, sb.ToString());
        }
        return retVal;
    }

    public string GetRestTimePreSTR(long a_Time)
    {
        StringBuilder sb = new StringBuilder();

        if (a_Time > 0L)
        {
            // Uses the same layout as GetRestTimeSTR, but the localized text is put in front
            // rather than used as a format string around the result.
            sb.Append(CSUtils.GetLocalString("CSTimeManager__11"));

            int isAddSpace = 0;

            TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);
            if (restTimeSpan.Days > 0)
            {
                sb.Append(restTimeSpan.Days.ToString());
                sb.Append(CSUtils.GetLocalString("CSTimeManager__2"));

                isAddSpace = 1;
            }

            sb.Append(GetArrTimeSTR(restTimeSpan, isAddSpace));
        }
        return sb.ToString();
    }

    public TimeSpan GetRestTimeSpan(long a_Time)
    {
        DateTime ConvertedDateTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);
        // The span is positive while the timestamp lies ahead of sync time.
        TimeSpan restTimeSpan = ConvertedDateTime - GetCurSyncTime();
       
        return restTimeSpan;
    }

    public float GetRestTimeRate(long a_CurTime, long a_MaxTime)
    {
        float retVal = 0f;

        if (a_CurTime > 0L &&
            a_MaxTime > 0L)
        {
            long restTime   = a_CurTime;
            long maxTime    = a_MaxTime;

            // Remaining seconds are divided by a_MaxTime, taken as a duration in seconds: 30 s
            // left of 120 gives 0.25. A past timestamp gives a negative rate, and either argument
            // at or below 0 gives 0.
            retVal = (float)TSingleton<CSTimeManager>.Instance.GetRestTimeSpan(restTime).TotalSeconds / maxTime;
        }
        return retVal;
    }

    public string GetArrTimeSTR(TimeSpan a_TimeSpan, int a_Index = 0)
    {
        // a_Index picks one '.'-separated piece of TimeSpan.ToString; an index past the last piece
        // throws IndexOutOfRangeException.
        string timeStr = a_TimeSpan.ToString();
        string[] timeStrSplitArr = timeStr.Split('.');
        return timeStrSplitArr[a_Index];
    }

    public string GetTimeSTR_MM_dd_HH_mm_ss(long a_Time)
    {
        StringBuilder timeStr = new StringBuilder();

        if (a_Time > 0L)
        {
            // a_Time is read directly as DateTime ticks, not through
            // CSUtils.GetConvertedDateTimeFromLong as the neighbouring formatters do.
            DateTime convertedTime = new DateTime(a_Time);
            timeStr.Append(convertedTime.ToString("MM/dd  HH:mm:ss"));
        }
        return timeStr.ToString();
    }

    public string GetTimeSTR_MM_dd_HH_mm(long a_Time)
    {
        StringBuilder sb = new StringBuilder();

        if (a_Time > 0L)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            sb.Append(convertedTime.ToString(CSUtils.GetLocalString("CSTimeManager__4")));
        }
        return sb.ToString();
    }

    public string GetTimeSTR_yy_NewLine_MM_dd(long a_Time)
    {
        DateTime yymmdd = new DateTime(a_Time);
        yymmdd = yymmdd.AddYears(1600);

        string strForm = string.Empty;
        // Chooses between two localized formats by whether the shifted time's hour is before 17,
        // the same split as IsPM5Before_ServerTime.
        if (yymmdd.Hour < 17)
        {
            strForm = CSUtils.GetLocalString("CSTimeManager__8");
        }
        else
        {
            strForm = CSUtils.GetLocalString("CSTimeManager__9");
        }

        return string.Format(strForm, yymmdd);
    }

    //시/분 (17:08)
    public string GetTimeSTR_HH_mm(long a_Time)
    {
        StringBuilder sb = new StringBuilder();

        if (a_Time > 0L)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);
			sb.Append (convertedTime.ToString (CSUtils.GetLocalString ("CSTimeManager__6")));
        }
        return sb.ToString();
    }

    //월/일 (3/21)
    public string GetTimeSTR_M_dd(long a_Time)
    {
        StringBuilder sb = new StringBuilder();

        if (a_Time > 0L)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            sb.Append(convertedTime.ToString(CSUtils.GetLocalString("CSTimeManager__10")));
        }
        return sb.ToString();
    }

    //시/분 (17:08) 숫자만
    public string GetTimeSTR_HH_mm_Digit(long a_Time)
    {
        StringBuilder sb = new StringBuilder();

        if (a_Time > 0L)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);
			sb.Append(convertedTime.ToString("HH:mm")); 
        }
        return sb.ToString();
    }

    //핫 타임 형식format
    public string GetTimeSTR_HottimeStyle(long time)
    {
        StringBuilder sb = new StringBuilder();

        if (time > 0)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(time);
            sb.Append(convertedTime.ToString(CSUtils.GetLocalString("CSTimeManager__7")));
        }
        return sb.ToString();
    }

    public bool IsLackTotalSeconds_AddSeconds(long a_Time)
    {
        DateTime ConvertedDateTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);

        // Returns true while the timestamp still lies after sync time, that is, while the elapsed
        // span is negative; equal times give false.
        if ((GetCurSyncTime() - ConvertedDateTime).TotalSeconds < 0)
        {
            return true;
        }
        return false;
    }

    public string GetTimeSTR_AddSeconds(long a_Time)
    {
        DateTime ConvertedDateTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);

        TimeSpan addTimeSpan = GetCurSyncTime() - ConvertedDateTime;

        // Formats time elapsed since the timestamp. A day or more gives the days, the localized
        // day word and the hh:mm:ss piece, as in GetRestTimeSTR.
        if (addTimeSpan.Days > 0)
        {
            return addTimeSpan.Days.ToString() + CSUtils.GetLocalString("CSTimeManager__2") + GetArrTimeSTR(addTimeSpan, 1);
        }
        return GetArrTimeSTR(addTimeSpan, 0);
    }

    public TimeSpan GetTimeSpan_AddSeconds(long a_Time)
    {
        DateTime ConvertedDateTime = CSUtils.GetConvertedDateTimeFromLong(a_Time);

        TimeSpan addTimeSpan = GetCurSyncTime() - ConvertedDateTime;

        return addTimeSpan;
    }

    public float GetAddTimeRate(long a_CurTime, long a_AddTime)
    {
        float retVal = 0f;

        if (a_CurTime > 0L &&
            a_AddTime > 0L)
        {
            long AddTime = a_CurTime;
            long maxTime = a_AddTime;

            // Elapsed seconds are divided by a_AddTime: 60 s after the timestamp with a_AddTime
            // 240 gives 0.25. The rate passes 1 once the duration is exceeded.
            retVal = (float)TSingleton<CSTimeManager>.Instance.GetTimeSpan_AddSeconds(AddTime).TotalSeconds / maxTime;
        }
        return retVal;
    }

    public bool IsOverTime(long a_Time, double a_AddSeconds)
    {
        TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);
        
        double restSeconds = (double)restTimeSpan.TotalSeconds;

        // Returns true when no more than a_AddSeconds remain. With 90 s left and a_AddSeconds 120
        // it returns true, and past timestamps count as over whenever a_AddSeconds is not
        // negative.
        if (restSeconds <= a_AddSeconds)
        {
            return true;
        }
        return false;
    }
}
