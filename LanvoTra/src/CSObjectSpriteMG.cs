/*
 * Fills the character-object contract for an object drawn through a SpriteManager found in Awake.
 * Only tinting and sprite creation act on that manager. The animation, facing, fade and
 * repositioning overrides only log when CSUtils.IsDebug() is true, and both PlayAnim forms always
 * return false.
 */
using UnityEngine;

public class CSObjectSpriteMG : CSCharacterObjectInfo
{
	private SpriteManager _spriteManager;

	public SpriteManager SpriteManager
	{
		get { return _spriteManager; }
	}

	private void Awake()
	{
		_spriteManager = GetComponent<SpriteManager>();
	}

	protected override void Release()
	{
		OnRelease();
	}

	private void OnDestroy()
	{
		Release();
	}

	public override ObjectType GetObjectType()
	{
		return ObjectType.SPRITE_MG;
	}


	public override void SetMaterialColor(Color color)
	{
		if (_spriteManager != null)
		{
			if (_spriteManager.GetComponent<Renderer>() != null)
			{
				if (_spriteManager.GetComponent<Renderer>().material != null)
				{
					_spriteManager.GetComponent<Renderer>().material.color = color;
					return;
				}
			}
		}

		// Reached only when the manager, its renderer or its material is missing, and logs the
		// object's name.
		Debug.LogError(name);
	}

	public override bool PlayAnim(string aniName)
	{
		if (CSUtils.IsDebug())
			Debug.Log("PlayAnim");
		return false;
	}

	public override bool PlayAnim(string aniName, float aniTime)
	{
		if (CSUtils.IsDebug())
			Debug.Log("PlayAnim");
		return false;
	}

	public override void PlayAnimOnce(string aniName)
	{
		if (CSUtils.IsDebug())
			Debug.Log("PlayAnimOnce " + aniName);
	}

	public override void SetDirect(SGDirection direct)
	{
		if (CSUtils.IsDebug())
			Debug.Log("SetDirect " + direct);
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
		if (CSUtils.IsDebug())
			Debug.Log("RePositionAttachSprite");
	}

	public SpriteRoot CreateSprite(GameObject child)
	{
		// Needs the SpriteManager cached by Awake, which creates the sprite.
		return _spriteManager.CreateSprite(child);
	}
}
