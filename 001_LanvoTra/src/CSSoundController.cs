using UnityEngine;

/// <summary>
/// Gives objects the audio sources they play effect sounds through.
/// </summary>
public class CSSoundController
{
    private static CSSoundController m_Instance;

    public static CSSoundController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CSSoundController();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// A new source on the object; null when there is no object to put it on.
    /// </summary>
    public AudioSource AddAudioSource(GameObject a_GO)
    {
        if (a_GO == null)
        {
            return null;
        }
        return a_GO.AddComponent<AudioSource>();
    }
}
