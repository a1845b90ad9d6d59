using UnityEngine;

/// <summary>
/// Ready scene; it only passes through to the shared scene behaviour.
/// </summary>
public class ReadyScene : BaseScene	{

	public ReadyScene() : base()
	{

	}

	#region : BaseScene
	protected override void Register()
	{
	}

	//씬을 들어갈때는 애셋을 지정해준다
	public override void Enter()
	{
		base.Enter();
	}


	//씬을 나갈떄는 UI를 닫아줘야해
	public override void Exit()
	{
        base.Exit();
	}
	#endregion
}
