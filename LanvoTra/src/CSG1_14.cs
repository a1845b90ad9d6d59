/*
 * Shows the win or lose stamp for a finished match, fills two placeholder titles and a localized
 * name, and on confirm sends the player to the guild area or the lobby. The stamp providers return
 * no text and only hide their own control, depending on the key value they receive. The confirm
 * handler picks the target scene from the clicked button's key value and the current agit's guild.
 */
using UnityEngine;


using System.Collections.Generic;


//
// N5_승리 Stamps
//
public class CSG1_14 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }


    protected override void InitUIManager()
    {
		SpecialControlHandler.Add("g1_14_1_1_Win", Onxxx_g1_14_1_1_Win );
		SpecialControlHandler.Add("g1_14_1_2_Lose", Onxxx_g1_14_1_2_Lose );
        SpecialControlHandler.Add("g1_14_2_1_Title", Onxxx_g1_14_2_1_Title);
        SpecialControlHandler.Add("g1_14_3_1_Title", Onxxx_g1_14_3_1_Title);	
		SpecialControlHandler.Add("g1_14_4_1_2_Name", Onxxx_g1_14_4_1_2_Name );	

        InitButtonHandler();
    }

	// xxx 대표 스트링 구하기
	string Onxxx_g1_14_1_1_Win(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{	
		// With type None and a null result, this provider only toggles visibility. A key value of
		// 2 hides the win stamp, and any other value leaves it as it was.
		resultType = ScriptNameType.None;
		
		if(keyValue==2)
		{
			cgo.SetActive(false);
		}
		
		return null;
	}

	// xxx 대표 스트링 구하기
	string Onxxx_g1_14_1_2_Lose(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{	
		resultType = ScriptNameType.None;
		
		// A key value of 3 hides the lose stamp; any other value leaves it unchanged.
		if(keyValue==3)
		{
			cgo.SetActive(false);
		}
		
		return null;
	}
    // xxx 대표 스트링 구하기
    string Onxxx_g1_14_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.StringName;

        return "-";
    }

    // xxx 대표 스트링 구하기
    string Onxxx_g1_14_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.StringName;

        return "-";
    }	

	// xxx 대표 스트링 구하기
	string Onxxx_g1_14_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{	
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_14__1");
	}
	
	void InitButtonHandler()
	{
		// The ParamGameObject variant passes the clicked object to the handler, which needs it to
		// read that button's UIContents.
		EventButtonAdder_ParamGameObject("g1_14_4_1_Confirm", "OnClick_g1_14_4_1_Confirm");
	}
	

	void OnClick_g1_14_4_1_Confirm(GameObject go)
	{
        UIContents uiContents = go.GetComponent<UIContents>();

        Debug.LogWarning("<color=aqua> Clicked 입장. " + uiContents.GetKeyname() + " " + uiContents.GetKeyValue() + " </color>");
        // A key value of 3 always goes to GUILDAREA. Otherwise, for example with key value 1, the
        // player goes there only if the current agit ID equals their own guild ID, and goes to
        // LOBBY in every other case.
        if (uiContents.GetKeyValue() == 3 || LanvoTra.PlayerData.GuildManager.Instance.CurAgitID == CSPlayer.Instance.Get_GuildID_Me())
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY);
        }
	}
}
