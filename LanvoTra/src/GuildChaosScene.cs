/// <summary>
/// Another guild's area entered in chaos (GuildManager.CurChaosGuildID): the guild area with its
/// survivors; leaving ends the visit.
/// </summary>
public class GuildChaosScene : GuildAreaScene
{
	public override void Exit()
	{
		base.Exit();

		if (TSingleton<CSSceneManager>.Instance.eCurrentScene != eGameScene.GUILDAREA)
		{
			LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID = 0;
		}
	}
}
