// Stands in for the Bitverse Unity GUI's BitWindow and BitForm: the window a control sits in, whether it is modal and its depth.
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitWindow : BitControl
{
    public WindowMode FormMode { get; set; }
    public WindowDepth WindowDepth { get; set; }

    public override string GetTypeName() { return "Window"; }
    public override void DoDraw() { }
}

public class BitForm : BitWindow
{
    /// <summary>Marks the current GUI event handled so the controls under this one ignore it.</summary>
    public static void UseEvent()
    {
        if (Event.current != null) Event.current.Use();
    }
}
