/*
 * Stores an atlas name and a sprite name as public strings.
 */
using UnityEngine;

public class CSAtlasInfoCom : MonoBehaviour
{    
    public string AtlasName;
    public string SpriteName;
}
