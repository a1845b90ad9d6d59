using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle particles: the death effect is loaded once when the battle sprites load, copied where a
/// commander falls, and everything is removed when the battle scene closes.
/// </summary>
public class CSParticleManager : TSingleton<CSParticleManager>
{
    private const string DeadEffectPath = "External/Effect/Battle_EFF/Basic/battle_dead_001";

    private GameObject m_DeadEffect;
    private List<GameObject> m_Particles = new List<GameObject>();

    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Loads the death effect, kept hidden as the copy source.</summary>
    public void BattleDeadEffect()
    {
        if (m_DeadEffect != null)
            return;
        m_DeadEffect = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(DeadEffectPath);
        if (m_DeadEffect != null)
            m_DeadEffect.SetActive(false);
    }

    public void ShowBattleDeadEffect(string keyName, Vector3 pos)
    {
        if (m_DeadEffect == null)
            return;
        GameObject effect = Instantiate(m_DeadEffect);
        if (!string.IsNullOrEmpty(keyName))
            effect.name = keyName;
        effect.transform.position = pos;
        effect.SetActive(true);
        m_Particles.Add(effect);
    }

    public void RemoveAllParticle()
    {
        foreach (GameObject particle in m_Particles)
        {
            if (particle != null)
                Destroy(particle);
        }
        m_Particles.Clear();
        if (m_DeadEffect != null)
            Destroy(m_DeadEffect);
        m_DeadEffect = null;
    }
}
