/// <summary>The account the player last logged in with.</summary>
public struct LastLoginAccountInfo
{
    public string m_loginId;
    public string m_loginPw;
}

public partial class PlayerPrefsInfo
{
    /// <summary>The last login's account and password (empty if none is kept).</summary>
    public LastLoginAccountInfo GetRecentLoginAccountInfo()
    {
        LastLoginAccountInfo info;
        info.m_loginId = GetRecentAccountId();
        info.m_loginPw = GetRecentAcountPw();
        return info;
    }
}
