using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

/// <summary>The helpers that read the tables and the player's progress, or NGUI's layout.</summary>
public partial class CSUtilManager
{
    // A tooltip keeps this far from the touch.
    private const float TOOLTIP_OFFSET = 15f;

    #region Sprites
    /// <summary>
    /// Makes a_Count sprites (a_Size, at a_Depth) under the grid: the first a_Awakening show
    /// a_SpriteNames[2], the rest up to a_Fill a_SpriteNames[0], the others a_SpriteNames[1]. A
    /// positive a_CellWidth sets the grid's spacing.
    /// </summary>
    public void SetUIGridSprite(Transform a_Grid, long a_Count, long a_Fill, long a_Awakening, string[] a_SpriteNames, Vector2 a_Size, int a_Depth, float a_CellWidth)
    {
        if (a_Grid == null || a_SpriteNames == null || a_SpriteNames.Length < 3)
        {
            return;
        }
        UIGrid grid = a_Grid.GetComponent<UIGrid>();
        if (grid != null && a_CellWidth > 0f)
        {
            grid.cellWidth = a_CellWidth;
        }
        for (long i = 0; i < a_Count; i++)
        {
            string spriteName = i < a_Awakening ? a_SpriteNames[2] : i < a_Fill ? a_SpriteNames[0] : a_SpriteNames[1];
            GameObject go = new GameObject(spriteName);
            go.transform.SetParent(a_Grid, false);
            UISprite sprite = go.AddComponent<UISprite>();
            sprite.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas(spriteName);
            sprite.spriteName = spriteName;
            sprite.width = (int)a_Size.x;
            sprite.height = (int)a_Size.y;
            sprite.depth = a_Depth;
        }
    }

    // The grade stars SetGradeSprite makes: a star, the same for the rest, an awakened star; their
    // size and depth unless given (as most windows give them).
    private static readonly string[] GRADE_SPRITES = { "Common_1033", "Common_1033", "Common_1034" };
    private static readonly Vector2 GRADE_SPRITE_SIZE = new Vector2(14f, 14f);
    private const int GRADE_SPRITE_DEPTH = 7;

    /// <summary>The grade stars under the grid (SetUIGridSprite with the common stars).</summary>
    public void SetGradeSprite(Transform a_Grid, long a_Count, long a_Fill)
    {
        SetGradeSprite(a_Grid, a_Count, a_Fill, 0, GRADE_SPRITE_SIZE, GRADE_SPRITE_DEPTH, -1f);
    }

    public void SetGradeSprite(Transform a_Grid, long a_Count, long a_Fill, long a_Awakening, Vector2 a_Size, int a_Depth = GRADE_SPRITE_DEPTH, float a_CellWidth = -1f)
    {
        SetUIGridSprite(a_Grid, a_Count, a_Fill, a_Awakening, GRADE_SPRITES, a_Size, a_Depth, a_CellWidth);
    }

