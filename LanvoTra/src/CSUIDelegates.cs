using UnityEngine;

/// <summary>
/// Handlers CSUIProcessor applies to a UI element: by name or text, and by active state.
/// </summary>
public delegate void DelegateUI(GameObject a_GO, string a_Name);

public delegate void DelegateActive(GameObject a_GO, bool a_IsActive);
