using UnityEngine;

/// <summary>
/// Marks a lobby character sprite as one the player can interact with.
/// </summary>
public class CSCharacterInteraction : MonoBehaviour
{
}
