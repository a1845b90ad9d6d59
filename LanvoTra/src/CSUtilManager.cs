using System.Collections;
using UnityEngine;

/// <summary>Widget helpers shared by the windows.</summary>
public partial class CSUtilManager : TSingleton<CSUtilManager>
{
    // The UI is laid out for this screen; other screens scale by their height against it.
    private static readonly Vector2 UI_SCREEN = new Vector2(1280f, 720f);

    /// <summary>The story text's typing speed, kept for the next line (NGUI's default to start).</summary>
    public int CharsPerSecond = 20;

    private float m_GameSpeed = 1f;

    /// <summary>Set when the player picked the next troop to fight (the squad screen opens on it).</summary>
    public bool IsSelectNextTroop;

    public long SelectedNextTroopTID;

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

    /// <summary>Dims (a_Alpha) the button's widget and turns its touches on or off.</summary>
    public void SetButtonState(GameObject a_GO, float a_Alpha, bool a_IsEnable)
    {
        SetWidgetAlpha(a_GO, a_Alpha);
        SetButtonState(a_GO, a_IsEnable);
    }

    /// <summary>Shows the sprite for the button's state and turns its touches on or off.</summary>
    public void SetButtonState(GameObject a_GO, string a_SpriteName, bool a_IsEnable)
    {
        SetUISprite(a_GO, a_SpriteName);
        SetButtonState(a_GO, a_IsEnable);
    }

    public void SetButtonState(GameObject a_GO, bool a_IsEnable)
    {
        UIButton button = a_GO == null ? null : a_GO.GetComponent<UIButton>();
        if (button != null)
        {
            button.isEnabled = a_IsEnable;
        }
    }

    public void ToggleOn(GameObject a_GO, float a_Delay, float a_Duration)
    {
        SetToggle(a_GO == null ? null : a_GO.GetComponent<UIToggle>(), true, a_Delay);
    }

    public void ToggleOff(UIToggle a_Toggle, float a_Delay, float a_Duration)
    {
        SetToggle(a_Toggle, false, a_Delay);
    }

    public void ToggleOff(GameObject a_GO, float a_Delay, float a_Duration)
    {
        SetToggle(a_GO == null ? null : a_GO.GetComponent<UIToggle>(), false, a_Delay);
    }

    private void SetToggle(UIToggle a_Toggle, bool a_Value, float a_Delay)
    {
        if (a_Toggle == null)
        {
            return;
        }
        if (a_Delay > 0f)
        {
            StartCoroutine(SetToggleDelayed(a_Toggle, a_Value, a_Delay));
        }
        else
        {
            a_Toggle.value = a_Value;
        }
    }

    private IEnumerator SetToggleDelayed(UIToggle a_Toggle, bool a_Value, float a_Delay)
    {
        yield return new WaitForSeconds(a_Delay);
        if (a_Toggle != null)
        {
            a_Toggle.value = a_Value;
        }
    }

    /// <summary>Checks the toggle without running its change handlers (only its look changes).</summary>
    public void ToggleStateOn(GameObject a_GO)
    {
        SetToggleState(a_GO, true);
    }

    public void ToggleStateOff(GameObject a_GO)
    {
        SetToggleState(a_GO, false);
    }

    private void SetToggleState(GameObject a_GO, bool a_Value)
    {
        UIToggle toggle = a_GO == null ? null : a_GO.GetComponent<UIToggle>();
        if (toggle == null)
        {
            return;
        }
        System.Collections.Generic.List<EventDelegate> handlers = toggle.onChange;
        toggle.onChange = new System.Collections.Generic.List<EventDelegate>();
        toggle.value = a_Value;
        toggle.onChange = handlers;
    }

    /// <summary>Removes the sprites (grade stars) made under the grid, before new ones are made.</summary>
    public void RemoveUIGridSprite(Transform a_Grid)
    {
        if (a_Grid == null)
        {
            return;
        }
        for (int i = a_Grid.childCount - 1; i >= 0; i--)
        {
            GameObject child = a_Grid.GetChild(i).gameObject;
            child.transform.SetParent(null, false);
            Destroy(child);
        }
    }

    #region Strings
    /// <summary>The text after the first a_Separator ("01:23:45", ":" gives "23:45"); the text itself
    /// if it has none.</summary>
    public static string FirstNextSTR(string a_Text, string a_Separator)
    {
        if (string.IsNullOrEmpty(a_Text))
        {
            return a_Text;
        }
        int index = a_Text.IndexOf(a_Separator, System.StringComparison.Ordinal);
        return index < 0 ? a_Text : a_Text.Substring(index + a_Separator.Length);
    }

    /// <summary>The text after the last a_Separator ("Img/abc", "/" gives "abc").</summary>
    public static string LastNextSTR(string a_Text, string a_Separator)
    {
        if (string.IsNullOrEmpty(a_Text))
        {
            return a_Text;
        }
        int index = a_Text.LastIndexOf(a_Separator, System.StringComparison.Ordinal);
        return index < 0 ? a_Text : a_Text.Substring(index + a_Separator.Length);
    }

    /// <summary>The text without its parts between a_Open and a_Close, the marks included
    /// ("a(b)c" gives "ac"); an unclosed part is kept.</summary>
    public static string RemoveInternalSTR(string a_Text, string a_Open, string a_Close)
    {
        if (string.IsNullOrEmpty(a_Text))
        {
            return a_Text;
        }
        string result = a_Text;
        int start;
        while ((start = result.IndexOf(a_Open, System.StringComparison.Ordinal)) >= 0)
        {
            int end = result.IndexOf(a_Close, start + a_Open.Length, System.StringComparison.Ordinal);
            if (end < 0)
            {
                break;
            }
            result = result.Remove(start, end + a_Close.Length - start);
        }
        return result;
    }
    #endregion

    #region Screen and speed
    /// <summary>The screen size the UI is laid out for.</summary>
    public Vector2 GetUIScreen()
    {
        return UI_SCREEN;
    }

    /// <summary>How much larger the screen is than the UI's own (by height): sprites scale by it.</summary>
    public float GetResolutionRatioCurrent()
    {
        return Screen.height / UI_SCREEN.y;
    }

    /// <summary>Runs the game (battle) at a_Speed times its pace.</summary>
    public void SetGameSpeed(float a_Speed)
    {
        m_GameSpeed = a_Speed;
        Time.timeScale = a_Speed;
    }

    public float GetCurrGameSpeed()
    {
        return m_GameSpeed;
    }

    /// <summary>Back to normal pace (a battle's end).</summary>
    public void OnGameBaseSpeed()
    {
        SetGameSpeed(1f);
    }
    #endregion

    #region Power
    // The power emblems: one a digit of power (Power_1 below 10 ... Power_7 from a million up).
    private const int POWER_EMBLEM_MAX = 7;

    /// <summary>The power emblem's sprite for the power (its animation frames are this name plus "_" and the frame).</summary>
    public string GetPowerSpriteName(long a_Power)
    {
        int digits = a_Power > 0 ? a_Power.ToString().Length : 1;
        return "Power_" + Mathf.Min(digits, POWER_EMBLEM_MAX);
    }
    #endregion
}
