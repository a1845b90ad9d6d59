using UnityEngine;

/// <summary>
/// Battle result stamp (win or lose); CSG6_2 reads the battle's end record from it.
/// </summary>
public class CSG6_1 : UIManager2
{
    /// <summary>The battle's end record, as the result screen was given it.</summary>
    private object m_BattleEnded = null;

    public object GetBattleEnded()
    {
        return m_BattleEnded;
    }

    public void SetBattleEnded(object a_BattleEnded)
    {
        m_BattleEnded = a_BattleEnded;
    }

    /// <summary>Plays the stamp's fade-in again (the GM "Win UI" button).</summary>
    public void TweenTest()
    {
        Transform stamp = GetUIGameObject("g6_1_1_Stamp");
        if (stamp != null)
        {
            LeanTween.alpha(stamp.gameObject, 0f, 0f);
            LeanTween.alpha(stamp.gameObject, 1f, 0.5f);
        }
    }
}
