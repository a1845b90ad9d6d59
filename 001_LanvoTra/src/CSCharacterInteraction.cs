using UnityEngine;

/// <summary>Put on the lobby's leader sprite, marking it as the character the player can touch.</summary>
public class CSCharacterInteraction : MonoBehaviour
{
}
