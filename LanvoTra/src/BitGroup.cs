/*
 * Draws a GUI group that clips and offsets its child controls, and manages those children. DoDraw
 * wraps DrawChildren between BeginGroup and EndGroup, using the control's Position, Content and
 * optional Style, and handles a pending focus request during that draw. UpdateSizePosition copies
 * the current Position into the layout fields, and DeleteGroupInChild unregisters and destroys the
 * child controls.
 */
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitGroup : BitContainerControl
{
    public override string GetTypeName()
    {
        return "Group";
    }

    public string Text
    {
        get { return this.Content.text; }
        set { this.Content.text = value; }
    }

    public Texture2D Image
    {
        get { return this.Content.image as Texture2D; }
        set { this.Content.image = value; }
    }

    /// <summary>
    /// Focus is requested after EndGroup and IsFocus is then cleared, so a single draw handles one
    /// request.
    /// </summary>
    public override void DoDraw()
    {
        if (IsFocus)
            GUI.SetNextControlName("thisgroup");

        if (this.Style != null)
            GUI.BeginGroup(this.Position, this.Content, Style);
        else
            GUI.BeginGroup(this.Position, this.Content);

        DrawChildren();

        GUI.EndGroup();

        if (IsFocus)
        {
            GUI.FocusControl("thisgroup");
            this.IsFocus = false;
        }
    }

    public override void Init()
    {
        if(!IsInit)
            base.Init();
    }

    public void UpdateSizePosition()
    {
        this.Location = new Point(Position.x, Position.y);
        this.Size = new Size(Position.width, Position.height);

        this.InitSize = this.OriginSize;
        this.InitLocation = this.OriginLocation;
    }

    public void DeleteGroupInChild()
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount and the child
        // indices stay stable while this loop runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            BitControl childControl = (BitControl)child.GetComponent(typeof(BitControl));

            if (childControl != null)
            {
                try
                {
                    ParentWindow.DeleteDictionaryControl(childControl);
                    Destroy(child.gameObject);
                }
                catch { }
            }
        }
    }
}
