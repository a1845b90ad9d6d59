using UnityEngine;

/// <summary>Widget helpers shared by the windows.</summary>
public class CSUtilManager : TSingleton<CSUtilManager>
{
    protected override void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>Shows the named sprite on the object's UISprite.</summary>
    public void SetUISprite(GameObject a_GO, string a_SpriteName)
    {
        UISprite sprite = a_GO == null ? null : a_GO.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = a_SpriteName;
        }
    }

    /// <summary>Sets the alpha of the object's widget (label, sprite, texture...).</summary>
    public void SetWidgetAlpha(GameObject a_GO, float a_Alpha)
    {
        UIWidget widget = a_GO == null ? null : a_GO.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = a_Alpha;
        }
    }

    /// <summary>Sets the alpha of the object's sprite; 0 hides it, 1 shows it.</summary>
    public void SetSpriteAlpha(GameObject a_GO, float a_Alpha)
    {
        UISprite sprite = a_GO == null ? null : a_GO.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.alpha = a_Alpha;
        }
    }

    /// <summary>Turns the object's box collider (what takes its touches) on or off.</summary>
    public void SetBoxColliderState(GameObject a_GO, bool a_IsEnable)
    {
        BoxCollider box = a_GO == null ? null : a_GO.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = a_IsEnable;
        }
    }

    /// <summary>Checks the toggle (its change handlers run if it was off); a null toggle is skipped.</summary>
    public void ToggleOn(UIToggle a_Toggle)
    {
        if (a_Toggle != null)
        {
            a_Toggle.value = true;
        }
    }

    /// <summary>Unchecks the toggle (its change handlers run if it was on); a null toggle is skipped.</summary>
    public void ToggleOff(UIToggle a_Toggle)
    {
        if (a_Toggle != null)
        {
            a_Toggle.value = false;
        }
    }
}
