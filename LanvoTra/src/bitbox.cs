/*
 * Draws a Unity IMGUI box whose text is held in the shared Content and decides where its image is
 * kept. On smartphones, or when the test smart UI flag is set, SetImage writes the style's normal
 * background; otherwise the base class stores the image. Init takes the starting image from the
 * style background unless that background is missing or its texture is named "box", falls back to
 * GetImage in that case, and then runs the base Init.
 */
using UnityEngine;

public class BitBox : BitControl
{
    public BitBox()
	{
    }

	public string Text
	{
		get
		{
			return Content.text;
		}
		set
		{
            Content.text = value;
		}
	}

	public override string GetTypeName()
	{
		return "Box";
	}

	public override void SetImage(Texture2D image)
	{
        if (GlobalConfig.IsSmartPhone() || GlobalConfig.Instance.IsTestSmartUI)
        {
            // With no style there is nowhere to store the image on this path, so the call does
            // nothing.
            if (Style != null)
            {
                Style.normal.background = image;
            }
        }
        else
        {
            base.SetImage(image);
        }
	}

    public override Texture2D GetImage()
    {
        if (Style != null && Style.normal.background != null && Style.normal.background.name != "box")
        {
            return Style.normal.background;
        }
        return base.GetImage();
    }

	public override void DoDraw()
	{
        if (Style != null)
        {
            // The style's font size is scaled only for this draw and restored right after, so the
            // stored size never compounds from frame to frame.
            int fontSize = 12;
            fontSize = GlobalConfig.GetFontSize(Style);
            GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(fontSize));

            GUI.Box(Position, Content, Style);

            GlobalConfig.SetFontSize(Style, fontSize);
        }
        else
        {
            GUI.Box(Position, Content);
        }
	}

	public override void Init()
	{
        bool bWeOnStyle = false;
        if (Style != null && Style.normal.background != null && Style.normal.background.name != "box")
        {
            bWeOnStyle = true;
        }
        if (bWeOnStyle)
        {
            this.InitialImage = Style.normal.background;
        }
        else
        {
            this.InitialImage = GetImage();
        }
        base.Init();
	}
}
