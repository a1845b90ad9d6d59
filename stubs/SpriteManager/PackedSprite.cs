// Stands in for SpriteManager 2's PackedSprite: a sprite with animations packed in one atlas, played over engine frames.
using UnityEngine;

public class PackedSprite : SpriteRoot
{
    public UVAnimation[] animations = new UVAnimation[0];
    /// <summary>The animation played at start and by Play_Default_Anim.</summary>
    public int defaultAnim;

    private UVAnimation m_Current;
    private float m_Time;
    private int m_CyclesLeft;

    public UVAnimation GetAnim(string name)
    {
        return System.Array.Find(animations, a => a.name == name);
    }

    public UVAnimation GetCurAnim() { return m_Current; }

    public void PlayAnim(string name) { Play(GetAnim(name)); }

    public void StopAnim() { m_Current = null; }

    private void Play(UVAnimation anim)
    {
        m_Current = anim;
        m_Time = 0f;
        m_CyclesLeft = anim != null ? anim.loopCycles : 0;
    }

    /// <summary>
    /// Only the clock and the end action run here, and the shown frame never changes, unlike
    /// SpriteManager 2, which sets the sprite's UVs as frames pass.
    /// </summary>
    private void Update()
    {
        if (m_Current == null || m_Current.framerate <= 0f) return;
        m_Time += Time.deltaTime;
        float length = m_Current.frameCount / m_Current.framerate;
        if (m_Time < length) return;
        m_Time -= length;
        if (m_CyclesLeft < 0) return;
        if (m_CyclesLeft-- > 0) return;
        UVAnimation ended = m_Current;
        m_Current = null;
        switch (ended.onAnimEnd)
        {
            case UVAnimation.ANIM_END_ACTION.Play_Default_Anim:
                if (defaultAnim >= 0 && defaultAnim < animations.Length) Play(animations[defaultAnim]);
                break;
            case UVAnimation.ANIM_END_ACTION.Deactivate: gameObject.SetActive(false); break;
            case UVAnimation.ANIM_END_ACTION.Destroy: Destroy(gameObject); break;
        }
    }
}
