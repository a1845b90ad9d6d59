/// <summary>
/// World map without a scene of its own: the shared interface and the world map interface.
/// </summary>
public class WorldMapScene : BaseScene
{
	public override void Enter()
	{
		base.Enter();

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_WorldMap();
	}
}
