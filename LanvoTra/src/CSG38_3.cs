/// <summary>
/// Guild battle target information: what is selected on the map (NONE clears it) and its ids.
/// </summary>
public class CSG38_3 : UIManager2
{
    public void OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE a_Type, long a_KeyName, long a_KeyValue)
    {
        if (a_Type == CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE)
        {
            OnMsg2(gameObject.name, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "g38_3_1_Target");
            return;
        }
        GetUIGameObject("g38_3_1_Target").gameObject.SetActive(true);
        OnMsg2(gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, a_KeyName, a_KeyValue, "g38_3_1_Target");
    }
}
