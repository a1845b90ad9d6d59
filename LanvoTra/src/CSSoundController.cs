using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effect sounds attached to scene objects: adds their AudioSources with the effect volume and
/// mute setting, and applies later changes of those settings to every source it added.
/// </summary>
public class CSSoundController
{
    private static CSSoundController instance = null;
    public static CSSoundController Instance
    {
        get
        {
            if (instance == null)
                instance = new CSSoundController();
            return instance;
        }
    }

    private List<AudioSource> m_Sources = new List<AudioSource>();
    private float m_Volume = 1f;
    private bool m_IsMute = false;
    private GameObject m_Holder;

    /// <summary>
    /// Adds an AudioSource to the object (a kept holder object when null). With a path, the clip
    /// of that sound prefab is set and played at once.
    /// </summary>
    public AudioSource AddAudioSource(GameObject go, string path = null, bool isLoop = false)
    {
        if (go == null)
        {
            if (m_Holder == null)
            {
                m_Holder = new GameObject("CSSoundController");
                Object.DontDestroyOnLoad(m_Holder);
            }
            go = m_Holder;
        }
        AudioSource source = go.AddComponent<AudioSource>();
        source.loop = isLoop;
        ApplySetting(source);
        m_Sources.Add(source);
        if (!string.IsNullOrEmpty(path))
        {
            GameObject prefab = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(path);
            AudioSource prefabSource = prefab == null ? null : prefab.GetComponent<AudioSource>();
            if (prefabSource != null)
                source.clip = prefabSource.clip;
            if (prefab != null)
                Object.Destroy(prefab);
            source.Play();
        }
        return source;
    }

    /// <summary>Applies the effect setting to every AudioSource in the object and its children.</summary>
    public void UpdateSoundVolume(GameObject go)
    {
        if (go == null)
            return;
        foreach (AudioSource source in go.GetComponentsInChildren<AudioSource>(true))
            ApplySetting(source);
    }

    public void OnUpdateEffectVolume(float volume)
    {
        m_Volume = volume;
        ApplyAll();
    }

    public void OnUpdateMuteEffect(bool isMute)
    {
        m_IsMute = isMute;
        ApplyAll();
    }

    private void ApplyAll()
    {
        m_Sources.RemoveAll(s => s == null);
        foreach (AudioSource source in m_Sources)
            ApplySetting(source);
    }

    private void ApplySetting(AudioSource source)
    {
        source.volume = m_Volume;
        source.mute = m_IsMute;
    }
}
