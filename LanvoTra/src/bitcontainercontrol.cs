/*
 * Base for GUI controls that keep their child controls as children of their transform. AddControl
 * and AddContainderControl parent the new GameObject, hand over the ParentWindow and register the
 * control by ID in that window's dictionary; the lookup and delete methods walk the transform tree
 * and read or update that dictionary. DrawChildren paints children in four depth passes from
 * Bottom to MostTop, inside an optional scroll view. Clicked, Released and CheckTouchDrag run the
 * other way: nested containers first, then MostTop down to Bottom, stopping at the first child
 * that takes the point. The scale getters multiply the local factors by the parent window's scale
 * when a window is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Bitverse.Unity.Gui;

public abstract class BitContainerControl : BitControl
{
    public int HScrollBarStartPosition = 10;

    public BitContainerControl()
	{
        _controDictionary = new Dictionary<string, BitControl>();
	}

    /// <summary>
    /// Maps each registered control's ID string to that control. AddControl and the delete methods
    /// use the ParentWindow's instance, and the named GetControlByType returns only controls found
    /// there.
    /// </summary>
    protected Dictionary<string, BitControl> _controDictionary;

    private float _xcurrentScale = 1.0f;

    /// <summary>
    /// The getter combines the local factor with the window's: a local 1.0 in a window whose
    /// XWindowScale is 0.8 gives 0.8. The setter stores only the local factor.
    /// </summary>
    public float XCurrentScale
    {
        get
        {
            if (ParentWindow == null)
            {
                return _xcurrentScale;
            }
            else
            {
                return _xcurrentScale * ParentWindow.XWindowScale;
            }
        }
        set
        {
            _xcurrentScale = value;
        }
    }

    private float _ycurrentScale = 1.0f;

    public float YCurrentScale
    {
        get
        {
            if (ParentWindow == null)
            {
                return _ycurrentScale;
            }
            else
            {
                return _ycurrentScale * ParentWindow.YWindowScale;
            }
        }
        set
        {
            _ycurrentScale = value;
        }
    }

    private Vector2 _scrollPosition = Vector2.zero;
    public virtual Vector2 ScrollPosition
    {
        get
        {
            return _scrollPosition;
        }
        set
        {
            _scrollPosition = value;
        }
    }

    private bool _isScrollView;
    public bool IsScrollView
    {
        get
        {
            return _isScrollView;
        }
        set
        {
            _isScrollView = value;
        }
    }

    private Rect _realTotalView;
    public Rect RealTotalView
    {
        get
        {
            float setXInRect;
            float setYInRect;
            // The stored width and height are converted through MainScreenController into a screen
            // size; x and y are always returned as 0.
            MainScreenController.Instance.GetSize(_realTotalView.width, _realTotalView.height, out setXInRect, out setYInRect);
            return new Rect(0.0f, 0.0f, setXInRect, setYInRect);
        }
        set
        {
            _realTotalView = value;
        }
    }

    public void AddContainderControl(GameObject o, BitContainerControl c, string controlName)
    {
        // The caller has already created the GameObject and its container component; this only
        // attaches them under this control.
        o.transform.parent = transform;
        c.Parent = this;
        c.ParentWindow = this.ParentWindow;
        // The null-window log is written only when CSUtils.IsDebug() is true.
        if (ParentWindow == null && CSUtils.IsDebug())
        {
            Debug.Log("ParentWindow is null, controllName : " + controlName);
        }
        o.name = controlName;
        this.ParentWindow.AddDictionaryControl(c);
        // Containers are wired through AddEventHandlerExceptButton with the window, while plain
        // controls added by AddControl go through AddEventHanderOnControl.
        SMGUIManager.GUIManager.Instance.AddEventHandlerExceptButton(this.ParentWindow, c);
    }

    public BitControl AddControl(Type controlType, string controlName)
    {
        GameObject newGui = new GameObject();
        // controlType must derive from BitControl; otherwise the cast throws InvalidCastException
        // after the GameObject has already been created.
        BitControl newControl = (BitControl)newGui.AddComponent(controlType);
        newGui.transform.parent = transform;
        newControl.Parent = this;
        newControl.ParentWindow = this.ParentWindow;
        if (ParentWindow == null && CSUtils.IsDebug())
        {
            Debug.Log("ParentWindow is null, controllName : " + controlName);
        }
        newGui.name = controlName;
        
        this.ParentWindow.AddDictionaryControl(newControl);

        SMGUIManager.GUIManager.Instance.AddEventHanderOnControl(newControl);

        return newControl;
    }

    /// <summary>
    /// Scrolling any container gives focus to its window.
    /// </summary>
    public virtual void Scrolled()
    {
        ParentWindow.SetFocus();
    }

    protected virtual void DrawChildren()
    {
        // Children are positioned relative to this control, so the viewport starts at 0,0 and
        // takes this control's size.
        Rect setPosition = new Rect(0.0f, 0.0f, this.Position.width, this.Position.height);
        Rect curTotal = RealTotalView;
        curTotal.x = setPosition.x;
        curTotal.y = setPosition.y;

        // A zero content width means no content size was set, so the content area equals the
        // viewport.
        if (curTotal.width == 0.0f)
        {
            curTotal = setPosition;
        }
	
	//vertical scrollbar
        if (RealTotalView.height >= setPosition.height)
        {
            curTotal.width -= 20.0f;
        }

        // BeginScrollView returns the scroll offset after user input, which is stored back. It is
        // paired with EndScrollView at the end under the same flag.
        if (IsScrollView == true)
        {
            ScrollPosition = GUI.BeginScrollView(setPosition, ScrollPosition, curTotal, false, false);
        }

        // Each later pass draws over the earlier ones, so MostTop children appear on top; within
        // one depth, transform child order decides.
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null && element.DrawOrderInWindow == GUIDepth.Bottom)
            {
                DrawChildInRect(element ,ScrollPosition);
            }
        }

        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null && element.DrawOrderInWindow == GUIDepth.Middle)
            {
                DrawChildInRect(element, ScrollPosition);
            }
        }

        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null && element.DrawOrderInWindow == GUIDepth.Top)
            {
                DrawChildInRect(element, ScrollPosition);
            }
        }

        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null && element.DrawOrderInWindow == GUIDepth.MostTop)
            {
                DrawChildInRect(element, ScrollPosition);
            }
        }

        if (IsScrollView == true)
        {
            GUI.EndScrollView();
        }
    }

    private float beforedir = 1f;

	/// <summary>
	/// Inside a scroll view, only children whose vertical span overlaps the visible band from
	/// scroll.y to scroll.y plus this control's height are drawn. With scroll.y 100 and height 200,
	/// a child at Y 50 with height 40 ends at 90 and is skipped, a child at Y 250 is drawn, and a
	/// child at Y 310 is skipped. Horizontal position is not checked.
	/// </summary>
	private void DrawChildInRect(BitControl c, Vector2 scrollPosition)
	{
        if (IsScrollView == false)
        {
            c.Draw();
        }
        else if (c.Location.Y + c.Size.Height >= scrollPosition.y)
        {
            if (c.Location.Y <= scrollPosition.y + this.Position.height)
            {
                c.Draw();
            }
        }
	}

    /// <summary>
    /// Searches direct children only and returns the first whose GameObject name matches; the
    /// dictionary is not consulted.
    /// </summary>
    public BitControl GetControlByTypeOfContainer(Type typeName, string name)
    {
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeName);
            if (element != null)
            {
                if (element.name == name)
                {
                    return element;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Depth-first: each child is tested, then its whole subtree, before the next sibling. A null
	/// name matches any name. A matching control counts only if the window's dictionary holds its
	/// ID; otherwise the search goes on.
	/// </summary>
	public virtual BitControl GetControlByType(Type typeName, string name)
	{
		for (int i = 0 , im = this.transform.transform.childCount ; i < im ; i ++)
		{
			Transform trans = this.transform.transform.GetChild(i);
			BitControl element = (BitControl)trans.GetComponent(typeName);
			if(element != null)
            {
                if(element.name == name || name == null)
                {
                    if (ParentWindow._controDictionary.ContainsKey(element.ID.ToString()) == true)
                    {
                        return element;
                    }
                }
			}

			BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
			
			if (container != null)
			{
				BitControl childOfContainer = container.GetControlByType(typeName, name);
				if (childOfContainer != null)
					return childOfContainer;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first control of the type anywhere in the subtree, with no name or dictionary
	/// check.
	/// </summary>
	public virtual BitControl GetControlByType(Type typeName)
	{
		for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			BitControl element = (BitControl)trans.GetComponent(typeName);
			if (element != null)
			{
				return element;
			}

			BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
			if (container != null)
			{
				BitControl childOfContainer = container.GetControlByType(typeName);
				if (childOfContainer != null)
					return childOfContainer;
			}

		}
		return null;
	}

    /// <summary>
    /// Only direct children are notified here; nested containers pass the call further down through
    /// this same override.
    /// </summary>
    public override void OnResizeResolution()
    {
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null)
            {
                element.OnResizeResolution();
            }
        }
    }

	/// <summary>
	/// Results follow depth-first order, and a container that matches the type comes before its own
	/// descendants.
	/// </summary>
	public virtual List<BitControl> GetControlByTypes(Type typeName)
	{
		List<BitControl> result = new List<BitControl>();
		for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			BitControl element = (BitControl)trans.GetComponent(typeName);
			if (element != null)
			{
				result.Add(element);
			}

			BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
			
			if (container != null)
			{
				List<BitControl> childOfContainer = container.GetControlByTypes(typeName);
				for (int j = 0, jm = childOfContainer.Count; j < jm; ++j)
				{
					result.Add(childOfContainer[j]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Removes only the first match, searched depth-first, and unregisters it from the window
	/// dictionary. Unity's Destroy takes effect at the end of the frame, so the object stays in the
	/// hierarchy until then.
	/// </summary>
	public virtual bool DeleteChild(Type typeName, string name)
	{
		for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			
			BitControl element = (BitControl)trans.GetComponent(typeName);
            if (element != null)
            {
                if (element.name == name || name == null)
                {
                    this.ParentWindow.DeleteDictionaryControl(element);
                    UnityEngine.Object.Destroy(trans.gameObject);
                    return true;
                }
            }
			
			BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
			if (container != null)
			{
				if (container.DeleteChild(typeName, name) == true)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same as the named overload but matches on type alone; true is returned after a single
	/// deletion.
	/// </summary>
	public virtual bool DeleteChild(Type typeName)
	{
		for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			
			BitControl element = (BitControl)trans.GetComponent(typeName);
			if(element != null)
			{
                UnityEngine.Object.Destroy(trans.gameObject);
                this.ParentWindow.DeleteDictionaryControl(element);
				return true;
			}

			BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
			if (container != null)
			{
				if (container.DeleteChild(typeName) == true)
				{
					return true;
				}
			}
		}
		return false;
	}

    /// <summary>
    /// Returns true for the first enabled, visible child at the given depth whose OnReleased
    /// handles the point.
    /// </summary>
    private bool ReleasedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        bool result = false;
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));

            if (element != null && element.DrawOrderInWindow == depth && element.Enabled == true && element.Visible == true && element.OnReleased(pos, e, clicktype) == true)
            {
                result = true;
                return result;
            }
        }
        return result;
    }

    public bool Released(Vector3 pos, ClickEventArgs e, ClickType clicktype)
    {
        bool result = false;
        // Points outside this container's view are rejected before any child is asked.
        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
            {
                Transform trans = this.transform.transform.GetChild(i);                
                BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));

                // Nested enabled and visible containers get the point first. The Equals check
                // keeps this container from recursing into itself.
                if (container != null && container.Equals(this) == false)
                {
                    if (container.Enabled == true && container.Visible == true && container.Released(pos, e, clicktype) == true)
                    {
                        result = true;                        
                        return result;
                    }
                }
            }            

            // Depths are tried from MostTop down to Bottom, the reverse of drawing, so the control
            // drawn on top receives the release.
            result = ReleasedByDepth(pos, e, GUIDepth.MostTop, clicktype);
            if (result == true)
                return true;

            result = ReleasedByDepth(pos, e, GUIDepth.Top, clicktype);
            if (result == true)
                return true;

            result = ReleasedByDepth(pos, e, GUIDepth.Middle, clicktype);
            if (result == true)
                return true;

            result = ReleasedByDepth(pos, e, GUIDepth.Bottom, clicktype);
        }
        return result;        
    }

    bool ClickedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        bool result = false;
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));

            // Unlike release, a click also requires IsClickDetecting on the child.
            if (element != null && element.DrawOrderInWindow == depth && element.Enabled == true && element.Visible == true && element.IsClickDetecting == true && element.OnClicked(pos, e, clicktype) == true)
            {
                result = true;
                return result;
            }
        }
        return result;
    }
    public bool Clicked(Vector3 pos, ClickEventArgs e, ClickType clicktype)
	{
        bool result = false;
        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
            {
                Transform trans = this.transform.transform.GetChild(i);

                BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
                
                if (container != null && container.Equals(this) == false)
                {
                    if (container.Enabled == true && container.Visible == true && container.Clicked(pos, e, clicktype) == true)
                    {
                        result = true;
                        return result;
                    }
                }
            }

            result = ClickedByDepth(pos, e, GUIDepth.MostTop, clicktype);
            if (result == true)
                return true;

            // result is false at each of these points, so the OR leaves the outcome to each
            // depth's own check.
            result = result | ClickedByDepth(pos, e, GUIDepth.Top, clicktype);
            if (result == true)
                return true;

            result = result | ClickedByDepth(pos, e, GUIDepth.Middle, clicktype);
            if (result == true)
                return true;

            result = result | ClickedByDepth(pos, e, GUIDepth.Bottom, clicktype);
        }
		return result;
	}

	/// <summary>
	/// Returns the control that accepts the drag instead of a bool. Nested containers are asked
	/// regardless of their Enabled or Visible state, and depths follow the same MostTop-to-Bottom
	/// order.
	/// </summary>
	public BitControl CheckTouchDrag(Vector3 pos, ClickType clicktype)
    {

		BitControl result = null;
        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
            {
                Transform trans = this.transform.transform.GetChild(i);
                BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));

                if (container != null && container.Equals(this) == false)
                {
                    result = container.CheckTouchDrag(pos, clicktype);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
			
			result = CheckTouchDragByDepth(pos, GUIDepth.MostTop);
			if (result != null)
				return result;
			
			result = CheckTouchDragByDepth(pos, GUIDepth.Top);
			if (result != null)
				return result;
			
			result = CheckTouchDragByDepth(pos, GUIDepth.Middle);
			if (result != null)
				return result;
			
			result = CheckTouchDragByDepth(pos, GUIDepth.Bottom);
		}
		return result;
	}
	
	private BitControl CheckTouchDragByDepth(Vector3 pos, GUIDepth depth)
	{
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
			
			// A child must be enabled and visible, and its OnCheckTouchDrag must accept the point.
			if (element != null && element.DrawOrderInWindow == depth && element.Enabled == true && element.Visible == true && element.OnCheckTouchDrag(pos) == true)
			{
				return element;
			}
		}
		return null;
	}
	
    /// <summary>
    /// Only direct children are set here. A child that is a container is assigned twice, first
    /// through the BitControl lookup and then through the container lookup.
    /// </summary>
    public override void SetEnableChild(bool flag)
    {
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
        {
            Transform trans = this.transform.transform.GetChild(i);
            BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
            if (element != null)
	        {
		        element.Enabled = flag;
	        }

            BitContainerControl container = (BitContainerControl)trans.GetComponent(typeof(BitContainerControl));
            if (container != null && !container.Equals(this))
            {
                container.Enabled = flag;
	        }
        }
    }

	/// <summary>
	/// Direct children are closed before this control's own base OnClose runs.
	/// </summary>
	public override void OnClose()
	{
        for (int i = 0, im = this.transform.transform.childCount; i < im; ++i)
		{
			Transform trans = this.transform.transform.GetChild(i);
			BitControl element = (BitControl)trans.GetComponent(typeof(BitControl));
			if (element != null)
			{
				element.OnClose();
			}
		}
		base.OnClose();
	}
	
	/// <summary>
	/// A duplicate ID is ignored, so the first registration stays, and any exception during the add
	/// is swallowed.
	/// </summary>
	internal void AddDictionaryControl(BitControl source)
	{
        
		try
		{
			if (_controDictionary.ContainsKey(source.ID.ToString()) == false)
	        {
				_controDictionary.Add(source.ID.ToString(), source);
	        }
		}
		catch
		{
		}
	}

	/// <summary>
	/// Removing an ID that was never registered does nothing.
	/// </summary>
	internal void DeleteDictionaryControl(BitControl source)
	{
        if (_controDictionary.ContainsKey(source.ID.ToString()) == true)
		{
            _controDictionary.Remove(source.ID.ToString());
		}
	}
}