    /// <summary>Greys the widget out (a locked entry) or gives it back its colours.</summary>
    public void SetSpriteGrayscale(GameObject a_GO, bool a_IsGray)
    {
        UIWidget widget = a_GO == null ? null : a_GO.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = a_IsGray ? Color.gray : Color.white;
        }
    }
    #endregion

    #region Positions
    /// <summary>
    /// Places a tooltip beside the last touch, on the side nearer the screen's centre, kept inside
    /// the UI root's height (as CSG1_33 places its own).
    /// </summary>
    public void SetTooltipPosition(Transform a_UI)
    {
        if (a_UI == null)
        {
            return;
        }
        Camera uiCamera = NGUITools.FindCameraForLayer(a_UI.gameObject.layer);
        if (uiCamera == null)
        {
            return;
        }
        Vector2 touch = UICamera.lastEventPosition;
        a_UI.position = uiCamera.ViewportToWorldPoint(new Vector3(Mathf.Clamp01(touch.x / Screen.width), Mathf.Clamp01(touch.y / Screen.height), 0f));

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(a_UI, false);
        float halfWidth = bounds.size.x / 2f;
        float halfHeight = bounds.size.y / 2f;
        Vector3 pos = a_UI.localPosition;
        pos.x += pos.x < 0f ? halfWidth + TOOLTIP_OFFSET : -(halfWidth + TOOLTIP_OFFSET);
        pos.y += pos.y < 0f ? halfHeight + TOOLTIP_OFFSET : -(halfHeight + TOOLTIP_OFFSET);
        if (UIRoot.list.Count > 0)
        {
            float halfScreen = UIRoot.list[0].activeHeight / 2f;
            pos.y = Mathf.Clamp(pos.y, -halfScreen + halfHeight, halfScreen - halfHeight);
        }
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        a_UI.localPosition = pos;
    }

    /// <summary>Where a world point seen by a_Camera lies on the UI (local to the root, 0,0 the screen's centre).</summary>
    public Vector3 GetWorldToScreenPosition(UIRoot a_Root, Camera a_Camera, Vector3 a_WorldPos)
    {
        Vector3 viewport = a_Camera.WorldToViewportPoint(a_WorldPos);
        float height = a_Root.activeHeight;
        float width = height * Screen.width / Screen.height;
        return new Vector3((viewport.x - 0.5f) * width, (viewport.y - 0.5f) * height, 0f);
    }
    #endregion

    #region Nations and troops
    /// <summary>The nation's mode (NAT_MODE_CLASS 0, 1, 2), as the stage list names it.</summary>
    public string GetNationMode(long a_NationTID)
    {
        long mode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", a_NationTID);
        return mode >= 0 && mode <= 2 ? CSUtils.GetLocalString("CSG10_20__" + (mode + 1)) : string.Empty;
    }

    /// <summary>Whether the player has the nation open (the server has sent it).</summary>
    public bool IsOpenableNationTID(long a_NationTID)
    {
        return CSPlayer.Instance.GetPlayerInfo(0).GetNation(a_NationTID) != null;
    }

    /// <summary>The nations that follow a_NationTID (those requiring it, NAT_REQ_SPAWN), in table order.</summary>
    public List<long> GetNextNationList(long a_NationTID)
    {
        List<long> result = new List<long>();
        CSVStream table = CSVDataParser.Instance.GetCSVTable("Nation");
        if (table == null || a_NationTID <= 0)
        {
            return result;
        }
        foreach (string key in table.GetKeyList())
        {
            long nationTID;
            if (table.GetIntData(key, "NAT_REQ_SPAWN") == a_NationTID && long.TryParse(key, out nationTID))
            {
                result.Add(nationTID);
            }
        }
        return result;
    }

    /// <summary>The troop of the last battle (the player's PLAYER_TROOP_POSID_TID; the battle var 14003 is gone once the battle scene closes).</summary>
    public long GetRecentTroopsTID()
    {
        return CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)ePlayerData.PLAYER_TROOP_POSID_TID);
    }

    /// <summary>The nation of the last battle's troop.</summary>
    public long GetRecentNationTID()
    {
        return CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", GetRecentTroopsTID());
    }

    /// <summary>The troop after the last battle's (TPOS_NEXT_TROOP) if the player has it open, else -1.</summary>
    public long GetOpenNextTroopsTID()
    {
        long nextTroops = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEXT_TROOP", GetRecentTroopsTID());
        if (nextTroops <= 0)
        {
            return -1;
        }
        long nationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", nextTroops);
        return CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationTID, nextTroops) != null ? nextTroops : -1;
    }

    /// <summary>Whether the player has cleared the troop (in its nation, TPOS_NAT).</summary>
    public bool IsClearTroopsPosition(long a_TroopsTID)
    {
        long nationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", a_TroopsTID);
        return CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(nationTID, a_TroopsTID);
    }
    #endregion
}
