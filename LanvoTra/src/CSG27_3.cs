using UnityEngine;

/// <summary>
/// Preview of the next battle in a continuous run; it fades out and closes once the battle
/// starts.
/// </summary>
public class CSG27_3 : UIManager2
{
    public void StartTransition()
    {
        LeanTween.alpha(gameObject, 1f, 0f);
        LeanTween.alpha(gameObject, 0f, 1f).setDelay(1f).setOnComplete(() =>
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        });
    }
}
