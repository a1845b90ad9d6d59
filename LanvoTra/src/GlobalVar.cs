using System;
using System.Collections.Generic;

/// <summary>
/// The client's own variable store. Data packets put (var, value) pairs here through
/// UpdateMyVarOne; the command that follows them pops its arguments by KeyType.
/// </summary>
public class GlobalVar
{
    #region Constants
    // The value a lookup gives when there is nothing to give.
    public const long ErrorValue = long.MinValue;
    public const long NonSelectedValue = -1;

    public const int CONST_CHATBUILDER_MINLENGTH = 16;
    public const int CONST_CHATBUILDER_MAXLENGTH = 256;

    // PlayerInfoManager.GetPlayerNationID gives 1 for the player's nation.
    public const long CONST_PLAYERNATIONID = 1;
    public const long CONST_OTHERNATIONID = 2;

    // Game-data IDs and rates: the tables that hold them are not in the sources.
    public const long CONST_Bread_BID = 1;
    public const long CONST_IronStorage_BID = 2;
    public const long CallUPBuildingID = 3;
    public const long CONST_FOODTOTROOPS = 1;
    public const long CONST_MAX_TRAINING_SLOT = 5;
    public const long COMMAND_ID_SELFCALLUP = 1;
    public const long COMMAND_ID_SUMMONSUPPLYNPC = 2;
    public const long Construct_TimeLine_UNIQUEID = 1;

    // 1: battle characters are sprites, all loaded at battle start; else 3D characters.
    public static int BattleCharacterOption = 1;
    #endregion

    /// <summary>Vars a command's arguments arrive in, in the order the command reads them.</summary>
    public enum KeyType
    {
        first = 1,
        second,
        third,
        fourth,
        fifth,
    }

    /// <summary>Vars of the player's own that the login sends.</summary>
    public enum MyVarName
    {
        ID = 11,
        GM_MODE,
    }

    private static GlobalVar m_instance = null;
    private Dictionary<long, long> m_myVars = new Dictionary<long, long>();

    public static GlobalVar Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new GlobalVar();
            return m_instance;
        }
    }

    public void UpdateMyVarOne(long Var, long Value)
    {
        m_myVars[Var] = Value;
    }

    /// <summary>Reads and removes a command argument; false, with ErrorValue, if it isn't there.</summary>
    public bool PopMyVar(KeyType key, out long value)
    {
        if (!GetMyVar((long)key, out value))
            return false;
        m_myVars.Remove((long)key);
        return true;
    }

    public bool GetMyVar(MyVarName name, out long value)
    {
        return GetMyVar((long)name, out value);
    }

    public T GetMyVar<T>(long Var)
    {
        long value;
        GetMyVar(Var, out value);
        return (T)Convert.ChangeType(value, typeof(T));
    }

    private bool GetMyVar(long Var, out long value)
    {
        if (m_myVars.TryGetValue(Var, out value))
            return true;
        value = ErrorValue;
        return false;
    }
}
