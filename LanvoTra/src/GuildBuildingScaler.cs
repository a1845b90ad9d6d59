/*
 * Once at start, scales the attached PackedSprite equally on both axes by the current resolution
 * ratio; objects without one are left as they are.
 */
using UnityEngine;

public class GuildBuildingScaler : MonoBehaviour
{
	void Start ()
	{
        PackedSprite packedSprite = GetComponent<PackedSprite>();
        if (packedSprite)
        {
            float scaleRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            packedSprite.ReSizeForResolution(scaleRatio, scaleRatio, false);
        }
	}
}
