/*
 * Plays the four inspector-assigned clips on this object's Animation component, one method per
 * action, and releases through the base class when destroyed.
 */
using UnityEngine;

public class FbxPlayer : CSObject3D
{
	[SerializeField]
	public AnimationClip idle;
	[SerializeField]
	public AnimationClip walk;
	[SerializeField]
	public AnimationClip attack;
	[SerializeField]
	public AnimationClip dead;

	public void ActionIdle()
	{
		// The IsPlaying check keeps repeated calls from restarting a clip that is already running.
		if (!GetComponent<Animation>().IsPlaying(idle.name))
		{
			GetComponent<Animation>().Play(idle.name);
		}
	}

	public void ActionWalk()
	{
		if (!GetComponent<Animation>().IsPlaying(walk.name))
		{
			GetComponent<Animation>().Play(walk.name);
		}
	}

	public void ActionAttack()
	{
		if (!GetComponent<Animation>().IsPlaying(attack.name))
		{
			GetComponent<Animation>().Play(attack.name);
		}
	}

	public void ActionDead()
	{
		if (!GetComponent<Animation>().IsPlaying(dead.name))
		{
			// The wrap mode is set on the whole component before the clip plays, and nothing here
			// sets it back.
			GetComponent<Animation>().wrapMode = WrapMode.Once;
			GetComponent<Animation>().Play(dead.name);
		}
	}

	protected override void Release()
	{
		base.Release();
	}

	private void OnDestroy()
	{
		Release();
	}
}
