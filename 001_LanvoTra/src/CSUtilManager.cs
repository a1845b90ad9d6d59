using UnityEngine;

/// <summary>
/// Shared helpers for setting up NGUI widgets.
/// </summary>
public class CSUtilManager : TSingleton<CSUtilManager>
{
    protected override void Awake()
    {
    }

    /// <summary>
    /// Shows the named atlas sprite on the object's UISprite; an object without one is left as is.
    /// </summary>
    public void SetUISprite(GameObject a_GO, string a_SpriteName)
    {
        UISprite sprite = a_GO.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = a_SpriteName;
        }
    }
}
