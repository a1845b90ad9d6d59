/*
 * Keeps one CSClientCaching object alive across scene loads to hold m_NationTID; extra copies
 * destroy themselves in Awake.
 */
using UnityEngine;

public class CSClientCaching : TSingleton<CSClientCaching> {

    public long m_NationTID;

    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
