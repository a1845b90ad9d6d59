/*
 * Shows a tooltip-style popup that compares a guild skill row (keyValue) with the next row
 * (keyValue + 1) of the GuildSkill table. The popup lists the guild level and contribution that
 * the next row requires, each wrapped in a colour code chosen by whether the player's guild meets
 * it. InitUIManager registers the label handlers, and tapping the background closes the popup
 * through UIClose. InitUI places the popup near the last tap, shifted toward the screen centre and
 * kept vertically inside the UIRoot's active height.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG1_33 : UIManager2
{
    #region overrides
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g1_33_0_1_0_Name", Onxxx_g1_33_0_1_0_Name);
        SpecialControlHandler.Add("g1_33_0_1_1_Desc", Onxxx_g1_33_0_1_1_Desc);
        SpecialControlHandler.Add("g1_33_0_1_2_Label", Onxxx_g1_33_0_1_2_Label);
        SpecialControlHandler.Add("g1_33_0_2_0_Name", Onxxx_g1_33_0_2_0_Name);
        SpecialControlHandler.Add("g1_33_0_2_1_Desc", Onxxx_g1_33_0_2_1_Desc);
        SpecialControlHandler.Add("g1_33_0_2_2_Label", Onxxx_g1_33_0_2_2_Label);
        SpecialControlHandler.Add("g1_33_0_3_0_Label", Onxxx_g1_33_0_3_0_Label);
        SpecialControlHandler.Add("g1_33_0_3_1_Label", Onxxx_g1_33_0_3_1_Label);

		InitButtonHandler();
    }

    #endregion overrides


    #region BUTTON EVENT

    void InitButtonHandler()
    {
        // The background itself is the close target, so a tap anywhere on it closes the popup.
        EventButtonAdder("g1_33_0_BG", "OnClick_CloseBtn");
    }

    void OnClick_CloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
    }

    #endregion BUTTON EVENT


	
    string Onxxx_g1_33_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 문파 기술 명칭을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            Name = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", keyValue);
        }
        return Name;
    }

    string Onxxx_g1_33_0_1_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 문파 기술 설명을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            Name = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue);
        }
        return Name;
    }

    string Onxxx_g1_33_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;

		
		Name = CSUtils.GetLocalString("CSG1_33__1");
        return Name;
    }

    string Onxxx_g1_33_0_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 다음 레벨 문파 기술 명칭을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            // The next level is read as the row with id keyValue + 1; when that row gives no name,
            // the CSG1_33__5 local string is shown instead.
            Name = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", (keyValue+1));
            if (string.IsNullOrEmpty(Name) == true)
            {
                Name = CSUtils.GetLocalString("CSG1_33__5");
            }
        }
        return Name;
    }

    string Onxxx_g1_33_0_2_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 다음 레벨 문파 기술 설명을 라벨에 표시
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        if (keyValue > 0)
        {
            // Unlike the name label, this has no fallback, so a missing next row leaves the
            // description empty.
            Name = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", (keyValue +1));
        }
        return Name;
    }

    string Onxxx_g1_33_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;

		
		Name = CSUtils.GetLocalString("CSG1_33__2");
        return Name;
    }

    string Onxxx_g1_33_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 다음 레벨업에 필요한 레벨 
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        if (keyValue > 0)
        {
            // The required guild level comes from the next row, keyValue + 1.
            long reqValue = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_LV_VALUE", (keyValue + 1));

            long haveValue = 0;

            // A zero or negative requirement is shown as 0; with no guild found, haveValue stays 0
            // and still meets it.
            if (reqValue <= 0)
            {
                reqValue =  0;
            }

            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            // Find_Guild can return null, which is checked; in that case haveValue stays 0.
            LanvoTra.PlayerData.Guild guildData = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(myGuildID);

            if (guildData != null)
            {
                haveValue = guildData.GetVarValue((long)GuildInfoIntType.GUILD_LEVEL);
            }

            sb.Append("[");
            // Example: reqValue 5 and guild level 3 gives "[D91C1CFF]", then CSG1_33__3, then
            // "5[-]"; level 5 or above selects the other code.
            if (haveValue >= reqValue)
            {
                sb.Append("63F20CFF");
            }
            else
            {
                sb.Append("D91C1CFF");
            }
            sb.Append("]");

            sb.Append(CSUtils.GetLocalString("CSG1_33__3"));
            sb.Append(reqValue);
            // "[-]" closes the colour tag opened above, so following text is not coloured.
            sb.Append("[-]");
        }

        return sb.ToString();
    }

    string Onxxx_g1_33_0_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
                                                               List<long> xxxPar)
    {
        // 다음 레벨업에 필요한 문파 공헌도 
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        if (keyValue > 0)
        {
            // Same pattern as the level label, but compared against the guild's CONTRIBUTION
            // value; for example, a requirement of 1200 against 1500 selects
            // COLOR_HEX_GREEN_BRIGHT.
            long reqValue = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_COST_VALUE", (keyValue+1));

            long haveValue = 0;

            if (reqValue <= 0)
            {
                reqValue =  0;
            }

            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            LanvoTra.PlayerData.Guild guildData = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(myGuildID);

            if (guildData != null)
            {
                haveValue = guildData.GetVarValue((long)GuildInfoIntType.CONTRIBUTION);
            }

            sb.Append("[");
            if (haveValue >= reqValue)
            {
                sb.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
            }
            else
            {
                sb.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
            }

            sb.Append("]");

            sb.Append(CSUtils.GetLocalString("CSG1_33__4"));
            sb.Append(reqValue);
            sb.Append("[-]");
        }

        return sb.ToString();
    }

    public void InitUI()
    {
        Camera uiCamera = null;

        if(uiCamera == null)
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        // lastEventPosition is in screen pixels, measured from the bottom-left.
        Vector2 pos = UICamera.lastEventPosition;

		Transform guideRootTransform = GetUIGameObject("g1_33_0_UI");
		Transform guideBGTransform = GetUIGameObject("g1_33_0_0_BG");

		UISprite guideBGSprite = guideBGTransform.GetComponent<UISprite>();

		// Half the background sprite's size, used to move the popup off the tap point.
		float halfWidth = (float)guideBGSprite.width / 2.0f;
		float halfHeight = (float)guideBGSprite.height / 2.0f;

		float offset = 15.0f;

		// The background's local y offset inside the root is included in every vertical
		// adjustment.
		float backgroundTopPosY = guideBGTransform.localPosition.y;

		// Converts to 0..1 viewport coordinates; for example, a tap at (1600, 300) on a 1920x1080
		// screen becomes about (0.833, 0.278).
		pos.x = Mathf.Clamp01(pos.x / Screen.width);
		pos.y = Mathf.Clamp01(pos.y / Screen.height);

		guideRootTransform.position = uiCamera.ViewportToWorldPoint(pos);

		// The popup is placed in world space and then read back as a local position, so the shifts
		// below are in UI units.
		pos = guideRootTransform.localPosition;

		// The popup is moved toward the centre: a point left of centre moves right by halfWidth +
		// 15, otherwise it moves left; for example, x 500 with halfWidth 200 becomes 285.
		if (pos.x < 0.0f)
		{
			pos.x += halfWidth + offset;
		}
		else
		{
			pos.x -= halfWidth + offset;
		}

		// The vertical shift works the same way, with backgroundTopPosY subtracted in both
		// branches.
		if (pos.y < 0.0f)
		{
			pos.y += halfHeight + offset - backgroundTopPosY;
		}
		else
		{
			pos.y -= halfHeight + offset + backgroundTopPosY;
		}

		// Rounds to whole numbers so the popup sits on integer local coordinates.
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);

		guideRootTransform.localPosition = pos;

		// 팝업 위치 보정.
		if (UIRoot.list.Count > 0)
		{
			// Half the UIRoot's active height is the vertical limit for the checks below.
			float mHalfTargetHeight = UIRoot.list[0].activeHeight / 2;
			float mHalfTargetWidth = UIRoot.list[0].manualWidth / 2;

			// Example: limit 360, pos.y 300, sprite height 200 and offset 0 give a top of 400, so
			// pos.y drops by 40 to 260.
			float tooltipTop = pos.y + guideBGSprite.height / 2 + backgroundTopPosY;

			if (tooltipTop > mHalfTargetHeight)
			{
				pos.y -= (tooltipTop - mHalfTargetHeight);
			}

			// The bottom edge is measured after any downward shift; if it falls below minus the
			// limit, the popup is pushed back up.
			float tooltipBottom = pos.y - guideBGSprite.height / 2 + backgroundTopPosY;

			if (tooltipBottom + mHalfTargetHeight <= 0)
			{
				pos.y += -(tooltipBottom + mHalfTargetHeight);
			}

			// This clamped position is applied only when a UIRoot exists.
			guideRootTransform.localPosition = pos;
		}
		
    }
}
