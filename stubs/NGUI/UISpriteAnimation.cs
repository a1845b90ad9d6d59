// Stands in for NGUI's UISpriteAnimation: plays a UISprite's frames, the atlas sprites whose names start with the prefix, in name order.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    private readonly List<string> m_Frames = new List<string>();
    private float m_Delta;
    private int m_Index;
    private bool m_Active = true;

    /// <summary>
    /// Frames are gathered only here, so an animation that is never played stays still, unlike
    /// NGUI, which also gathers them at Start.
    /// </summary>
    public void Play()
    {
        m_Active = true;
        RebuildFrames();
    }

    private void RebuildFrames()
    {
        m_Frames.Clear();
        m_Index = 0;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null || sprite.atlas == null) return;
        foreach (string name in sprite.atlas.spriteSizes.Keys)
            if (name.StartsWith(namePrefix, System.StringComparison.Ordinal)) m_Frames.Add(name);
        m_Frames.Sort(System.StringComparer.Ordinal);
        if (m_Frames.Count > 0) sprite.spriteName = m_Frames[0];
    }

    private void Update()
    {
        if (!m_Active || m_Frames.Count < 2 || framesPerSecond <= 0) return;
        m_Delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (m_Delta >= rate)
        {
            m_Delta -= rate;
            if (++m_Index >= m_Frames.Count)
            {
                m_Index = 0;
                m_Active = loop;
            }
            if (m_Active) GetComponent<UISprite>().spriteName = m_Frames[m_Index];
        }
    }
}
