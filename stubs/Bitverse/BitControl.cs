// Stands in for the Bitverse Unity GUI's BitControl: a control's area, content and style, its state, init/draw/close hooks and hit tests.
using UnityEngine;
using Bitverse.Unity.Gui;

public abstract class BitControl : MonoBehaviour
{
    /// <summary>Offset of the outline/shadow copies drawn around the text.</summary>
    private const float EffectOffset = 1f;

    private static int s_lastId;

    protected bool _enabled = true;

    public Rect Position;
    public GUIContent Content = new GUIContent();
    public GUIStyle Style;
    public GUISkin Skin;
    /// <summary>The layer the control is drawn and hit-tested on inside its container.</summary>
    public GUIDepth DrawOrderInWindow = GUIDepth.Middle;

    public int ID { get; } = ++s_lastId;
    public BitControl Parent { get; set; }
    public BitWindow ParentWindow { get; set; }
    public bool IsInit { get; private set; }
    public bool Enabled { get { return _enabled; } set { _enabled = value; } }
    public bool Visible { get; set; } = true;
    public bool IsFocus { get; set; }
    /// <summary>False lets clicks pass through to the controls under this one.</summary>
    public bool IsClickDetecting { get; } = true;
    public Texture2D InitialImage { get; set; }
    /// <summary>1 once the control was disabled by an option that may enable it again.</summary>
    public int LastDisableOption { get; set; }

    /// <summary>Layout place and size, in the units the window was laid out in.</summary>
    public Point Location { get; set; }
    public Size Size { get; set; }
    public Point OriginLocation { get { return Location; } }
    public Size OriginSize { get { return Size; } }
    /// <summary>Where a resize starts over from.</summary>
    public Point InitLocation { get; set; }
    public Size InitSize { get; set; }

    /// <summary>The control's area in the screen's coordinates: its Position moved by every enclosing control's.</summary>
    public Rect CurViewPosition
    {
        get
        {
            Rect r = Position;
            Transform up = transform.parent;
            BitControl outer = up != null ? (BitControl)up.GetComponent(typeof(BitControl)) : null;
            if (outer != null)
            {
                Rect o = outer.CurViewPosition;
                r.x += o.x;
                r.y += o.y;
            }
            return r;
        }
    }

    public Rect LeftPosition { get { return Offset(-EffectOffset, 0f); } }
    public Rect RightPosition { get { return Offset(EffectOffset, 0f); } }
    public Rect UpPosition { get { return Offset(0f, -EffectOffset); } }
    public Rect DownPosition { get { return Offset(0f, EffectOffset); } }

    public event MouseEventHandler MouseOver;

    public abstract string GetTypeName();
    public abstract void DoDraw();

    public virtual void Init() { IsInit = true; }

    /// <summary>Hidden controls are not drawn.</summary>
    public void Draw()
    {
        if (Visible) DoDraw();
    }

    public virtual void OnResizeResolution() { }

    /// <summary>Called as the control's window closes.</summary>
    public virtual void OnClose() { }

    public virtual void SetImage(Texture2D image) { Content.image = image; }
    public virtual Texture2D GetImage() { return Content.image as Texture2D; }

    /// <summary>A plain control has no children; only its own state changes.</summary>
    public virtual void SetEnableChild(bool enable) { _enabled = enable; }

    /// <summary>A press at pos (screen coordinates) is taken by the control it falls on.</summary>
    public virtual bool OnClicked(Vector3 pos, ClickEventArgs e, ClickType clicktype) { return CurViewPosition.Contains(pos); }
    public virtual bool OnReleased(Vector3 pos, ClickEventArgs e, ClickType clicktype) { return CurViewPosition.Contains(pos); }
    public virtual bool OnCheckTouchDrag(Vector3 pos) { return CurViewPosition.Contains(pos); }

    private Rect Offset(float dx, float dy) { return new Rect(Position.x + dx, Position.y + dy, Position.width, Position.height); }
}
