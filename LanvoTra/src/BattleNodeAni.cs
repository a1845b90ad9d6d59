using UnityEngine;

/// <summary>
/// The animation played along a node of a battle event chain (see CSBattleEventNode).
/// </summary>
public class BattleNodeAni : MonoBehaviour
{
}
