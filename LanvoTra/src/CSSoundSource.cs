using UnityEngine;

/// <summary>
/// One sound of CSSoundManager: a GameObject with an AudioSource, made from a sound prefab path,
/// from a clip, or from a row of the Sound table.
/// </summary>
public class CSSoundSource : ISound
{
    private const string SoundPath = "External/Sound/";
    private AudioSource m_Source;

    /// <summary>Loads the sound prefab at the path; null when it does not load.</summary>
    public GameObject CreateSound(string fullName, bool isLoop)
    {
        GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(fullName);
        if (go == null)
            return null;
        m_Source = go.GetComponent<AudioSource>();
        if (m_Source == null)
            m_Source = go.AddComponent<AudioSource>();
        m_Source.loop = isLoop;
        return go;
    }

    public GameObject CreateSound(AudioClip clip, bool isLoop)
    {
        GameObject go = new GameObject(clip.name);
        m_Source = go.AddComponent<AudioSource>();
        m_Source.clip = clip;
        m_Source.loop = isLoop;
        return go;
    }

    /// <summary>A Sound table row: its prefab (RES_SOUND_PREFAB_CONTROL) loops when it is background music (type 1).</summary>
    public GameObject CreateSound(long soundIndex)
    {
        string prefab = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_PREFAB_CONTROL", soundIndex);
        bool isLoop = CSVDataParser.Instance.GetCSVIntData("Sound", "RES_SOUND_TYPE", soundIndex) == 1;
        return CreateSound(SoundPath + prefab, isLoop);
    }

    /// <summary>Removes the sound's object; the source plays nothing after.</summary>
    public void DestroySound()
    {
        if (m_Source != null)
            Object.Destroy(m_Source.gameObject);
        m_Source = null;
    }

    public void Play() { if (m_Source != null) m_Source.Play(); }
    public void Pause() { if (m_Source != null) m_Source.Pause(); }
    public void Resume() { if (m_Source != null) m_Source.UnPause(); }
    public void Stop() { if (m_Source != null) m_Source.Stop(); }
    public void Mute(bool isMute) { if (m_Source != null) m_Source.mute = isMute; }
    public void Volume(float volume) { if (m_Source != null) m_Source.volume = volume; }
}
