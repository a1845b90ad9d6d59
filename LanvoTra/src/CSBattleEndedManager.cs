using UnityEngine;

/// <summary>
/// Base of the battle result windows: plays the window's entrance once it is on screen, and
/// leaves the battle on the back button (to the world map unless the window decides otherwise).
/// </summary>
public class CSBattleEndedManager : UIManager2
{
    protected virtual void Start()
    {
        OnOpenAct();
    }

    /// <summary>The window's entrance (result counts, effects); nothing by default.</summary>
    public virtual void OnOpenAct()
    {
    }

    public override void OnBackButton()
    {
        OnExitBattle();
    }

    protected virtual void OnExitBattle()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
    }
}
