using UnityEngine;

/// <summary>
/// The lobby's season effect (spring blossom, summer rain, autumn leaves, winter snow) for the
/// season in GlobalInfo: made while the lobby loads, removed when it closes.
/// </summary>
public class CSSeasonManager : TSingleton<CSSeasonManager>
{
    private static readonly string[] SeasonEffects =
    {
        null,
        "External/Effect/BG_Eff/FX_Peach",
        "External/Effect/BG_Eff/FX_Rain_robby",
        "External/Effect/BG_Eff/FX_LeavePs",
        "External/Effect/BG_Eff/FX_Snow_Lobby",
    };

    private GameObject m_SeasonEffect;
    private bool m_IsOpened;

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Makes the season effect on the first call; true while it is still being opened, so the
    /// lobby waits on it (WaitWhile) and goes on from the next call.
    /// </summary>
    public bool OnOpenSeason()
    {
        if (m_IsOpened)
            return false;
        m_IsOpened = true;
        long season = LanvoTra.PlayerData.GlobalInfo.Instance.GetSeason();
        if (season > 0 && season < SeasonEffects.Length)
            m_SeasonEffect = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(SeasonEffects[season]);
        return true;
    }

    public void OnDestroySeason()
    {
        if (m_SeasonEffect != null)
            Destroy(m_SeasonEffect);
        m_SeasonEffect = null;
        m_IsOpened = false;
    }
}
