using UnityEngine;

/// <summary>
/// Battle start banner; the "versus" effect played on it goes with it.
/// </summary>
public class CSG5_3 : UIManager2
{
    private GameObject m_Effect;

    public void InitUI()
    {
        RefreshChildren(gameObject);
    }

    public void SetEffectObject(GameObject a_Effect)
    {
        m_Effect = a_Effect;
    }

    protected override void OnDestroy()
    {
        if (m_Effect != null)
        {
            Destroy(m_Effect);
        }
        base.OnDestroy();
    }
}
