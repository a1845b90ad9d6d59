/*
 * An IMGUI button that can draw a text effect beneath itself, raises ButtonClick when pressed
 * inside a modeless or bottom-depth window, and plays one-shot sounds on click and hover. Init
 * attaches the two audio handlers to ButtonClick and MouseOver and records the starting image.
 * Each handled click sets JustBeforeClicked, which makes the next hover callback play nothing and
 * clear the flag. AutoEnableOption pairs with LastDisableOption so that enabling through it takes
 * effect only after it has disabled the control.
 */
using System;
using UnityEngine;
using Bitverse.Unity.Gui;
using LanvoTra;

public class BitButton : BitControl
{
    [SerializeField]
    private SortType _gridsorttype = SortType.Normal;

    [SerializeField]
    private bool _isGridTitle;

    [SerializeField]
    private int _gridIndex = 0;

    [SerializeField]
    private float _autoDisableTime = 0;

    public AudioClip ClickAudioClip;

    public AudioClip HoverAudioClip;

    protected bool JustBeforeClicked;

    [SerializeField]
    private BitLabel.TextEffect textEffect = BitLabel.TextEffect.Shadow;

    [SerializeField]
    private Color EffectColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);

    public BitButton()
	{
	}

	public event ClickEventHandler ButtonClick;

	public override string GetTypeName()
	{
		return "Button";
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

	public Texture2D Image
	{
		get
		{
			return Content.image as Texture2D;
		}
		set
		{
			Content.image = value;
		}
	}

    public SortType GridSortType
	{
		get
		{
			return _gridsorttype;
		}
		set
		{
            _gridsorttype = value;
		}
	}

    public bool IsGridTitle
    {
        get
        {
            return _isGridTitle;
        }
        set
        {
            _isGridTitle = value;
        }
    }

    public int GridIndex
	{
		get
		{
			return _gridIndex;
		}
		set
		{
            _gridIndex = value;
		}
	}

    public float AutoDisableTime
	{
		get
		{
			return _autoDisableTime;
        }
        set
        {
            _autoDisableTime = value;
        }
    }

	public override void Init()
	{
		// The guard keeps the audio handlers from being subscribed twice, which would play every
		// sound twice.
		if (IsInit)
			return;

        this.ButtonClick += new ClickEventHandler(PlayClickAudio);
        this.MouseOver += new MouseEventHandler(PlayHoverAudio);
        // The content image is captured before base.Init, so InitialImage holds whatever image the
        // button had at setup.
        this.InitialImage = Image;

        base.Init();
	}

    private string _strPar1;
    public string StrPar1
    {
        get
        {
            return _strPar1;
        }
        set
        {
            _strPar1 = value;
        }
    }

    private long _intPar1;
    public long IntPar1
    {
        get
        {
            return _intPar1;
        }
        set
        {
            _intPar1 = value;
        }
    }

    private long _intPar2;
    public long IntPar2
    {
        get
        {
            return _intPar2;
        }
        set
        {
            _intPar2 = value;
        }
    }

    /// disable한 상태는 유지하고 일부 기능의 disable후 해제하는 기능
    public bool AutoEnableOption
    {
        get
        {
            return _enabled;
        }
        set
        {
            // Disabling always reaches the children and this control and sets LastDisableOption to
            // 1; enabling is ignored unless LastDisableOption is 1.
            if (value == false)
            {
                SetEnableChild(value);
                _enabled = value;
                LastDisableOption = 1;
            }
            else
            {
                if (LastDisableOption == 1)
                {
                    SetEnableChild(value);
                    _enabled = value;
                }
            }
        }
    }

	public override void DoDraw()
	{
        GUIStyle style = Style;
        if (style != null)
        {
            int fontSize = 12;
            fontSize = GlobalConfig.GetFontSize(Style);
            // The font size is scaled for this frame only and restored at the end of the method.
            GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(fontSize));

            // The text color and background are saved because the effect passes below change them
            // and must put them back.
            Color dummyColor = Style.normal.textColor;
            Texture2D dummyTexture = Style.normal.background;

            // With Border, the image is drawn at Position, the text at LeftPosition, then the full
            // content at RightPosition, UpPosition and DownPosition. With any other non-Normal
            // effect, the image is drawn at Position, the text at RightPosition, then the content
            // at DownPosition. Every copy uses EffectColor, and the real button is drawn over them
            // afterwards.
            if (textEffect != BitLabel.TextEffect.Normal)
            {
                Style.normal.textColor = EffectColor;

                if (textEffect == BitLabel.TextEffect.Border)
                {
                    GUI.Label(Position, Content.image, Style);
                    // The background is cleared after the image label so the offset text copies do
                    // not repeat the background.
                    Style.normal.background = null;
                    GUI.Label(LeftPosition, Content.text, Style);
                }

                if (textEffect == BitLabel.TextEffect.Border)
                {
                    GUI.Label(RightPosition, Content, Style);
                }
                else
                {
                    GUI.Label(Position, Content.image, Style);
                    Style.normal.background = null;
                    GUI.Label(RightPosition, Content.text, Style);
                }

                if (textEffect == BitLabel.TextEffect.Border)
                {
                    GUI.Label(UpPosition, Content, Style);
                }
                GUI.Label(DownPosition, Content, Style);

                Style.normal.textColor = dummyColor;
            }

            if (GUI.Button(Position, Content, style))
            {
                // Only the left mouse button is handled when a style is set; the style-less branch
                // below accepts any button.
                if (Event.current.button == 0)
                {
                    // The background is restored before the event fires, so handlers see the
                    // original style.
                    Style.normal.background = dummyTexture;

                    if (Event.current != null)
                    {
                        // Clicks in other windows still set JustBeforeClicked and consume the
                        // event; they just do not raise ButtonClick.
                        if (ParentWindow.FormMode == WindowMode.Modeless || ParentWindow.WindowDepth == WindowDepth.Bottom)
                        {
                            this.ButtonClick(this, new ClickEventArgs((MouseButton)Event.current.button));
                        }
                        JustBeforeClicked = true;
                        BitForm.UseEvent();
                    }
                }
            }
            // The background is also restored when there was no click, because the effect passes
            // may have cleared it.
            Style.normal.background = dummyTexture;

            GlobalConfig.SetFontSize(Style, fontSize);
        }
        else if (GUI.Button(Position, Content))
        {
            if (Event.current != null)
            {
                if (ParentWindow.FormMode == WindowMode.Modeless || ParentWindow.WindowDepth == WindowDepth.Bottom)
                {
                    this.ButtonClick(this, new ClickEventArgs((MouseButton)Event.current.button));
                }
                JustBeforeClicked = true;
                BitForm.UseEvent();
            }
        }
	}

	//mouse click하면 ClickAudioClip load
	protected void PlayClickAudio(BitControl source, ClickEventArgs e)
	{
		if (ClickAudioClip != null)
		{
			// Each click creates a temporary GameObject at the origin with its own AudioSource,
			// which is destroyed once the clip's length in seconds has passed.
			GameObject oneShotAudio = new GameObject("One shot audio");
			oneShotAudio.transform.position = Vector3.zero;
			AudioSource source2 = (AudioSource)oneShotAudio.AddComponent(typeof(AudioSource));
			source2.clip = ClickAudioClip;
			source2.Play();
			UnityEngine.Object.Destroy(oneShotAudio, ClickAudioClip.length);
		}
    }
    //mouse over하면 HoverAudioClip load
    protected void PlayHoverAudio(BitControl source, ClickEventArgs e)
    {
        // The first hover callback after a click clears the flag and plays nothing.
        if (!JustBeforeClicked)
        {
            if (HoverAudioClip != null)
            {
                GameObject oneShotAudio = new GameObject("One shot audio");
                oneShotAudio.transform.position = Vector3.zero;
                // The source comes from CSSoundController and may be null; the temporary object is
                // still destroyed after the clip length.
                AudioSource source2 = CSSoundController.Instance.AddAudioSource(oneShotAudio);

                if (source2 != null)
                {
                    source2.clip = HoverAudioClip;
                    source2.Play();
                }
                UnityEngine.Object.Destroy(oneShotAudio, HoverAudioClip.length);
            }
        }
        else
        {
            JustBeforeClicked = false;
        }
    }
}
