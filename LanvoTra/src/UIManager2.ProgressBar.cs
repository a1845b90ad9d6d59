using UnityEngine;

/// <summary>The members that use NGUI's progress bar.</summary>
public partial class UIManager2
{
    /// <summary>Moves the progress bar from a_From to a_To (0..1) over a_Duration seconds, after a_Delay.</summary>
    protected void UpdateProgressBar(GameObject a_GO, float a_From, float a_To, float a_Duration, float a_Delay)
    {
        UIProgressBar bar = a_GO == null ? null : a_GO.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            StartCoroutine(Animate(a_From, a_To, a_Duration, a_Delay, value => bar.value = value));
        }
    }
}
