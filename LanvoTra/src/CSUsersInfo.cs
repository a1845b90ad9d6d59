/*
 * Caches other players' names, levels, offices and guild IDs in a singleton Hashtable keyed by
 * AID. Update methods create or change entries, and GetPlayerName sends a user info request when a
 * name is missing. Level and notice are read from CSPlayer's player data instead of this cache.
 */
using UnityEngine;
using System.Collections;
using LanvoTra.PlayerData;

public partial class CSUsersInfo
{
    /// <summary>
    /// A cached record for one player. A name-only update leaves the numeric fields at zero, and an
    /// office-only update leaves PlayerName null.
    /// </summary>
    public class USER_INFO : LanvoTra.PlayerData.InventoryBase
    {
        string _playerName;
        public string PlayerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }
        long _playerLevel;
        public long PlayerLevel
        {
            get { return _playerLevel; }
            set { _playerLevel = value; }
        }
        long _publicOffice;
        public long PublicOffice
        {
            get { return _publicOffice; }
            set { _publicOffice = value; }
        }
        long _provinceID;
        public long ProvinceID
        {
            get { return _provinceID; }
            set { _provinceID = value; }
        }
        long _castleFloorIndex;
        public long CastleFloorIndex
        {
            get { return _castleFloorIndex; }
            set { _castleFloorIndex = value; }
        }
        long _guildID;
        public long GuildID
        {
            get { return _guildID; }
            set { _guildID = value; }
        }
        long _onlineType;
        public long OnlineType
        {
            get { return _onlineType; }
            set { _onlineType = value; }
        }
        System.DateTime _lastConnectedTime = new System.DateTime();
        public System.DateTime LastConnectedTime
        {
            get { return _lastConnectedTime; }
            set { _lastConnectedTime = value; }
        }
        
