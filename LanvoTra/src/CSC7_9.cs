using UnityEngine;

/// <summary>
/// Drag guide: a hand that moves from one point to another, shown once over the commander list.
/// </summary>
public class CSC7_9 : UIManager2
{
    private Vector3 m_FromPos;
    private Vector3 m_ToPos;

    public void SetFromObjPos(Vector3 a_Pos)
    {
        m_FromPos = a_Pos;
    }

    public void SetToObjPos(Vector3 a_Pos)
    {
        m_ToPos = a_Pos;
    }

    /// <summary>Moves the hand from the start to the end, over and over, until the window closes.</summary>
    public void ActGuide()
    {
        GameObject hand = GetGameObject("c7_9_1_Hand");
        LeanTween.cancel(hand);
        hand.transform.localPosition = m_FromPos;
        LeanTween.moveLocal(hand, m_ToPos, 1f).setDelay(0.3f).setOnComplete(ActGuide);
    }
}
