/*
 * Logs this object's name on mouse down when debug mode is on.
 */
using UnityEngine;

public class GuildAgitBld_Portal : MonoBehaviour
{
    void OnMouseDown()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("OnMouseDown " + gameObject.name);
        }
    }
}
