/// <summary>
/// Opens the lobby's windows for the way the player came back to it (the sub scene): the base
/// lobby windows g2_1 to g2_5 always, then the screen the sub scene names - the world map
/// (g10_1), the formation (g10_5), the commander list (g3_1), the inventory (g4_9), the cash
/// store, or the screen of the mode whose battle just ended.
/// </summary>
public class CSOpenUIManager : TSingleton<CSOpenUIManager>
{
    private static readonly string[] BaseWindows = { "g2_1", "g2_2", "g2_3", "g2_4", "g2_5" };

    // The window showing the top HUD bar, and how (default or man-to-man).
    private UIManager2 m_TopHUDOwner;
    private HUDType m_TopHUDType;

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private static void Open(string prefab)
    {
        if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate(prefab))
            TSingleton<UIPrefabManager>.Instance.UIOpen(prefab);
    }

    public void OnOpenUI_Base()
    {
        foreach (string prefab in BaseWindows)
            Open(prefab);
    }

    /// <summary>The city is the base lobby itself.</summary>
    public void OnOpenUI_Lobby()
    {
    }

    public void OnOpenUI_WorldMap() { Open("g10_1"); }

    // The formation screen, for the troop just fought, the next one picked, or the one before.
    public void OnOpenUI_Squard_Curr_Win() { Open("g10_5"); }
    public void OnOpenUI_Squard_Next_Win() { Open("g10_5"); }
    public void OnOpenUI_Squard_Curr_Lose() { Open("g10_5"); }
    public void OnOpenUI_Squard_Prev_Lose() { Open("g10_5"); }

    // After a lost battle, the screen the player chose to get stronger with: the cash store
    // (as the special missions' charge buttons open it), the inventory, the commander list.
    public void OnOpenUI_BATTLE_LOSE_SHOP() { TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, true); }
    public void OnOpenUI_BATTLE_LOSE_INVENTORY() { Open("g4_9"); }
    public void OnOpenUI_BATTLE_LOSE_NORMAL_COMMANDER() { OpenCommanderList(); }
    public void OnOpenUI_BATTLE_LOSE_COMBAT_COMMANDER() { OpenCommanderList(); }
    public void OnOpenUI_BATTLE_LOSE_SPECIAL_COMMANDER() { OpenCommanderList(); }
    public void OnOpenUI_BATTLE_LOSE_PROPERTY() { Open("g4_9"); }

    private static void OpenCommanderList()
    {
        CSG3_1 g3_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1") as CSG3_1;
        if (g3_1 != null)
            g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
    }

    // Back to the mode's own screen after its battle, opened as the mode's own code opens it: the
    // daily dungeon as g24_1's tile does, the others by the request whose answer opens them (the
    // man-to-man ranking g49_1, the free-war board g23_2, the private dungeons g22_1).
    public void OnOpenUI_BATTLE_END_DAILYDUNGEON()
    {
        CSG27_1 g27_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g27_1", true, false) as CSG27_1;
        if (g27_1 != null)
            g27_1.InitDailyDungeon();
    }
    public void OnOpenUI_BATTLE_END_DUEL() { TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0(); }
    public void OnOpenUI_BATTLE_END_MANTOMAN() { TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0(); }
    public void OnOpenUI_BATTLE_END_FREEWAR() { TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0(); }
    public void OnOpenUI_BATTLE_END_PDUNGEON() { LanvoTra.PlayerData.DungeonManager.Instance.RequestPrivateDunAllInfoList(); }

    /// <summary>A full-screen window takes the top HUD bar over.</summary>
    public void OnOpenUI_TopHUD(UIManager2 owner, HUDType type)
    {
        m_TopHUDOwner = owner;
        m_TopHUDType = type;
    }
}
