// Stands in for the Bitverse Unity GUI's BitWindow and BitForm: the window a control sits in (mode, depth, scale, value key) and the form that holds it.
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitWindow : BitContainerControl
{
    public WindowMode FormMode { get; set; }
    public WindowDepth WindowDepth { get; set; }

    /// <summary>The window's own scale, folded into its containers' scales.</summary>
    public float XWindowScale { get; } = 1f;
    public float YWindowScale { get; } = 1f;

    /// <summary>The value the window's '@' placeholders are filled from.</summary>
    public long VarkeyValue { get; }

    /// <summary>A static window stays where it is put; the place it started from is kept.</summary>
    public bool IsStatic { get; set; }
    public Point StaticInitLocation { get; set; }

    public override string GetTypeName() { return "Window"; }
    public override void DoDraw() { }

    public void SetFocus() { IsFocus = true; }

    /// <summary>The open and close sounds; the stand-in plays none.</summary>
    public void PlayAudioOnCreate() { }
    public void PlayAudioOnDestroy() { }
}

public class BitForm : BitWindow
{
    public GUIDepth FormDepth { get; set; }
    /// <summary>Set once the GUI manager has let the form go.</summary>
    public bool IsOutGUIManager { get; set; }

    /// <summary>The window under the form's root.</summary>
    public BitWindow SingleWindow
    {
        get
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                BitWindow window = (BitWindow)transform.GetChild(i).GetComponent(typeof(BitWindow));
                if (window != null) return window;
            }
            return null;
        }
    }

    public void OnDrawFormGUI()
    {
        BitWindow window = SingleWindow;
        if (window != null) window.Draw();
    }

    /// <summary>Marks the current GUI event handled so the controls under this one ignore it.</summary>
    public static void UseEvent()
    {
        if (Event.current != null) Event.current.Use();
    }
}
