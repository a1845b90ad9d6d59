using UnityEngine;

/// <summary>
/// Mouse handlers every character sprite registers (CSCharacterObjectInfo.Set_CharacterObjectEventHandler):
/// a press selects the touched troop through CSCharacterObjectInfoManager, a release or leave ends it.
/// </summary>
public static class CSCharacterEventResponse
{
    /// <summary>The mouse button pressed this frame, -1 when none.</summary>
    public static int GetCurrentMouseButtonNumber()
    {
        for (int i = 0; i < 3; i++)
        {
            if (Input.GetMouseButtonDown(i))
                return i;
        }
        return -1;
    }

    public static void SPMouseDown(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
        if (info != null)
            CSCharacterObjectInfoManager.Instance.OnTouched(info.gameObject);
    }

    public static void SPMouseUp(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    public static void SPMouseEnter(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    public static void SPMouseExit(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    public static void SPMouseOver(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    /// <summary>Dragging a sprite drops the selection, as a drag pans the map.</summary>
    public static void SPMouseDrag(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
    }
}
