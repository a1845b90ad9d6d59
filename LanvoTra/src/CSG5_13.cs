using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tactics cut scene of one side: the commander (key name) and its tactics effects (parameters),
/// shown briefly.
/// </summary>
public class CSG5_13 : MonoBehaviour
{
    public void InitData(List<long> a_AEList, long a_CmdUID)
    {
        UIContents contents = GetComponent<UIContents>();
        contents.SetKey(a_CmdUID, a_AEList.Count > 0 ? a_AEList[0] : 0);
        contents.SetParam(new List<long>(a_AEList));

        LeanTween.cancel(gameObject);
        LeanTween.alpha(gameObject, 1f, 0.2f);
        LeanTween.alpha(gameObject, 0f, 0.2f).setDelay(0.8f);
    }
}