        public USER_INFO()
        {
            PlayerLevel = 0;
            PublicOffice = 0;
            CastleFloorIndex = 0;
            ProvinceID = 0;
            GuildID = 0;
            OnlineType = 0;
        }  
    }

    /// <summary>
    /// Changes only a player who is already cached. An unknown AID is ignored rather than added.
    /// </summary>
    public void LastConnectedTimeUpdated(long OwnerAID, long len, params byte[] inputBuf)
    {        
        USER_INFO USER_INFO = GetUserInfo(OwnerAID);
        if (USER_INFO != null)
        {
            USER_INFO.LastConnectedTime = TSingleton<CSTimeManager>.Instance.GetConvertedDateTime(len, inputBuf);
        }
    }    

    static CSUsersInfo instance = null;
    public static CSUsersInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSUsersInfo();
            }
            return instance;
        }
    }

    /// <summary>
    /// The keys are boxed longs. Because Hashtable compares boxed values by type, a key stored as
    /// long is not matched by an int lookup, and every method here takes long.
    /// </summary>
    Hashtable m_UserList = new Hashtable();

    public void Init()
    {
        m_UserList.Clear();
    }

    public bool IsHavingUserInfo (long AID)
    {
        if (m_UserList.Contains(AID))
            return true;
        if(CSUtils.IsDebug())
            Debug.Log("IsHavingUserInfo false "+ AID);
        return false;
    }

    public string GetPlayerName(long AID)
    {
        return GetPlayerName("USER_NAME", AID);
    }

    /// <summary>
    /// Returns the cached name for "USER_NAME" and the AID as text for any other var. AID 0 gets a
    /// fixed string-table entry.
    /// </summary>
    public string GetPlayerName(string var, long AID)
    {
        if(AID == 0)
        {
            return LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900168);
        }

        if (var == "USER_NAME")
        {
            if (m_UserList.Contains(AID))
            {
                USER_INFO info = (USER_INFO)m_UserList[AID];                
                return info.PlayerName;
            }
            else
            {
                // In auto-login test mode, an unknown player returns an empty name without sending
                // a request.
                if (GlobalConfig.Instance.IsAutoLoginTest)
                    return string.Empty;

                if (CSUtils.IsDebug())
                    Debug.Log("nothavuserinfo   "+ AID);
                // Every call for an uncached AID sends another request and returns empty. The name
                // only shows up on a later call, once an update method has stored it.
                CSGameConnector.Instance.RequestUserInfo(AID);
                return string.Empty;
            }
        }
        else
        {
            return AID.ToString();
        }           
    }


    /// <summary>
    /// Reads the level from CSPlayer's player data rather than this cache. It clamps negative
    /// values to 0 and returns 0 when no player data exists.
    /// </summary>
    public long GetPlayerLevel(long AID = 0)
    {
        LanvoTra.PlayerData.PlayerInfoManager playerManager = CSPlayer.Instance.GetPlayerInfo(AID);
        if (playerManager != null)
        {
            long level = playerManager.GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_level);
            if(level < 0)
                level = 0;
            return level;
        }
        return 0;
    } 

    public string GetUserPlayerNotice(long AID)
    {
        return GetUserPlayerNotice("USER_NOTICE", AID);
    }

    /// <summary>
    /// For "USER_NOTICE", returns the player's notice, or the literal text "no notice" when the
    /// player data or its notice is null. Any other var returns the AID as text.
    /// </summary>
    public string GetUserPlayerNotice(string var, long AID)
    {

        if (CSUtils.IsDebug())
            Debug.Log("GetUserPlayerNotice "+ AID);

        if (var == "USER_NOTICE")
        {
            PlayerInfoManager playerManager = CSPlayer.Instance.GetPlayerInfo(AID);
            if(playerManager != null && playerManager.NoticeStr != null)
                return playerManager.NoticeStr;
            return "no notice";
        }
        else
        {
            return AID.ToString();
        }
    }

    /// <summary>
    /// Creates the entry if it is missing. Otherwise it overwrites only the name and level, so the
    /// guild and office fields are kept.
    /// </summary>
    public void UpdateUserPlayerNameInfo(string userName, long AID, long UserLevel)
    {
        if (m_UserList.Contains(AID))
        {
            USER_INFO info = (USER_INFO)m_UserList[AID];
            info.PlayerName = userName;
            info.PlayerLevel = UserLevel;
            return;
        }

        USER_INFO USER_INFO = new USER_INFO();
        USER_INFO.PlayerName = userName;
        USER_INFO.PlayerLevel = UserLevel;
        m_UserList.Add(AID, USER_INFO);
    }

    /// <summary>
    /// The same as the overload above, except the level is left unchanged; a new entry starts at
    /// level 0.
    /// </summary>
    public void UpdateUserPlayerNameInfo(string userName, long userAID)
    {
        if (m_UserList.Contains(userAID))
        {
            USER_INFO info = (USER_INFO)m_UserList[userAID];
            info.PlayerName = userName;
            return;
        }

        USER_INFO USER_INFO = new USER_INFO();
        USER_INFO.PlayerName = userName;
        m_UserList.Add(userAID, USER_INFO);
    }

    public USER_INFO GetUserInfo(long AID)
    {
        if (m_UserList.Contains(AID))
        {
            USER_INFO info = (USER_INFO)m_UserList[AID];
            return info;
        }
        return null;
    }

    /// <summary>
    /// Creates the entry if it is missing; a new entry has a null PlayerName until a name update
    /// arrives.
    /// </summary>
    public void UpdateGuildInfoAndPublicOffice(long AID, long PublicOffice, long ProvinceID 
        , long CastleFloorIndex, long GuildID, long IsOnlineType)
    {
        if (m_UserList.Contains(AID))
        {
            USER_INFO info = (USER_INFO)m_UserList[AID];
            info.PublicOffice = PublicOffice;
            info.CastleFloorIndex = CastleFloorIndex;
            info.ProvinceID = ProvinceID;
            info.GuildID = GuildID;
            info.OnlineType = IsOnlineType;
            return;
        }

        USER_INFO USER_INFO = new USER_INFO();
        USER_INFO.PublicOffice = PublicOffice;
        USER_INFO.CastleFloorIndex = CastleFloorIndex;
        USER_INFO.ProvinceID = ProvinceID;
        USER_INFO.GuildID = GuildID;
        USER_INFO.OnlineType = IsOnlineType;
        m_UserList.Add(AID, USER_INFO);
    }

}
