// Stands in for the Bitverse Unity GUI's BitControl: a control's area, content and style, its init and draw hooks.
using UnityEngine;
using Bitverse.Unity.Gui;

public abstract class BitControl : MonoBehaviour
{
    /// <summary>Offset of the outline/shadow copies drawn around the text.</summary>
    private const float EffectOffset = 1f;

    protected bool _enabled = true;

    public Rect Position;
    public GUIContent Content = new GUIContent();
    public GUIStyle Style;

    public BitWindow ParentWindow { get; set; }
    public bool IsInit { get; private set; }
    public Texture2D InitialImage { get; set; }
    /// <summary>1 once the control was disabled by an option that may enable it again.</summary>
    public int LastDisableOption { get; set; }

    public Rect LeftPosition { get { return Offset(-EffectOffset, 0f); } }
    public Rect RightPosition { get { return Offset(EffectOffset, 0f); } }
    public Rect UpPosition { get { return Offset(0f, -EffectOffset); } }
    public Rect DownPosition { get { return Offset(0f, EffectOffset); } }

    public event MouseEventHandler MouseOver;

    public abstract string GetTypeName();
    public abstract void DoDraw();

    public virtual void Init() { IsInit = true; }

    public virtual void OnResizeResolution() { }

    public virtual void SetImage(Texture2D image) { Content.image = image; }
    public virtual Texture2D GetImage() { return Content.image as Texture2D; }

    /// <summary>A plain control has no children; only its own state changes.</summary>
    public virtual void SetEnableChild(bool enable) { _enabled = enable; }

    private Rect Offset(float dx, float dy) { return new Rect(Position.x + dx, Position.y + dy, Position.width, Position.height); }
}
