using UnityEngine;

/// <summary>
/// Battle tutorial tooltip for the troop it was opened with (key value: its TID); closed at once
/// when the battle turns to auto.
/// </summary>
public class CSG5_9 : UIManager2
{
    public void InitUI()
    {
        RefreshChildren(gameObject);
    }

    public void ActTooltipCloseImmediate()
    {
        LeanTween.cancel(gameObject);
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
}
