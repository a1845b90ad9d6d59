/*
 * Draws a label with text and an image in one of two modes. In plain mode, DoDraw scales the
 * style's font size to the screen and may draw offset copies in EffectColor for an outline or drop
 * shadow. It then restores the style. In fancy mode, the text is handed to a FormattedLabel with a
 * markup prefix that Init builds from the style's font, size and colour. That label is rebuilt
 * when Text changes and laid out again when IsUpdated_FancyText is set. A looping iTween can cycle
 * the text colour through TextAniColor.
 */
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitLabel : BitControl {
    public enum TextEffect
    {
        Normal = 0,
        Border =1,
        Shadow =2,
        Fancy = 3
    }

    [SerializeField]
    bool IsTextTwinkle = false;
    [SerializeField]
    Color[] TextAniColor;
    [SerializeField]
    float TextAniSwitchingTime = 0.4f;
    int textColorIndex = 0;

    /// <summary>
    /// Only the Text setter in fancy mode uses this value. Once the text exceeds _maxStringLength,
    /// the search for a newline to cut at starts at this index.
    /// </summary>
    private  int _preFixStringLength = 200;
    private int _maxStringLength = 3000;

    [SerializeField]
    private bool _isOnlyString = false;

    [SerializeField]
    private TextEffect _textEffect = TextEffect.Border;

    /// <summary>
    /// The default is half-transparent black, used for the outline and shadow copies.
    /// </summary>
    public Color EffectColor = new Color(0, 0, 0, 0.5f);
 

    public override string GetTypeName()
    {
        return "Label";
    }

    public Texture2D Image
    {
        get { return Content.image as Texture2D; }
        set { Content.image = value; }
    }

    public int PreFixStringLength
    {
        set { _preFixStringLength = value; }
        get { return _preFixStringLength; }
    }

    public int MaxStringLength
    {
        set { _maxStringLength = value; }
        get { return _maxStringLength; }
    }

    public bool IsOnlyString
    {
        set { _isOnlyString = value; }
        get { return _isOnlyString; }
    }

    public TextEffect textEffectType
    {
        get { return _textEffect; }
        set { _textEffect = value; }
    }

    [SerializeField]
    private bool _isUsingFancy;
    private string labelFont;

    /// <summary>
    /// Text, SetScrollBottom and OnResizeResolution set this flag. DoDraw clears it after it
    /// redraws the FormattedLabel with a fresh layout.
    /// </summary>
    private bool IsUpdated_FancyText ;

    FormattedLabel _formattedLabelText;
    
    public bool IsUsingFancy
    {
        get { return _isUsingFancy; }
        set {
            _isUsingFancy = value ;
           
        }
    }

    public override void OnResizeResolution()
    {
        this.IsUpdated_FancyText = true;
    }

    /// <summary>
    /// This has an effect only in fancy mode and only once a FormattedLabel exists. The next draw
    /// then lays the text out again, pinned to the bottom.
    /// </summary>
    public void SetScrollBottom()
    {
        if (IsUsingFancy)
        {
            if (_formattedLabelText != null)
            {
                _formattedLabelText.SetScrollBottom = true;
                this.IsUpdated_FancyText = true;
            }
        }
    }

    public string Text
    {
        get { return Content.text; }
        set
        {
            Content.text = value;
            if (IsUsingFancy)
            {

                // Example with the defaults 3000 and 200: a 3500-character text whose first
                // newline at or after index 200 sits at 250 keeps characters 251 to 3499, which is
                // 3249 in all. The cut happens once per set, so the result can still exceed
                // MaxStringLength. Nothing is cut when no newline follows the prefix length.
                if (Content.text != null && Content.text.Length > MaxStringLength && Content.text.Length > PreFixStringLength)
                {
                    string prefix = "\n";
                      int indexValue = Content.text.IndexOf(prefix, PreFixStringLength);
                    if (indexValue != -1)
                    {
                        string tempText = Content.text.Substring(indexValue + 1, Content.text.Length - indexValue - 1);
                        Content.text = tempText;

                       
                    }

                }
            }

            
            // An existing FormattedLabel is rebuilt with the new text and its old scroll position,
            // and it keeps following the bottom if it already did. When none exists yet, DoDraw
            // creates it later.
            if (IsUsingFancy && _formattedLabelText != null)
            {
                bool tempIsScrollBottom = false;

                tempIsScrollBottom = _formattedLabelText.IsScrollBottom;

                    _formattedLabelText = new FormattedLabel(this, labelFont + Text,
                     _textEffect,_formattedLabelText.ScrollPosition);
                    if (tempIsScrollBottom == true)
                    {
                        _formattedLabelText.SetScrollBottom = true;

                    }
                    else
                    {
                        _formattedLabelText.SetScrollBottom = false;
                    }
                
                
            }
            
            this.IsUpdated_FancyText = true;
        }   
    }

    public override void DoDraw()
    {
        if (this.Style != null)
        {
            
            // Fancy mode returns inside this branch, so the effect and font-scaling code below
            // never runs for it.
            if ( IsUsingFancy)
            {
                if (IsUpdated_FancyText)
                {
                    
                    bool isScrollBottom = false;
                    if (_formattedLabelText != null)
                    {
                        isScrollBottom = _formattedLabelText.IsScrollBottom;
                        if (isScrollBottom == false)
                        {
                            _formattedLabelText.IsScrollBottom = false;
                        }
                    }
                    else
                    {
                        // On first creation, the label starts at scroll position zero but is drawn
                        // pinned to the bottom.
                        _formattedLabelText = new FormattedLabel(this, labelFont + Text, _textEffect, Vector2.zero);
                        isScrollBottom = true;
                    }
                   
                    IsUpdated_FancyText = false;

                    // True is passed only on the draw right after an update. Later draws pass
                    // false together with the label's own scroll state.
                    _formattedLabelText.draw(true, isScrollBottom, _formattedLabelText.ScrollPosition);
                    
                }
                else if(_formattedLabelText != null)
                {
                    _formattedLabelText.draw(false, _formattedLabelText.IsScrollBottom, _formattedLabelText.ScrollPosition);
                }

                return;

            }

            int prevFontSize = 12;
            prevFontSize = GlobalConfig.GetFontSize(Style);

            // The font size is replaced by the value MainScreenController derives from it, then
            // restored after drawing. Because of this, the stored size never picks up repeated
            // scaling.
            GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(prevFontSize));

            // Border draws four copies (left, right, up, down) and Shadow draws two (right, down),
            // all in EffectColor and before the real text. Fancy falls through to the plain
            // branch. The background is drawn only with the first copy, set to null for the rest
            // and restored after the main label.
            if (_textEffect == TextEffect.Border || _textEffect == TextEffect.Shadow)
            {
                Color tempColor = Style.normal.textColor;
                Texture2D tempTexture2D = Style.normal.background;

                Style.normal.textColor = EffectColor;



                if (_textEffect == TextEffect.Border)
                {
                    //left
                    GUI.Label(this.LeftPosition, this.Content, this.Style);
                    Style.normal.background = null;
                }

                //right
                GUI.Label(this.RightPosition, this.Content, this.Style);
                Style.normal.background = null;

                if (_textEffect == TextEffect.Border)
                {
                    //up
                    GUI.Label(this.UpPosition, this.Content, this.Style);
                }
                //down
                GUI.Label(this.DownPosition, this.Content, this.Style);


                Style.normal.textColor = tempColor;

                GUI.Label(this.Position, this.Content, this.Style);
                Style.normal.background = tempTexture2D;

            }
            else
            {
                GUI.Label(this.Position, this.Content, this.Style);
            }
            GlobalConfig.SetFontSize(Style, prevFontSize);    
        }
        else
        {
            GUI.Label(this.Position, this.Content);
        }
    }

    public void SetText(string ntext)
    {
        this.Text = ntext;
    }

    public override void Init()
    {
        if(IsInit)
            return;

        this.InitialImage = this.Image;

        if (this.IsTextTwinkle)
        {
            StartTextAni(0.0f, this.TextAniSwitchingTime);
        }

        base.Init();

        if (Style.font != null)
        {
            // This markup prefix is placed before the text in fancy mode. If the style has no
            // font, it stays null, and C# string concatenation then adds nothing for it.
            labelFont = "{F " + Style.font.name + "}{FS " + GlobalConfig.GetFontSize(Style).ToString() + "}{C " + HexUtil.ColorToHex(Style.normal.textColor) + "}";
        }
    }


    public void MakeTextAni(Color a, Color b, Color c, Color d)
    {
        TextAniColor = new Color[4];
        TextAniColor[0] = a;
        TextAniColor[1] = b;
        TextAniColor[2] = c;
        TextAniColor[3] = d;

    }

    public void StartTextAni()
    {
        this.IsTextTwinkle = true;
        StartTextAni(0.0f, this.TextAniSwitchingTime);
        
    }
    /// <summary>
    /// This tweens a placeholder value from 1 to 2 in a loop. OnUpdateValue does nothing. The
    /// colour changes in OnCompleteValue, which is registered as the oncomplete callback with
    /// myindex as its parameter.
    /// </summary>
    public void StartTextAni(float delay, float ptime)
    {

        float myindex = 5f;

        iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from",1,
                        "to",2,
                        "delay",delay,
                        "time", ptime,
                        "looptype", "loop",
                        "onupdate", "OnUpdateValue",
                        "oncomplete", "OnCompleteValue",
                        "oncompleteparams", myindex
        ));

    }

    public void OnUpdateValue(float curvalue)
    {

    }

    /// <summary>
    /// Advances the colour index in a cycle: with four colours it goes 0, 1, 2, 3, 0. The colour is
    /// written into Style, so it lasts until something changes it again.
    /// </summary>
    public void OnCompleteValue(float curvalue)
    {
        int count = TextAniColor.GetLength(0);
        if (count <= 0)
            return;

        if (this.textColorIndex < count - 1)
        {
            this.textColorIndex++;
        }
        else
        {
            this.textColorIndex= 0;
        }

        if (Style != null)
        {
            Style.normal.textColor = TextAniColor[this.textColorIndex];
        }
    }

    /// <summary>
    /// Stops every iTween on this GameObject, not only the colour loop. The colour is reset to the
    /// first entry only when there are at least two colours.
    /// </summary>
    public void StopTextAni()
    {
        this.IsTextTwinkle = false;
        if (this.gameObject != null)
        {
            iTween.Stop(this.gameObject);

            if (Style != null)
            {
                if (TextAniColor.GetLength(0) > 1)
                    Style.normal.textColor = TextAniColor[0];
            }
        }
    }

    /// <summary>
    /// Passing true only sets the flag and does not start the tween; Init or StartTextAni does
    /// that.
    /// </summary>
    public void TextTwinkleSwitch(bool flag)
    {

        this.IsTextTwinkle = flag;
        if(flag == false)
        {
            iTween.Stop(this.gameObject);

            if (TextAniColor.GetLength(0) > 1)
                Style.normal.textColor = TextAniColor[0];
        }

    }


}
