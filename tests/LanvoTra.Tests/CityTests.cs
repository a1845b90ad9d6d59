using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's city and the first quest, for a new guest, in the program started as Unity starts
/// it against the game server stand-in with the shipped settings (start buildings and quests).
/// </summary>
[Collection("engine")]
public class CityTests : ClientAgainstServer
{
    public CityTests()
        : base(File.ReadAllLines(Shipped))
    {
        // The singletons that CSVDataParser.Init set up from the tables once, made again after the reset.
        TSingleton<QuestDialogManager>.Instance.OnReset();
        TSingleton<CSMoneyUpdateObserver>.Instance.Init();
    }

    /// <summary>Plays frames until the screen shows the text; returns the screen.</summary>
    private static string RunUntil(string text) => RunUntil(s => s.Contains(text));

    [Fact]
    public void TheAccountsBuildingsStandInTheLobbyAndTheFullSilverBuildingIsHarvested()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.Contains("world: Building_1001, Building_2001, Building_3001, Building_4001, Building_5001", RunUntil("world:"));
        RunUntil("거두어 보십시오");
        Click("c7_1_2_NextBtn");

        Click("Building_2001");
        Assert.Contains("label g13_2_1_1_Label: 주점", RunUntil("g13_2_1_1_Label: 주"));

        // The new character's silver building is full: the lobby's silver button shows its badge.
        Click("Building_1001");
        string screen = RunUntil("label g18_1_1_1_0_2_Label: 510/510");
        Assert.Contains("label g2_1_1_3_Silver: 은화 1000", screen);
        Assert.Contains("sprite c9_1_Alarm_g2_3_2_0_BtnNormal", screen);

        Click("g18_1_1_3_CollectBtn");
        screen = RunUntil("label g18_1_1_1_0_2_Label: 0/510");
        Assert.Contains("label g2_1_1_3_Silver: 은화 2010", RunUntil("은화 2010"));
        Assert.DoesNotContain("c9_1_Alarm_g2_3_2_0_Btn", screen);
        // The download's music goes on in the lobby.
        Assert.Contains("music: M20", screen);

        // Asked again within the 600 s the button stays off: nothing is harvested.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(CSReadOnly.DEF_SILVER_BUILDING_TID);
        for (int frame = 0; frame < 40; frame++)
        {
            EngineLoop.Step(0.05f);
            Thread.Sleep(5);
        }
        Assert.Equal(2010, m_accounts.Read(() => m_accounts.Characters()[0].PlayerVars[LanvoTra.VAR_NAME.VARNAME_silver]));
        Assert.Contains("label g2_1_1_3_Silver: 은화 2010", ScreenView.Describe());
    }

    [Fact]
    public void TheFirstQuestsDialogShowsAndItsRewardShowsWhenItIsDone()
    {
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        Assert.Contains("label c7_1_1_Desc: 영주님, 은화 저장소에서 은화를 거두어 보십시오.", RunUntil("거두어 보십시오"));
        Click("c7_1_2_NextBtn");

        Click("Building_1001");
        RunUntil("[g18_1]");
        Click("g18_1_1_3_CollectBtn");
        Assert.Contains("label c7_1_1_Desc: 잘하셨습니다! 보상을 받으십시오.", RunUntil("잘하셨습니다"));
        Click("c7_1_2_NextBtn");

        string screen = RunUntil("[g14_2]");
        Assert.Contains("label g2_1_1_2_Gold: 골드 110", screen);
        Assert.DoesNotContain("[c7_1]", screen);
        Assert.Null(CSPlayer.Instance.GetPlayerNation().GetQuestIng(1));
    }

    [Fact]
    public void ChoosingALanguageFromTheListSwitchesTheLabels()
    {
        Localization.knownLanguages = null;   // read again from the Localization asset
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil("[g2_1]");
        UIPopupList list = GameObject.Find("g2_1_1_7_Language").GetComponent<UIPopupList>();
        Assert.Equal(new[] { "korean", "japanese" }, list.items);
        EngineLoop.Step(0.05f);

        list.value = "japanese";
        Assert.Contains("label g2_1_1_1_Level: レベル 1", ScreenView.Describe());
        // A language the tables don't know leaves the settings' (Korean) texts.
        list.value = "english";
        Assert.Contains("label g2_1_1_1_Level: 레벨 1", ScreenView.Describe());
    }

    [Fact]
    public void ABattleStartedUnderTheQuestDialogWaitsForItsCloseThenFights()
    {
        CSDicDataManager.Instance.Init_DailyDungeonDic();
        new GameObject("GameBeginning").AddComponent<CSGameBeginning>();
        RunUntil("거두어 보십시오");
        ToDailyDungeon();
        Click("g27_1_2_1_1_3_1_StartBtn");

        // The dialog stays over the battle, which waits for its end.
        RunUntil(s => s.Contains("[g5_1]") && m_accounts.Characters()[0].Battle != null, 800);
        RunUntil(s => false, 40);
        Assert.Contains("[c7_1]", ScreenView.Describe());
        GameService.Battle battle = m_accounts.Characters()[0].Battle;
        Assert.False(battle.Running);

        Click("c7_1_2_NextBtn");
        RunUntil(s => battle.Running, 400);
        Assert.True(battle.Running);
    }
}
