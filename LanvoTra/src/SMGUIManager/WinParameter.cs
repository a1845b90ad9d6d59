using UnityEngine;

/// <summary>
/// Parameters a window is opened with, kept on the window's root object; the button handlers look it up there.
/// </summary>
public class WinParameter : MonoBehaviour
{
}
