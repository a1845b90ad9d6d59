using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild world map (castles); its selection is cleared from the castle window. Its castle list has a
/// row per castle of the Castle table; a row opens the castle's window g38_6.
/// </summary>
public class CSG38_1 : UIManager2
{
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g38_1_3_1_1_1_1_Name", Onxxx_g38_1_3_1_1_1_1_Name);
        EventButtonAdder_ParamGameObject("g38_1_3_1_1_1_0_BG", "OnClick_g38_1_3_1_1_1_0_BG");
        EventButtonAdder("g38_1_2_1_BackBtn", "OnBackButton");
    }

    /// <summary>The map is the guild world scene's own: leaving it goes back to the lobby.</summary>
    public override void OnBackButton()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    public void OnResetSelectUI()
    {
        RefreshChildren(gameObject);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
        if (a_GO.name != "g38_1_3_1_1_Grid" || a_GridBuilder.GetChildCount() > 0)
        {
            return;
        }
        List<long> castles = CSVDataParser.Instance.GetColumnKeyList("Castle");
        for (int i = 0; castles != null && i < castles.Count; i++)
        {
            a_GridBuilder.AddData(i, new LanvoTra.SortingData2 { KeyValue = castles[i] });
        }
        a_GridBuilder.AddMakeTable(this);
    }

    void OnClick_g38_1_3_1_1_1_0_BG(GameObject a_GO)
    {
        long castleTID = a_GO.GetComponent<UIContents>().GetKeyValue();
        TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID = castleTID;
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_6", 0, castleTID);
    }

    string Onxxx_g38_1_3_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return a_KeyValue > 0 ? CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", a_KeyValue) : string.Empty;
    }
}
