using UnityEngine;

/// <summary>
/// Holds the 2D UI's roots and camera.
/// </summary>
public class CS2DAssetManager : TSingleton<CS2DAssetManager>
{
    /// <summary>The camera that renders the NGUI layer; set up with the UI root.</summary>
    public Camera UICamera2D;

    protected override void Awake()
    {
    }
}
