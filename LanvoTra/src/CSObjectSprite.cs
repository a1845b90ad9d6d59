/*
 * Wraps a PackedSprite component, cached in Awake, as a character object: the overrides play its
 * animations, tint its material, set facing through winding order, and align attached child
 * sprites and the box collider with its anchor. Members that touch the sprite do nothing or return
 * false when no PackedSprite was found, except RePositionAttachSprite. ShowDeadEffect starts a
 * named coroutine that waits, spawns a particle effect through the particle manager singleton,
 * then deactivates the object. OnDestroy releases the object and stops that coroutine by the same
 * name.
 */
using System.Collections;
using UnityEngine;

public class CSObjectSprite : CSCharacterObjectInfo
{
	private PackedSprite _sprite;

	public PackedSprite Sprite
	{
		get { return _sprite; }
	}

	public string DeadEffectKeyName { get; set; }

	private void Awake()
	{
		// Looked up once, so a PackedSprite added after Awake is never seen.
		_sprite = GetComponent<PackedSprite>();
	}

	private void OnDestroy()
	{
		Release();
		// Stopping by string only works because ShowDeadEffect starts the coroutine by the same
		// string, so the two names must stay equal.
		StopCoroutine("IEnumShowDeadEffect");
	}


	protected override void Release()
	{
		OnRelease();
	}

	public override ObjectType GetObjectType()
	{
		return ObjectType.SPRITE;
	}

	public override void SetMaterialColor(Color color)
	{
		if (_sprite != null)
		{
			if (_sprite.GetComponent<Renderer>() != null)
			{
				if (_sprite.GetComponent<Renderer>().material != null)
				{
					_sprite.GetComponent<Renderer>().material.color = color;
				}
			}
		}
	}


	public override bool PlayAnim(string aniName)
	{
		if (_sprite != null)
		{
			// An unknown name leaves the current animation running and returns false. A known one
			// restarts even if it is already playing.
			if (_sprite.GetAnim(aniName) != null)
			{
				_sprite.StopAnim();
				_sprite.PlayAnim(aniName);

				return true;
			}
		}

		return false;
	}

	public override bool PlayAnim(string aniName, float aniTime)
	{
		if (_sprite != null)
		{
			// Unlike the one-argument overload, this returns false without restarting when the
			// same animation is current. It stops the sprite before checking the name, so an
			// unknown name leaves it stopped. aniTime is written to framerate.
			if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
			{
				_sprite.StopAnim();
				if (_sprite.GetAnim(aniName) != null)
				{
					_sprite.GetAnim(aniName).framerate = aniTime;
					_sprite.PlayAnim(aniName);

					return true;
				}
			}
		}

		return false;
	}

	public override void PlayAnimOnce(string aniName)
	{
		if (_sprite != null)
		{
			if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
			{
				_sprite.StopAnim();
				if (_sprite.GetAnim(aniName) != null)
				{
					// Zero loop cycles with Play_Default_Anim plays the clip once, then returns to
					// the default animation.
					_sprite.GetAnim(aniName).onAnimEnd = UVAnimation.ANIM_END_ACTION.Play_Default_Anim;
					_sprite.GetAnim(aniName).loopCycles = 0;
					_sprite.PlayAnim(aniName);
				}
			}
		}
	}

	public override void SetDirect(SGDirection direct)
	{
		if (_sprite == null)
		{
			return;
		}

		// Only LEFT and RIGHT change the winding. Any other direction keeps the current one.
		switch (direct)
		{
			case SGDirection.LEFT:
				_sprite.winding = SpriteRoot.WINDING_ORDER.CW;
				break;
			case SGDirection.RIGHT:
				_sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
				break;
		}
	}

	public override void FadeIn()
	{
		if (CSUtils.IsDebug())
			Debug.Log("FadeIn");
	}

	public override void FadeOut()
	{
		if (CSUtils.IsDebug())
			Debug.Log("FadeOut");
	}

	public override void RePositionAttachSprite()
	{
		bool up = false;

		Component[] sprites = _sprite.GetComponentsInChildren(typeof(PackedSprite));
		foreach (Component sprite in sprites)
		{
			PackedSprite temp = (PackedSprite)sprite.GetComponent(typeof(PackedSprite));
			// The up flag moves only the first child named Select or Oneself.
			if (up == false)
			{
				if (temp.name == "Select" || temp.name == "Oneself")
				{
					float minusVal = -1.0f;

					// A bottom-centered parent puts the marker at y = -1. Otherwise, with height
					// 4, it goes to -2.
					if (_sprite.anchor != SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER)
					{
						minusVal = (_sprite.height / 2f) * -1;
					}

					temp.transform.localPosition = new Vector3(temp.transform.localPosition.x, minusVal, temp.transform.localPosition.z);
					up = true;
				}
			}

			if (temp.name == "GWarBuff")
			{
				// With parent height 4 and buff height 1.8, y = -(2 - 1) = -1.
				float minusVal = ((_sprite.height / 2f) - (temp.height / 1.8f)) * -1;

				temp.transform.localPosition = new Vector3(temp.transform.localPosition.x, minusVal, temp.transform.localPosition.z);
			}
		}
	}

	public void SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD anchor)
	{
		if (_sprite == null)
		{
			return;
		}

		_sprite.anchor = anchor;

		BoxCollider boxCollider = (BoxCollider) gameObject.GetComponent(typeof(BoxCollider));
		if (boxCollider != null)
		{
			if (anchor == SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER)
			{
				// A bottom-center anchor makes the sprite rise from its origin, so the collider
				// center moves up by half the height, e.g. 2 for height 4.
				boxCollider.center = new Vector3(boxCollider.center.x, _sprite.height * 0.5f, boxCollider.center.z);
			}
			else if (anchor == SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET)
			{
				float resizeScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
			}
		}
	}

	public void SetScale(Vector3 scale)
	{
		if (_sprite == null)
		{
			return;
		}

		BoxCollider boxCollider = (BoxCollider) gameObject.GetComponent(typeof (BoxCollider));
		if (boxCollider != null)
		{
			_sprite.ReSizeForResolution(scale.x, scale.y, false);
		}
	}

	public void ShowDeadEffect(float delay)
	{
		StartCoroutine("IEnumShowDeadEffect", delay);
	}

	private IEnumerator IEnumShowDeadEffect(float delay)
	{
		yield return new WaitForSeconds(delay);

		TSingleton<CSParticleManager>.Instance.ShowBattleDeadEffect(DeadEffectKeyName, transform.position);

		// The delay passed to ShowDeadEffect has elapsed by this point. The effect is shown at the
		// position held when the wait ends.
		SetActive(false);
	}
}
