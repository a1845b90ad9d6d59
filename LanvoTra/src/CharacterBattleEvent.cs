/*
 * Empty component; other code checks whether it is present on character objects.
 */
using UnityEngine;

public class CharacterBattleEvent : MonoBehaviour
{
}
