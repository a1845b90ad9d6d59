using System.Collections;
using UnityEngine;

/// <summary>
/// One line of the s6_1 message log (the s6_2 prefab): shows its text at its place, then (after its
/// delay) drifts by its move over its time, fading out over the last fadeTime.
/// </summary>
public class CSS6_2 : MonoBehaviour
{
    public void SetData(MsgData a_Data)
    {
        UILabel label = GetComponentInChildren<UILabel>(true);
        if (label != null)
        {
            label.text = a_Data.text;
            label.alpha = 1f;
        }
        transform.localPosition = a_Data.pos;
        StopAllCoroutines();
        StartCoroutine(Play(a_Data, label));
    }

    private IEnumerator Play(MsgData a_Data, UILabel a_Label)
    {
        if (a_Data.delay > 0f)
        {
            yield return new WaitForSeconds(a_Data.delay);
        }
        float fadeStart = a_Data.time - a_Data.fadeTime;
        float elapsed = 0f;
        while (elapsed < a_Data.time)
        {
            elapsed += Time.deltaTime;
            transform.localPosition = a_Data.pos + a_Data.move * Mathf.Clamp01(elapsed / a_Data.time);
            if (a_Label != null && a_Data.fadeTime > 0f && elapsed > fadeStart)
            {
                a_Label.alpha = 1f - Mathf.Clamp01((elapsed - fadeStart) / a_Data.fadeTime);
            }
            yield return null;
        }
    }
}
