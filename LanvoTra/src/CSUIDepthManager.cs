using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raises a UI (a chat window, the loading bar) over the windows: its panels are drawn from
/// TopDepthUI up, the latest raised above the others, until it is closed again.
/// </summary>
public class CSUIDepthManager : TSingleton<CSUIDepthManager>
{
    public enum eUIDepth
    {
        TopDepthUI = 1000,
    }

    // Room for the panels of one raised UI.
    private const int DEPTH_STEP = 100;

    private readonly List<GameObject> m_OpenList = new List<GameObject>();
    private readonly Dictionary<UIPanel, int> m_DicOrgDepth = new Dictionary<UIPanel, int>();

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

    public void OpenUIDepth(GameObject a_GO)
    {
        if (a_GO == null)
        {
            return;
        }
        m_OpenList.Remove(a_GO);
        m_OpenList.Add(a_GO);
        int baseDepth = (int)eUIDepth.TopDepthUI + (m_OpenList.Count - 1) * DEPTH_STEP;
        foreach (UIPanel panel in a_GO.GetComponentsInChildren<UIPanel>(true))
        {
            if (!m_DicOrgDepth.ContainsKey(panel))
            {
                m_DicOrgDepth[panel] = panel.depth;
            }
            panel.depth = baseDepth + m_DicOrgDepth[panel];
        }
    }

    /// <summary>Puts the UI's panels back at their own depths.</summary>
    public void CloseUIDepth(GameObject a_GO)
    {
        if (a_GO == null || !m_OpenList.Remove(a_GO))
        {
            return;
        }
        foreach (UIPanel panel in a_GO.GetComponentsInChildren<UIPanel>(true))
        {
            int depth;
            if (m_DicOrgDepth.TryGetValue(panel, out depth))
            {
                panel.depth = depth;
                m_DicOrgDepth.Remove(panel);
            }
        }
    }

    /// <summary>Forgets the raised UIs (on a scene change, when they are gone).</summary>
    public void Reset()
    {
        m_OpenList.Clear();
        m_DicOrgDepth.Clear();
    }
}
