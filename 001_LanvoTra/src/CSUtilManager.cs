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
}
