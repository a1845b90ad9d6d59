/*
 * Plays the sounds under this object according to its group type, then destroys the object. Other
 * callers can mute every child AudioSource or change its volume, including inactive ones.
 */
using System;
using System.Collections;
using UnityEngine;

public class CSSoundGroupController : MonoBehaviour
{
    #region Member Variables

    #endregion // Member Variables

    #region Enum


    public enum GROUP_TYPE
    {
        SUMMON,
        AWAKENING,
        EVOLUTION,
        SYNTHESIS,
    }

    public GROUP_TYPE groupType;

    #endregion // Enum

    #region Unity Event

    #endregion // Unity Event


    #region Unity Coroutine

    void Start()
    {
        // Coroutines are started by name, so each string must match a method below exactly.
        switch (groupType)
        {
            case GROUP_TYPE.SUMMON: 
                StartCoroutine("OnPlayCoroutine_SUMMON");
                break;
            case GROUP_TYPE.AWAKENING: 
                StartCoroutine("OnPlayCoroutine_AWAKENING");
                break; 
            case GROUP_TYPE.EVOLUTION:
                StartCoroutine("OnPlayCoroutine_EVOLUTION");
                break;
            case GROUP_TYPE.SYNTHESIS:
                StartCoroutine("OnPlayCoroutine_SYNTHESIS");
                break;
        }
    }

    /// <summary>
    /// Plays the children one after another. Each AudioSource's object is switched on, kept on for
    /// its clip's length, then switched off. A source with no clip is logged and skipped without
    /// waiting.
    /// </summary>
    private IEnumerator OnPlayCoroutine_SUMMON()
    {
        AudioSource[] arrSound = transform.GetComponentsInChildren<AudioSource>(true);
        for (int i = 0; i < arrSound.Length; ++i)
        {
            AudioClip clip = arrSound[i].clip;
            if (null != clip)
            {
                arrSound[i].gameObject.SetActive(true);
                float time = clip.length;
                yield return new WaitForSeconds( time );
                arrSound[i].gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("Can Not Found AudioClip : " + gameObject.name);
            }
        }
        // DestroyImmediate removes this object as soon as the last clip ends. The other group
        // types reach this step at once, so they play nothing.
        DestroySound();
        yield return null;
    }
    private IEnumerator OnPlayCoroutine_AWAKENING()
    {
        DestroySound();
        yield return null;
    }
    private IEnumerator OnPlayCoroutine_EVOLUTION()
    {
        DestroySound();
        yield return null;
    }
    private IEnumerator OnPlayCoroutine_SYNTHESIS()
    {
        DestroySound();
        yield return null;
    }
    private void DestroySound()
    {
        DestroyImmediate(gameObject);
    }
    #endregion // Unity Coroutine

    #region Event
    public void OnUpdateMute(bool a_IsMute)
    {
        // The sources are looked up on each call rather than cached, so sources added later are
        // also affected.
        AudioSource[] cachedAudioSources = transform.GetComponentsInChildren<AudioSource>(true);
        foreach (AudioSource audioItem in cachedAudioSources)
        {
            audioItem.mute = a_IsMute;
        }
    }

    public void OnUpdateVolume(float a_Volume)
    {
        AudioSource[] cachedAudioSources = transform.GetComponentsInChildren<AudioSource>(true);
        foreach (AudioSource audioItem in cachedAudioSources)
        {
            audioItem.volume = a_Volume;
        }
    }
    #endregion // Event
}
