// Stands in for SpriteManager 2's SpriteManager: holds a group of sprites drawn in one mesh; nothing is drawn here.
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    /// <summary>Makes a sprite of the prefab under the manager.</summary>
    public SpriteRoot CreateSprite(GameObject prefab)
    {
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = transform;
        return go.GetComponent<SpriteRoot>();
    }
}
