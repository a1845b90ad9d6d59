/// <summary>
/// Opens the lobby's windows for the way the player came back to it (the sub scene): the base
/// lobby windows g2_1 to g2_5 always, then the screen the sub scene names - the world map
/// (g10_1), the formation (g10_5), the commander list (g3_1), the inventory (g4_9), the shop
/// (g9_1), or the screen of the mode whose battle just ended.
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

    // After a lost battle, the screen the player chose to get stronger with.
    public void OnOpenUI_BATTLE_LOSE_SHOP() { Open("g9_1"); }
    public void OnOpenUI_BATTLE_LOSE_INVENTORY() { Open("g4_9"); }
    public void OnOpenUI_BATTLE_LOSE_NORMAL_COMMANDER() { Open("g3_1"); }
    public void OnOpenUI_BATTLE_LOSE_COMBAT_COMMANDER() { Open("g3_1"); }
    public void OnOpenUI_BATTLE_LOSE_SPECIAL_COMMANDER() { Open("g3_1"); }
    public void OnOpenUI_BATTLE_LOSE_PROPERTY() { Open("g4_9"); }

    // Back to the mode's own screen after its battle.
    public void OnOpenUI_BATTLE_END_DAILYDUNGEON() { Open("g27_1"); }
    public void OnOpenUI_BATTLE_END_DUEL() { Open("g49_1"); }
    public void OnOpenUI_BATTLE_END_MANTOMAN() { Open("g49_1"); }
    public void OnOpenUI_BATTLE_END_FREEWAR() { Open("g23_2"); }
    public void OnOpenUI_BATTLE_END_PDUNGEON() { Open("g22_1"); }

    /// <summary>A full-screen window takes the top HUD bar over.</summary>
    public void OnOpenUI_TopHUD(UIManager2 owner, HUDType type)
    {
        m_TopHUDOwner = owner;
        m_TopHUDType = type;
    }
}
