/*
 * Collects game-wide helpers behind a lazily created shared instance: localized string lookup,
 * currency text, random picks from lists, tick-to-date conversion, typed reads from Hashtable
 * parameters, device description text and a turn check for skill commands. Failures are logged to
 * Unity's console only when IsDebug reports the editor or one of three listed server types.
 * Otherwise the caller gets only a sentinel value (0, -1, -1.0f or null). The turn check keeps
 * state on the instance, so SetNewTurn and FireSkillCMD must be called on the same object.
 */
using System;
using System.Collections; 
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSUtils
{
	public CSUtils()
	{
	}

	// ------------------------------------------------------
	// 인스턴스
	private static CSUtils instance;
	/// <summary>
	/// Created on first access. The constructor is public, so separately constructed objects do not
	/// share m_turnCMDUID with this one.
	/// </summary>
	public static CSUtils Instance
	{
		get {
			if (instance == null)
			{
				instance = new CSUtils();
			}
			return instance;
		}
	}

    // ------------------------------------------------------
    // 스트링 가져오기

    public static string GetLocalString(string key_str)
    {
        // Looks up key_str in the LOCAL_STRING_VALUE column of the LocalString CSV table.
        return CSVDataParser.Instance.GetCSVData("LocalString", "LOCAL_STRING_VALUE", key_str);
    }

    // ------------------------------------------------------

    public string GetString_Currency(long a_Number)
    {
        // Groups thousands and prints no decimals for a long, e.g. 1234567 becomes 1,234,567 under
        // a culture that uses commas.
        return string.Format("{0:#,0.##}", a_Number);
    }

    public string GetString_WithCurrency(long a_Number)
    {
        return string.Format(@"\{0:#,0.##}", a_Number);
    }

    public string GetCurrencyUnitString()
    {
        return @"¥";
    }

    // ------------------------------------------------------

    public long GetRandomFromList(ref List<long> alist)
    {
        int nCount = alist.Count;

        if (nCount > 0)
        {
            // Unity's int Range excludes the upper bound, so the index runs from 0 to nCount-1.
            int nRand = UnityEngine.Random.Range(0, nCount);
            return alist[nRand];
        }

        // An empty list returns 0, which callers cannot tell apart from a stored 0.
        return 0;
    }

    // ------------------------------------------------------
    // 기타                

    public static DateTime GetConvertedDateTimeFromLong(long value)
    {
        if (value < 0)
        {
            value = 0;
        }

        DateTime time = new DateTime(value);
        // The value is read as ticks and moved forward 1600 years, so 0 or any negative input
        // gives 1 January 1601 at midnight.
        time = time.AddYears(1600);
        return time;
    }

    public long GetIntPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key) == true)
        {
            try
            {
                // Only a boxed long or int unboxes here. Any other type, or a null value, throws,
                // is caught and falls through to -1.
                if (m_args[key].GetType() == typeof(long))
                {
                    return (long)m_args[key];
                }
                else
                {
                    return (int)m_args[key];
                }
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("CriticalError 정수형으로 변환 실패. " + key + " " + e.ToString());
                }
            }
        }

        // Reached both for a missing key and after a failed cast, so a failed cast logs two
        // messages. A stored -1 looks the same as a failure to callers.
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("CriticalError 없는 정수 파라미터 값을 요청 했음. " + key);
        }

        return -1;
    }

    public float GetFloatPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key) == true)
        {
            try
            {
                // Unboxing needs an exact boxed float. A boxed double or int throws and yields
                // -1.0f.
                return (float)m_args[key];
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("CriticalError 실수형으로 변환 실패. " + key + " " + e.ToString());
                }
            }
        }

        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("CriticalError 없는 실수형 파라미터 값을 요청 했음. " + key);
        }

        return -1.0f;
    }

    public string GetStringPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key) == true)
        {
            try
            {
                // A stored null returns null without an exception, the same result as a missing
                // key.
                return (string)m_args[key];
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("CriticalError 스트링형으로 변환 실패. " + key + " " + e.ToString());
                }
            }
        }

        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("CriticalError 없는 문자형 파라미터 값을 요청 했음. " + key);
        }

        return null;
    }

    public static bool IsDebug()
    {
        if (GlobalConfig.IsEditor() == true)
        {
            return true;
        }
        else
        {
            ServerType st = GlobalConfig.Instance.GetServerType();
            // Outside the editor, only these three server types count as debug.
            if (st == ServerType.SGH2_REVOLTEST || st == ServerType.SGH2_SMART || st == ServerType.SGH2_HUNGRYTEST)
            {
                return true;
            }
        }

        return false;
    }

    public string GetSmartPhoneInfo()
    {
        string strOut = "";

        if (GlobalConfig.IsSmartPhone() == true)
        {
            strOut = "Mobile: " + SystemInfo.deviceModel + "   " + SystemInfo.operatingSystem;
        }
        else if (GlobalConfig.IsWebPlayer() == true)
        {
            strOut = "Web: " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName;
        }
        else
        {
            strOut = "DeskTop: " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName;
        }

        // Text longer than 256 characters is cut to its first 254, e.g. 300 characters become 254.
        if (strOut.Length > 256)
        {
            strOut = strOut.Substring(0, 254);
        }

        return strOut;
    }

    private long m_turnCMDUID = 0;
    public void SetNewTurn(long a_CMDUID)
    {
        m_turnCMDUID = a_CMDUID;
    }

    public void FireSkillCMD(long a_CMDUID, long a_SkillID, long a_isFirst)
    {
        // Compares against the id last passed to SetNewTurn, which is 0 before any call. A
        // mismatch is only logged as an error in debug builds, and nothing else happens.
        if(m_turnCMDUID != a_CMDUID)
        {
            if(IsDebug()  == true)
            {
                Debug.LogError("Turn : " + m_turnCMDUID + " Fire: " + a_CMDUID);
            }
        }
    }
}
