using UnityEngine;

/// <summary>The animation on a battle event node's object, which the node keeps (SetBattleNodeAni).</summary>
public class BattleNodeAni : MonoBehaviour
{
}
